// Stand-in for the level-manager asset: a level icon, a text label and the transform helper.
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelIcon : MonoBehaviour
    {
        public MadLevelEntry level;
    }

    public class MadText : MonoBehaviour
    {
        public string text;
    }

    public static class MadTransform
    {
        public static T FindParent<T>(Transform t) where T : Component
        {
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                T c = p.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }
}
