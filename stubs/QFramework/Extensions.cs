// Stand-in for QFramework's string and Transform extension methods (the QFramework library is not available here).
using UnityEngine;

namespace QFramework
{
    public static class StringExtension
    {
        public static int ToInt(this string selfStr)
        {
            return int.Parse(selfStr);
        }
    }

    public static class TransformExtension
    {
        public static Transform LocalScale(this Transform selfTrans, float xyz)
        {
            selfTrans.localScale = new Vector3(xyz, xyz, xyz);
            return selfTrans;
        }

        public static Transform LocalScale(this Transform selfTrans, Vector3 scale)
        {
            selfTrans.localScale = scale;
            return selfTrans;
        }
    }
}
