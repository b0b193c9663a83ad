using System.Drawing;
using Newtonsoft.Json;

namespace NORTENO.Helper
{
    public static class StringHelper
    {
        /// <summary>
        /// "#RRGGBB" or a colour name such as "Red"; empty gives Color.Empty.
        /// </summary>
        public static Color ToColor(this string colour) => ColorTranslator.FromHtml(colour ?? "");

        /// <summary>
        /// An empty colour keeps the default: fallback is used in its place.
        /// </summary>
        public static Color ToColor(this string colour, string fallback) => ToColor(string.IsNullOrEmpty(colour) ? fallback : colour);

        public static string ToJson(this object value) => JsonConvert.SerializeObject(value);
    }
}
