// ProjectTreeCommands, AddNewDeviceCommand, AddNewGroupCommand: the shell's own project tree commands (add a device, add
// a group) that plug-ins find predefined; the plug-in bootstrapper sets them (missing from the first commit).
using System.Windows.Input;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public static class ProjectTreeCommands
    {
        public static IPredefinedProjectTreeCommand AddNewDevice { get; set; }

        public static IPredefinedProjectTreeCommand AddNewGroup { get; set; }
    }

    /// <summary>A shell command shown on every group of the project tree, with its text id and icon resource.</summary>
    public abstract class ShellProjectTreeCommand : IProjectTreeCommand, ITreeCommand
    {
        protected ShellProjectTreeCommand(ICommand command, string textId, string iconResource)
        {
            Command = command;
            TextId = textId;
            Icon = iconResource;
        }

        public ICommand Command { get; }

        public CommandLocations Locations => CommandLocations.All;

        public object Icon { get; }

        public object LargeIcon => Icon;

        public string TextId { get; }

        public string Id => TextId;

        public bool IsVisible(IReadOnlyExtensibleGroup group) => group != null;
    }

    public class AddNewDeviceCommand : ShellProjectTreeCommand
    {
        public AddNewDeviceCommand(ICommand command) : base(command, "NAVI.SN.6", "AddDevice_Black")
        {
        }
    }

    public class AddNewGroupCommand : ShellProjectTreeCommand
    {
        public AddNewGroupCommand(ICommand command) : base(command, "NAVI.SN.NewProject", "AddFolder_Black")
        {
        }
    }
}
