/*
 * One exported hardware configuration file, as a display name and a file string.
 */
namespace Cyravex.Base.Prism.SelectionTool.Models;

public class HwConfigExportedFile
{
    public string Name { get; }
    public string File { get; }

    public HwConfigExportedFile(string name, string file)
    {
        Name = name;
        File = file;
    }
}
