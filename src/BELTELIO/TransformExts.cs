/*
 * Transform extensions that turn an object toward a point around the vertical axis and search its
 * descendants by name. FindChildrens returns every transform whose name contains the text.
 * FindChildren returns the first transform, other than the root, whose name matches exactly.
 */
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// Transform的方法扩展/
    /// </summary>
    public static class TransformExts
    {
        /// <summary>
        /// 2d朝向/
        /// </summary>
        public static void LookAt2D(this Transform @this, Vector2 lookAtPoint2D)
        {
            Vector3 lookDirection = lookAtPoint2D.ConvertToVector3() - @this.position;
            // Zeroing y makes the rotation turn only around Vector3.up; if the target differs only
            // in height, the magnitude is 0 and the rotation is left unchanged.
            lookDirection.y = 0;

            if (lookDirection.magnitude > 0)
                @this.rotation = Quaternion.LookRotation(lookDirection.normalized, Vector3.up);
        }

        /// <summary>
        /// 查找包含某字符的子物体(如果找不到会返回一个容量为0的数组)/
        /// </summary>
        public static Transform[] FindChildrens(this Transform @this, string name)
        {
            // GetComponentsInChildren includes this transform itself and, by default, skips
            // inactive objects, so the root is returned if its own name contains the text.
            Transform[] t = @this.GetComponentsInChildren<Transform>();
            int size = t.Length;
            Transform[] tResult = new Transform[size];
            int k = 0;
            for (int i = 0; i < size; i++)
            {
                if (t[i].name.Contains(name))
                {
                    tResult[k] = t[i];
                    k++;
                }
            }

            // The array is first sized for every transform, then trimmed to the k matches.
            System.Array.Resize(ref tResult, k);
            return tResult;
        }

        /// <summary>
        /// 查找包含某字符的子物体(如果找不到会返回null)/
        /// </summary>
        public static Transform FindChildren(this Transform @this, string name)
        {
            Transform[] t = @this.GetComponentsInChildren<Transform>();
            int size = t.Length;
            // Starting at index 1 skips this transform itself, which GetComponentsInChildren lists
            // first.
            for (int i = 1; i < size; i++)
            {
                if (t[i].name.Equals(name))
                {
                    return t[i];
                }
            }

            return null;
        }
    }
}
