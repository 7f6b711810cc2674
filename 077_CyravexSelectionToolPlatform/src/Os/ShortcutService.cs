// The program's desktop shortcut (offered with the licence and in the options; renewed at start), written from its callers.
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.Os;

/// <summary>
/// The shortcut is an internet-shortcut file (name.url) on the user's desktop that points at the program's executable;
/// its optional arguments and description are kept beside the target.
/// </summary>
public class ShortcutService : IShortcutService
{
    private readonly IFileLocator _fileLocator;

    public ShortcutService(IFileLocator fileLocator)
    {
        _fileLocator = fileLocator;
    }

    /// <summary>An existing shortcut of that name that points elsewhere (an older installation) is pointed at this program.</summary>
    public void CheckShortcut(string shortcutName)
    {
        var path = ShortcutPath(shortcutName);
        if (!System.IO.File.Exists(path))
        {
            return;
        }

        var target = TargetUrl();
        if (!System.IO.File.ReadLines(path).Any(line => line == "URL=" + target))
        {
            CreateTstShortcutOnDesktop(shortcutName);
        }
    }

    public void CreateTstShortcutOnDesktop(string shortcutName, string description = null, string arguments = null)
    {
        var lines = new List<string> { "[InternetShortcut]", "URL=" + TargetUrl(), "IconFile=" + _fileLocator.FindTstExecutable(), "IconIndex=0" };
        if (!string.IsNullOrEmpty(arguments))
        {
            lines.Add("Arguments=" + arguments);
        }

        if (!string.IsNullOrEmpty(description))
        {
            lines.Add("Comment=" + description);
        }

        System.IO.File.WriteAllLines(ShortcutPath(shortcutName), lines);
    }

    private string TargetUrl() => new Uri(_fileLocator.FindTstExecutable()).AbsoluteUri;

    private static string ShortcutPath(string shortcutName) =>
        System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), shortcutName + ".url");
}
