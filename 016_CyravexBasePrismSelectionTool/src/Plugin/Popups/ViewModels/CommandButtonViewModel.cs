/*
 * Describes one footer button: its command, its text id, and either a default flag or an icon. The
 * first constructor serves built-in buttons, which never have an icon. The second copies a custom
 * command definition, which is never the default.
 */
using System.Windows.Input;

using Cyravex.Plugin;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;

internal class CommandButtonViewModel : ViewModelBase
{
    public CommandButtonViewModel(ICommand command, string textId, bool isDefault = false)
    {
        Command = command;
        TextId = textId;
        IsDefault = isDefault;
    }

    public CommandButtonViewModel(CustomCommandDefinition definition)
    {
        Command = definition.Command;
        TextId = definition.TextId;
        IconType = definition.IconType;
        HasIcon = definition.HasIcon;
    }

    public ICommand Command { get; }

    public bool HasIcon { get; }

    public IconType IconType { get; }

    public bool IsDefault { get; }

    public string TextId { get; }
}
