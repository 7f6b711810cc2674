// Missing from the first commit: a technical data file (texts, units of the technical values) that could not be read; it carries the file's path.
using System;

namespace Cyravex.SelectionTool.Platform.Data.Exceptions;

public class TechnicalDataException : Exception
{
    public TechnicalDataException(string filePath, string message)
        : base(message)
    {
        FilePath = filePath;
    }

    public string FilePath { get; }
}
