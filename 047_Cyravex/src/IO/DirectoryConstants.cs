/*
 * Groups directory constants; SearchPatterns.Any is the wildcard search pattern that matches every
 * file name.
 */
namespace Cyravex.IO
{
    public struct DirectoryConstants
    {
        public struct SearchPatterns
        {
            public const string Any = "*";
        }
    }
}
