using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public static class ImageExt
    {
        /// <summary>
        /// Sizes the image to its sprite's shape with the longer side at maxSize.
        /// </summary>
        public static void SetMaxSize(this Image self, float maxSize)
        {
            var size = self.sprite.rect.size;
            var scale = maxSize / System.Math.Max(size.x, size.y);
            self.rectTransform.sizeDelta = size * scale;
        }
    }
}
