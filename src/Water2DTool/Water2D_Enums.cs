using UnityEngine;

namespace Water2DTool
{
/// <summary>
/// Enum that contains different buoyancy methods for objects on a water surface.
/// </summary>
public enum Water2D_BuoyantForceMode 
{
	/// <summary>
	/// Physically based simple buoyant force.
	/// </summary>
	PhysicsBased,
	
	/// <summary>
	/// Bouyance calculated from direct equation of exerted forces.
	/// </summary>
	Linear
}


/// <summary>
/// Enum containing different flow directions for 2D water.
/// </summary>
public enum Water2D_FlowDirection
{
	Up,
	
	Down,
	
	Left,
	
	Right
}


/// <summary>
/// Enum that contains clipping methods for sprites on water.
/// </summary>
public enum Water2D_ClippingMethod 
{
    /// <summary>
    /// Simple has no triangulation step, unlike Complex below.
    /// </summary>
    Simple,

	/// <summary>
	/// Uses constrained Delaunay triangulation to clip the mesh.
    /// </summary>
	Complex
}


/// <summary>
/// Enum that selects which particle system to use.
/// </summary>
public enum Water2D_ParticleSystem
{
    PerObject,

	/// <summary>
	/// PerVertex system is experimental - use at your own risk.
    /// </summary>
	PerVertex
}



/// <summary>
/// Water 2D type.
/// </summary>
public enum Water2D_Type
{
	Dynamic,
	
	Decorative
}



/// <summary>
/// ControlPoint goes with Water2D_ControlPointPosition to choose the left or right edge.
/// </summary>
public enum Water2D_SurfaceWaves
{
	None,
	
	RandomSplashes,
	
	SineWaves,
    
    ControlPoint
}


/// <summary>
/// Chooses between one sine wave and several when sine waves are used.
/// </summary>
public enum Water2D_SineWaves
{
	SingleSineWave,

	MultipleSineWaves
}

public enum Water2D_AnimationMethod
{
	None,

	Follow,

	Snap
}

public enum Water2D_ControlPointPosition
{
	LeftEdge,

	RightEdge
}
}
