// Stand-in for clUtils.io.FileUtil, from the author's own utility library (not published).
using System;
using System.Collections.Generic;
using System.IO;

namespace clUtils.io
{
    public class FileUtil
    {
        /// <summary>The path of targetPath relative to the folder of the file basePath;
        /// the full path when the two share no root.</summary>
        public static string GetRelativePath(string basePath, string targetPath)
        {
            var separator = Path.DirectorySeparatorChar;
            var baseDirs = Path.GetDirectoryName(Path.GetFullPath(basePath)).TrimEnd(separator).Split(separator);
            var fullTarget = Path.GetFullPath(targetPath);
            var target = fullTarget.Split(separator);
            int common = 0;
            while (common < baseDirs.Length && common < target.Length - 1
                && string.Equals(baseDirs[common], target[common], StringComparison.OrdinalIgnoreCase))
            {
                common++;
            }
            if (common == 0) return fullTarget;

            var parts = new List<string>();
            for (int i = common; i < baseDirs.Length; i++) parts.Add("..");
            for (int i = common; i < target.Length; i++) parts.Add(target[i]);
            return string.Join(separator.ToString(), parts);
        }

        /// <summary>The full path of relativePath, read from the folder of the file basePath.</summary>
        public static string GetAbsolutePath(string relativePath, string basePath)
        {
            var baseDir = Path.GetDirectoryName(Path.GetFullPath(basePath));
            return Path.GetFullPath(Path.Combine(baseDir, relativePath));
        }
    }
}
