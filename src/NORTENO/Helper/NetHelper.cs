using System;

namespace NORTENO.Helper
{
    public static class NetHelper
    {
        /// <summary>
        /// True for a path on this machine; false for a UNC path or a URL.
        /// </summary>
        public static bool IsLocalPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.StartsWith(@"\\") || path.StartsWith("//")) return false;
            return !Uri.TryCreate(path, UriKind.Absolute, out var uri) || (uri.IsFile && !uri.IsUnc);
        }
    }
}
