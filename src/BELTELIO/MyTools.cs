/*
 * Samples a quadratic Bézier curve from a start point, bent by a control point, to a target, and
 * returns the points as a path array.
 */
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 工具
    /// </summary>
    public static class MyTools
    {
        /// <summary>
        /// 得到抛物线路径
        /// </summary>
        /// <param name="抛出点">抛出点</param>
        /// <param name="锚点">锚点，在决定抛物线的弯度</param>
        /// <param name="目标点">目标点</param>
        /// <param name="细节">返回给你的数组内容物</param>
        public static Vector3[] F_抛物线路径(Vector3 抛出点, Vector3 锚点, Vector3 目标点,int 细节 = 10)
        {
            Vector3[] path = new Vector3[细节];
            for (int i = 0; i < 细节; i++)
            {
                // With t = i/(细节-1), the first point is the start and the last is the target; with
                // 细节 = 3, t is 0, 0.5 and 1. With 细节 = 1, t is 0/0, which is NaN.
                path[i] = 贝塞尔曲线(抛出点, 锚点, 目标点, i / (float)(细节 - 1));
            }

            return path;
        }

        /// <summary>
        /// 贝塞尔曲线。
        /// </summary>
        public static Vector3 贝塞尔曲线(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            float u = 1 - t;
            float uu = u * u;
            float tt = t * t;
            // At t = 0.5 this gives 0.25·p0 + 0.5·p1 + 0.25·p2.
            return uu * p0 + 2 * t * u * p1 + tt * p2;
        }


    }
}
