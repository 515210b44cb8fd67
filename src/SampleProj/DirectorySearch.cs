/*
 * Offers three ways to test whether any .txt entry exists under a directory tree. The first two
 * scan all of C:\Program Files and materialize or count every match. The third walks the
 * subdirectories of a given path and stops at the first one holding a match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;

namespace SampleProj
{
    class DirectorySearch
    {
        private bool SkipDirectory()
        {
            return (Directory.GetFiles(@"C:\Program Files", "*.txt", SearchOption.AllDirectories).Length > 0);
        }

        private bool SkipDirectoryEnumerableMethod()
        {
            return Directory.EnumerateFileSystemEntries(@"C:\Program Files", "*.txt", SearchOption.AllDirectories).Count() > 0 ? true : false;
        }

        private bool SkipDirectory(string path)
        {
            IEnumerable<string> dirSearch = null;
            bool containsEntries = false;
            if(dirSearch == null)
            {
                dirSearch = Directory.EnumerateDirectories(path, "*", SearchOption.AllDirectories);
            }
            foreach(string dirpath in dirSearch)
            {
                IEnumerable<string> fileSearch = Directory.EnumerateFileSystemEntries(dirpath, "*.txt", SearchOption.TopDirectoryOnly);
                // The assignment records the result for this directory, and the loop breaks on the
                // first hit, so later directories are never enumerated. Directories named *.txt
                // also match, since file-system entries are searched.
                if(containsEntries = (fileSearch.Count() > 0))
                {
                    break;
                }
            }
            return containsEntries;
        }
    }
}
