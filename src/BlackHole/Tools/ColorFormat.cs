/*
 * Parses an rrggbb hex string into an opaque Color, reading each two-digit pair as a byte divided
 * by 255.
 */
using System;
using UnityEngine;

namespace BlackHole.Tools
{
    public static class ColorFormat
    {
        /// <summary>
        /// "ff9309" (rrggbb) to an opaque Color.
        /// </summary>
        public static Color HexToRGB(string hex)
        {
            // For example, "93" gives 147/255, about 0.58.
            float r = Convert.ToInt32(hex.Substring(0, 2), 16) / 255f;
            float g = Convert.ToInt32(hex.Substring(2, 2), 16) / 255f;
            float b = Convert.ToInt32(hex.Substring(4, 2), 16) / 255f;
            return new Color(r, g, b);
        }
    }
}
