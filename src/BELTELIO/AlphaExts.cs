/*
 * Extension methods that set only the alpha of a SpriteRenderer, UI Image or UI Text color and
 * leave red, green and blue as they were.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BELTELIO
{
    /// <summary>
    /// 修改物体的透明度/
    /// </summary>
    public static class AlphaExts
    {
        /// <summary>
        /// SpriteRender透明度/
        /// </summary>
        public static void SetAlpha(this SpriteRenderer @this, float alpha)
        {
            // Color is a struct, so the color is read into a copy, its alpha is changed, and the
            // copy is assigned back; writing @this.color.a directly would not compile.
            Color temp = @this.color;
            temp.a = alpha;
            @this.color = temp;
        }

        /// <summary>
        /// 图像透明度/
        /// </summary>
        public static void SetAlpha(this Image @this, float alpha)
        {
            Color temp = @this.color;
            temp.a = alpha;
            @this.color = temp;
        }

        /// <summary>
        /// 文字透明度/
        /// </summary>
        public static void SetAlpha(this Text @this, float alpha)
        {
            Color temp = @this.color;
            temp.a = alpha;
            @this.color = temp;
        }
    }
}
