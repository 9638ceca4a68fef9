/*
 * Wraps a whole Texture2D in a new Sprite whose pivot is its bottom-left corner.
 */
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// Sprite的方法扩展/
    /// </summary>
    public static class SpriteExts
    {
        public static Sprite ConvertToSprite(this Texture2D @this)
        {
            return Sprite.Create(@this, new Rect(0, 0, @this.width, @this.height), Vector2.zero);
        }
    }
}
