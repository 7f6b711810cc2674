/*
 * Two shortcut calls; description and arguments default to null, so only a name is required.
 */
namespace Cyravex.Base.Services;

public interface IShortcutService
{
    public void CheckShortcut(string shortcutName);
    public void CreateTstShortcutOnDesktop(string shortcutName, string description = null, string arguments = null);
}
