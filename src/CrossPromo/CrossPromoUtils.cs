/*
 * Helpers shared by the promo code: they load a cached image from the promo folder, derive the
 * cache file name from an image URL, and read the current Unix time in seconds.
 */
using System;
using System.IO;
using UnityEngine;

namespace CrossPromo
{
    public static class CrossPromoUtils
    {
        public static Texture2D LoadTexture(string fileName)
        {
            string filePath = Path.Combine(Application.persistentDataPath, CrossPromoManager.m_folderName + "/" + fileName);
            if (File.Exists(filePath))
            {
                var fileData = File.ReadAllBytes(filePath);
                var tex = new Texture2D(1, 1);
                // LoadImage resizes the 1x1 placeholder texture to the decoded image.
                tex.LoadImage(fileData);

                return tex;
            }
            // Returns null when the file is absent, and callers then leave the icon hidden.
            return null;
        }

        public static string GetFileName(string filePath)
        {
            filePath = Path.GetFileName(filePath);
            // For example, a path ending in pic.png?raw=1 gives pic.png, which matches the name
            // LoadIconImages saved.
            return filePath.Replace("?raw=1", String.Empty);
        }

        public static int GetCurrentSecond()
        {            
            // Seconds since 1970 in UTC, truncated to an int.
            return (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1,0,0,0)).TotalSeconds;            
        }
    }
}
