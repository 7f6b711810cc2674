namespace Cyravex.TechnicalValuesTransformer.Core.Helpers;

public static class DirectoryExtension
{
    /// <summary>
    ///     Searches directory for all files with given path pattern and extracts the "correct" naming part.
    /// </summary>
    /// <param name="pathWithPattern">The full path pattern like NAMESPACE_*.xml. Wildcards can be used.</param>
    /// <returns>Returns a dictionary with all matching files. The found naming part will be used as key.</returns>
    public static IReadOnlyDictionary<string, string> GetFilesWithLanguage(this string pathWithPattern)
    {
        // Empty or directory-less input returns an empty map rather than throwing.
        var mappedFiles = new Dictionary<string, string>();

        if (string.IsNullOrEmpty(pathWithPattern))
        {
            return mappedFiles;
        }

        var directory = Path.GetDirectoryName(pathWithPattern);
        if (string.IsNullOrEmpty(directory))
        {
            return mappedFiles;
        }

        var searchPattern = Path.GetFileName(pathWithPattern);
        // Only the file name part may hold wildcards; the directory must exist.
        var files = Directory.GetFiles(directory, searchPattern);

        foreach (var file in files)
        {
            // e.g. Texte_*.xml vs. Texte_de.xml
            var pos1 = GetIndexOfFirstDiff(pathWithPattern, file);
            // Comparing the reversed strings gives the length of the shared suffix.
            var pos2 = GetIndexOfFirstDiff(pathWithPattern.Reverse(), file.Reverse());

            // -1 means the strings are identical from that side, so there is no differing part to
            // extract.
            if (pos1 == -1 || pos2 == -1)
            {
                continue;
            }

            // Example: "Texte_*.xml" vs "Texte_de.xml": prefix 6, suffix 4, length 12-6-4=2,
            // giving "de".
            var length = file.Length - pos1 - pos2;
            var languageOrAddition = file.Substring(pos1, length);

            // Add throws if two files produce the same part.
            mappedFiles.Add(languageOrAddition, file);
        }

        return mappedFiles;
    }

    /// <summary>
    /// Returns the first index where the strings differ, including where one ends first; -1 if
    /// equal.
    /// </summary>
    private static int GetIndexOfFirstDiff(string path1, string path2)
    {
        var longestString = path1.Length > path2.Length ? path1 : path2;

        for (var index = 0; index < longestString.Length; index++)
        {
            if (index >= path1.Length || index >= path2.Length || path1[index] != path2[index])
            {
                return index;
            }
        }

        return -1;
    }
}
