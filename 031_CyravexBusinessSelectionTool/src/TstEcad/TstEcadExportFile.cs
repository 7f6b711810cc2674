/*
 * Immutable pair of a file name and its text content for an export.
 */
namespace Cyravex.Business.SelectionTool.TstEcad;

public class TstEcadExportFile(string fileName, string content)
{
    public string FileName { get; } = fileName;
    public string Content { get; } = content;
}
