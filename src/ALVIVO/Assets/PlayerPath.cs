/*
 * Holds a path asset: a name, a curve type, four point lists and drawing settings. The constructor
 * starts every list empty, and the two position properties read the first and final entries of
 * linePointList.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALVIVO.Assets
{
    public class PlayerPath : ScriptableObject
    {
        [SerializeField]
        public string
            pathName;
        [SerializeField]
        public PlayerPathType
            pathType;

        [SerializeField]
        public List<Vector3>
            wayPointList,
            firstControlList,
            secondControlList,
            linePointList;

        [SerializeField]
        public float
            pointSize = 0.5f;
        [SerializeField]
        public Color
            lineColor = Color.yellow;

        public bool
            bShowPath;

        public PlayerPath()
        {
            wayPointList = new List<Vector3> ();
            firstControlList = new List<Vector3> ();
            secondControlList = new List<Vector3> ();
            linePointList = new List<Vector3> ();
        }

        /// <summary>
        /// Reads index 0, so it throws while linePointList is empty.
        /// </summary>
        public Vector3 startPosition
        {

            get { return linePointList [0]; }

        }

        /// <summary>
        /// Count minus one is the final entry; on an empty list the index is -1 and the read
        /// throws.
        /// </summary>
        public Vector3 lastPosition
        {

            get { return linePointList [linePointList.Count - 1]; }
        }
    }

    public enum PlayerPathType
    {
        Straight,
        CatmullRomCurve,
        BezierCurve
    }
}
