namespace FenbeNia
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using UnityEngine;

    /// <summary>
    /// Framework helpers.
    /// </summary>
    public static class Lumi
    {
        /// <summary>
        /// True with a chance of permil in 1000.
        /// </summary>
        public static bool IsRndTrue(int permil)
        {
            return UnityEngine.Random.Range(0, 1000) < permil;
        }

        /// <summary>
        /// Sets every public writable string property of a table row to string.Empty, so columns
        /// missing from the XML read as empty rather than null.
        /// </summary>
        public static void InitTableStringProperty(object row)
        {
            foreach (PropertyInfo p in row.GetType().GetProperties())
            {
                if (p.PropertyType == typeof(string) && p.CanWrite)
                    p.SetValue(row, string.Empty, null);
            }
        }

        /// <summary>
        /// "x,y/x,y/..." to one Vector2 per pair.
        /// </summary>
        public static Vector2[] StringToVector2(string s)
        {
            return Array.ConvertAll(s.Split('/'), xy => new Vector2(float.Parse(xy.Split(',')[0], CultureInfo.InvariantCulture), float.Parse(xy.Split(',')[1], CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Whether this is a debug build (Debug.isDebugBuild). The flag does not change the answer.
        /// </summary>
        public static bool IsDebugBuild(bool flag = true)
        {
            return Debug.isDebugBuild;
        }

        public static Color HexToColor(string hex, int alpha) { return Prisalin.HexToColor(hex, alpha); }
        public static int StringRemove0UptoWord(string s, string word) { return Prisalin.StringRemove0UptoWord(s, word); }
        public static void TweenResetStart(GameObject go) { Prisalin.TweenResetStart(go); }
    }
}
