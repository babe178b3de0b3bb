/*
 * Gives RectTransform short getters and setters for UI layout code. Position is read and written
 * through anchoredPosition. Width and height are read from the computed rect but written through
 * sizeDelta. Scale returns the local scale.
 */
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Position is the anchored position; width and height are the laid-out rect's.
    /// </summary>
    public static class RectTransformExt
    {
        public static float X(this RectTransform self)
        {
            return self.anchoredPosition.x;
        }

        public static float Y(this RectTransform self)
        {
            return self.anchoredPosition.y;
        }

        public static float Width(this RectTransform self)
        {
            return self.rect.width;
        }

        public static float Height(this RectTransform self)
        {
            return self.rect.height;
        }

        public static Vector2 Pos(this RectTransform self)
        {
            return self.anchoredPosition;
        }

        public static void SetPos(this RectTransform self, Vector2 pos)
        {
            self.anchoredPosition = pos;
        }

        /// <summary>
        /// Sets the size along an axis whose anchors don't stretch.
        /// </summary>
        public static void SetWidth(this RectTransform self, float width)
        {
            // sizeDelta equals the rect size only when the axis's anchors coincide; with stretched
            // anchors, a width of 100 makes the rect 100 wider than its anchor span.
            self.sizeDelta = new Vector2(width, self.sizeDelta.y);
        }

        public static void SetHeight(this RectTransform self, float height)
        {
            // Same rule as SetWidth, on the vertical axis.
            self.sizeDelta = new Vector2(self.sizeDelta.x, height);
        }

        public static Vector2 Scale(this RectTransform self)
        {
            return self.localScale;
        }
    }
}
