using System;
using UnityEngine;

namespace BlackHole.Tools
{
    public static class ColorFormat
    {
        /// <summary>
        /// "ff9309" (rrggbb, an optional leading '#', an optional aa after) to a Color; alpha is 1
        /// when not given.
        /// </summary>
        public static Color HexToRGB(string hex)
        {
            hex = hex.TrimStart('#');
            float r = Convert.ToInt32(hex.Substring(0, 2), 16) / 255f;
            float g = Convert.ToInt32(hex.Substring(2, 2), 16) / 255f;
            float b = Convert.ToInt32(hex.Substring(4, 2), 16) / 255f;
            float a = hex.Length >= 8 ? Convert.ToInt32(hex.Substring(6, 2), 16) / 255f : 1f;
            return new Color(r, g, b, a);
        }
    }
}
