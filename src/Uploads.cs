using System;
using System.IO;
using System.Linq;

namespace PELROLIN
{
    /// <summary>
    /// The upload folders lie inside the web root, so a file that the server would run, compile or
    /// read as configuration when requested is not stored there.
    /// </summary>
    public static class Uploads
    {
        private static readonly string[] ServerExtensions =
        {
            ".aspx", ".ashx", ".asmx", ".asax", ".ascx", ".master", ".axd", ".svc", ".soap", ".rem",
            ".xoml", ".xamlx", ".cshtml", ".vbhtml", ".config", ".cs", ".vb", ".asp", ".asa"
        };

        public static bool Allowed(string fileName)
        {
            // Windows drops trailing dots and spaces and writes "name::$DATA" to "name".
            string extension = Path.GetExtension(fileName.Split(':')[0].TrimEnd('.', ' '));
            return !ServerExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
        }
    }
}
