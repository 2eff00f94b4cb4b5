// Stand-in for clUtils.util.Commons, from the author's own utility library (not published).
using System;

namespace clUtils.util
{
    public class Commons
    {
        /// <summary>The pack URI of the resource at path ("/folder/file") in the named assembly.</summary>
        public static Uri GetAbsoluteResourceUri(string assemblyName, string path)
        {
            return new Uri("pack://application:,,,/" + assemblyName + ";component" + path, UriKind.Absolute);
        }
    }
}
