using ALVIVO.Assets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum PlayerState
{
	Idle,			// Nothing is performed
	Move,			// Target is following the PlayerPath
	MoveToTarget,	// Target is moving to a certain point
	Action1,
	Action2,
	Dead
}

public enum PlayerLoopType
{
	None,
	Loop,			// Moving forwards...then starting all over again
	Pingpong		// Moving forwards and backwards
}

[RequireComponent(typeof(BoxCollider))]
public class PathGenerator : MonoBehaviour
{
	public List<PlayerPath> pathList;
}

public class PlayerBehavior : MonoBehaviour {
	public PlayerLoopType loopType = PlayerLoopType.None;
	public float          speed	   = 5.0f;
	private string _strCurrentMethod;

	private PlayerState _currentState;
	private Transform   _tm;
	private Vector3 	_nextPos;

    public Transform TM
    {
        get {
            if (_tm == null)
            {
                _tm = gameObject.GetComponent<Transform>();
            }
            return _tm;
        }
    }
	public Vector3 NextPos
	{
		get { return _nextPos; }
		set{
            _nextPos = value;
            // Every new target also turns the character to face it, measured from where it stands
            // now.
            Flip(_nextPos - TM.position);
            }
	}

	public PlayerState CurrentState
	{
		get { return _currentState; }
		set{
			// Assigning the current state again does nothing, so Move is not restarted by a
			// repeated Move.
			if(_currentState != value)
			{
				_currentState = value;
				switch(_currentState)
				{
				case PlayerState.Idle:
                    gameObject.SetActive(true);
					break;
				case PlayerState.Move:
					if(CurrentPath != null)
						Move(CurrentPath);
					break;
				case PlayerState.MoveToTarget:
					break;
				case PlayerState.Action1:
					Debug.Log("Play Action1()");
					break;
				case PlayerState.Action2:
					Debug.Log("Play Action2()");
					break;
				case PlayerState.Dead:
                    gameObject.SetActive(false);
					break;
					
				}
			}
		}
	}
    public PlayerPath CurrentPath { get; set; }
    public int CurrentIndex { get; set; }
    public int LastIndex { get; set; }
    public int TargetIndex { get; set; }

	private void Update()
	{
		if (CurrentPath == null)
			return;
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if(touch.phase == TouchPhase.Ended)
			{
				Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
				// Uses the path's depth so the click point and the path points lie in one plane
				// for the distance checks.
				wp.z = CurrentPath.wayPointList[0].z;
				MoveToTarget(wp);
			}
		}

		if(Input.GetMouseButtonUp(0)) {
			Vector3 clickPoint = Input.mousePosition;
			clickPoint = Camera.main.ScreenToWorldPoint(clickPoint);
            clickPoint.z = CurrentPath.wayPointList[0].z;
			MoveToTarget(clickPoint);
		}
	}

	/// <summary>
	/// Move this instance along the given path
	/// </summary>
	/// <param name="path">Path to follow.</param>
	public void Move(PlayerPath path)
	{
		// Writes the field rather than CurrentState, so the setter's switch does not call Move
		// again.
		_currentState 	 = PlayerState.Move;
		// Only one movement coroutine runs at a time; the previous one is stopped by the name it
		// was started with.
		StopCoroutine(_strCurrentMethod);
		_strCurrentMethod = "MoveAlongPath";

		CurrentPath 	 = path;
		StartCoroutine(_strCurrentMethod);
	}

	/// <summary>
	/// Move to a touch position.
	/// </summary>
    /// <param name="vTouchPos">touch position to move on.</param>
    public void MoveToTarget(Vector3 vTouchPos)
    {
		_currentState 	 = PlayerState.MoveToTarget;
		StopCoroutine (_strCurrentMethod);
		_strCurrentMethod = "MoveToTargetPoint";

		int lineIndex = GetClosestLineIndex (vTouchPos);
		// Each waypoint segment is taken to hold 20 line points, e.g. segment 3 starts at line
		// index 60.
		int curveStartIndex = lineIndex * 20;
		int curveEndIndex = GetClosestPointIndex (curveStartIndex, vTouchPos);
		TargetIndex = curveEndIndex;

		if(CurrentPath != null)
        	StartCoroutine(_strCurrentMethod);
    }

	/// <summary>
	/// Moves along the follow. #using Coroutine.
	/// </summary>
	/// <returns>The along path.</returns>
	public IEnumerator MoveAlongPath()
	{			
		// Initializing last Index
		if (0 == CurrentIndex) {
			// From index 0 the walk heads to the last point, and from the last point back to 0;
			// any other index keeps the previous LastIndex.
			LastIndex = CurrentPath.linePointList.Count - 1;
		} else if (CurrentPath.linePointList.Count - 1 == CurrentIndex) {
			LastIndex = 0;		
		}		
		NextPos = CurrentPath.linePointList [CurrentIndex];

		// Loop
		while (CurrentState == PlayerState.Move)
		{
			yield return null;
			// Exact equality works because MoveTowards lands on the target once it is within one
			// step.
			if(TM.position == NextPos)
			{
				if(!SetNextIndex(LastIndex))
				{
					break;
				}
                NextPos = CurrentPath.linePointList[CurrentIndex];
			}

			TM.position = Vector3.MoveTowards(TM.position, NextPos, speed * Time.deltaTime);						
		}

		// Reached when the path ends or when the state was changed elsewhere.
		CurrentState = PlayerState.Idle;
	}

	/// <summary>
	/// Moves to target point. #using Coroutine.
	/// </summary>
	/// <returns>The to target point.</returns>
	IEnumerator MoveToTargetPoint()
	{
		NextPos = CurrentPath.linePointList[CurrentIndex];
		while (CurrentState == PlayerState.MoveToTarget)
		{
			yield return null;
				
			if(TM.position == NextPos)
			{
				if(!SetNextIndex(TargetIndex))
				{
					break;
				}
                NextPos = CurrentPath.linePointList[CurrentIndex];
			}

			TM.position = Vector3.MoveTowards(TM.position, NextPos, speed * Time.deltaTime);		
		}
		CurrentState = PlayerState.Idle;
	}

	/// <summary>
	/// Steps CurrentIndex one point towards nTargetIndex and returns false when the walk should
	/// stop.
	/// </summary>
	private bool SetNextIndex(int nTargetIndex)
	{
		int nNextIndex = 0;
		if (CurrentIndex == nTargetIndex)
		{
			// A walk to a tapped point ends at that point and never loops.
			if (CurrentState == PlayerState.MoveToTarget)
			{
				return false;
			}
			
			if (loopType == PlayerLoopType.None)
			{
				return false;
			} 
			else if (loopType == PlayerLoopType.Loop)
			{		         	
				// Loop jumps to the opposite end; the character then moves there in a straight
				// line, not along the path.
				if (nTargetIndex == 0) {
					CurrentIndex = CurrentPath.linePointList.Count - 1;
				} else {
					CurrentIndex = 0;
				}

				return true;
			}
			else if (loopType == PlayerLoopType.Pingpong)
			{                
				// Pingpong turns round, e.g. on 41 points at index 40 the target becomes 0 and the
				// index steps to 39.
				if(CurrentIndex == 0)
				{
					nNextIndex = CurrentPath.linePointList.Count - 1;
				}
				else
				{
					nNextIndex = 0;
				}
				nTargetIndex = nNextIndex;	
				LastIndex = nTargetIndex;               
			}
		}
		
		if (nTargetIndex > CurrentIndex) {
			CurrentIndex += 1;	
		} else {
			CurrentIndex -= 1;
		}

		return true;
	}

	/// <summary>
	/// Turns the transform to face the move direction
	/// </summary>
	/// <param name="dir">move direction</param>
	private void Flip(Vector3 dir)
	{
		// CompareTo gives -1, 0 or 1; the transform turns round when its right.x does not match,
		// e.g. moving left (-1) with right.x at 1, and keeps its facing on no horizontal move (0).
		float nCompareX = dir.x.CompareTo(0.0f);//CompareTo(object) returns Int32.
		if(nCompareX != 0 && TM.right.x != nCompareX) // if difference is true,
		{
			TM.right *= -1;
		}
	}

	/// <summary>
	/// Gets the index of the nearest line section from the specified path to a touch point.
	/// </summary>
	/// <param name="vTouchPos">Touch position to measure closest point.</param>
	int GetClosestLineIndex(Vector3 vTouchPos)
	{
		List<Vector3> curveWaypoints = CurrentPath.wayPointList;

		int nTargetIndex = 0;

		// 제일 가까운 지점을 직선방정식을 이용해 구합니다.
		// first target point (approximating a point on the path)
		Vector3 closestPoint = ComputeClosestPointFromPointToLine(vTouchPos, curveWaypoints[0], curveWaypoints[1]);
		// and measure distance to it
		float shortestDistanceSqr = (closestPoint - vTouchPos).sqrMagnitude;

		// Segment 0 was measured above, so this starts at 1; at least two waypoints are needed,
		// and on equal distances the earlier segment is kept.
		for (int currentSegment = 1; currentSegment < curveWaypoints.Count - 1; currentSegment++)
		{
			Vector3 p1 = curveWaypoints[currentSegment];
			Vector3 p2 = curveWaypoints[currentSegment + 1];
			Vector3 target = ComputeClosestPointFromPointToLine(vTouchPos, p1, p2);

			float distanceSqr = (target - vTouchPos).sqrMagnitude;

			// Store the calculated closest point if it's shorter than the current shortest distance
			if (distanceSqr < shortestDistanceSqr)
			{
				shortestDistanceSqr = distanceSqr;
				closestPoint = target;
				nTargetIndex = currentSegment;
			}
		}

		return nTargetIndex;
	}

	/// <summary>
	/// Gets the index of a point  to a touch point.
	/// </summary>
	/// <param name="nStartIndex">start index of the point to measure.</param>
	/// <param name="vTouchPos">Touch position to measure closest point.</param>
	int GetClosestPointIndex(int nStartIndex, Vector3 vTouchPos)
	{		
		// 20 point = 1 lineIndex
		int nEndIndex = Mathf.Min(nStartIndex + 20, CurrentPath.linePointList.Count - 1);

		Vector3 closestPoint = CurrentPath.linePointList[nStartIndex];
		// and measure distance to it
		float shortestDistanceSqr = (closestPoint - vTouchPos).sqrMagnitude;
		int nTargetIndex = nStartIndex;
		
		for (int currentSegment = nStartIndex + 1; currentSegment <= nEndIndex; currentSegment++)
		{
			Vector3 target = CurrentPath.linePointList[currentSegment];
			
			float distanceSqr = (target - vTouchPos).sqrMagnitude;

			// Store the calculated closest point if it's shorter than the current shortest distance
			if (distanceSqr < shortestDistanceSqr)
			{
				shortestDistanceSqr = distanceSqr;
				closestPoint = target;
				nTargetIndex = currentSegment;
			}
		}
		
		return nTargetIndex;
	}
	

	/// <summary>
	/// Gets the closest point on the given line from a point.
	/// </summary>
	/// <returns>The closest position to the point.</returns>
	/// <param name="vPt">Target point to compare distance.</param>
	/// <param name="vLinePt0">Line point 0.</param>
	/// <param name="vLinePt1">Line point 1.</param>
	private Vector3 ComputeClosestPointFromPointToLine(Vector3 vPt, Vector3 vLinePt0, Vector3 vLinePt1)
	{
		// t = dot(p - a, b - a) / |b - a|^2, e.g. a (0,0), b (2,0), p (1,5) gives t 0.5 and point
		// (1,0). The endpoints must differ.
		float t = -Vector3.Dot(vPt - vLinePt0, vLinePt1 - vLinePt0) / Vector3.Dot(vLinePt0 - vLinePt1, vLinePt1 - vLinePt0);

		Vector3 closestPoint;
		if (t < 0)
		{	// beyond the 'v1' end of the segment
			closestPoint = vLinePt0;
		}
		else if (t > 1)
		{	// beyond the 'v2' end of the segment			
			closestPoint = vLinePt1;
		}
		else
		{	// projection lies within the segment
			closestPoint = vLinePt0 + t * (vLinePt1 - vLinePt0);
		}

		return closestPoint;
	}

}
