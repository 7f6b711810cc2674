/*
 * Target location of an export, given as a directory path and a file name kept separately.
 */
namespace Cyravex.Base.Prism.SelectionTool.Models;

public class HwConfigExportSaveDirectory
{
    public string FilePath { get; }

    public string FileName { get; }

    public HwConfigExportSaveDirectory(string filePath, string fileName)
    {
        FilePath = filePath;
        FileName = fileName;
    }
}
