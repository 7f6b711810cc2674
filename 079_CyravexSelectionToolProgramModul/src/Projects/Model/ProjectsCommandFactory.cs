/*
 * Turns a command kind and an ICommand into a CommandViewModel for a project item's context bar,
 * with a localized label, an icon and a bar side. The enum overload switches to one private
 * builder per kind. Each builder reads a text key through the injected ITextAppComponent and an
 * icon from the running WPF Application's resources. Plugin commands use the second overload,
 * which wraps them in a PluginCommandViewModel instead. The factory holds no state besides the
 * text component, so one instance can serve any number of calls.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Text;
using Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details;
using Cyravex.Text;
using Cyravex.Windows.Controls.ItemsControl;
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Program.Modules.Projects.Model
{
    internal class ProjectsCommandFactory
    {
        /// <summary>
        /// This is the only source of labels for the fixed commands.
        /// </summary>
        private readonly ITextAppComponent _textAppComponent;

        public ProjectsCommandFactory(ITextAppComponent textAppComponent)
        {
            _textAppComponent = textAppComponent;
        }

        /// <summary>
        /// Each call builds a new CommandViewModel, so two calls with the same kind never share an
        /// instance.
        /// </summary>
        public CommandViewModel Create(ProjectsCommands commandType, ICommand command)
        {
            switch (commandType)
            {
                case ProjectsCommands.NewDevice:
                {
                    return CreateNewDeviceCommand(command);
                }
                case ProjectsCommands.OpenDevice:
                {
                    return CreateOpenDeviceCommand(command);
                }
                case ProjectsCommands.Copy:
                {
                    return CreateCopyCommand(command);
                }
                case ProjectsCommands.Remove:
                {
                    return CreateRemoveCommand(command);
                }
                case ProjectsCommands.OpenGroup:
                {
                    return CreateOpenGroupCommand(command);
                }
                case ProjectsCommands.EditGroup:
                {
                    return CreateEditGroupCommand(command);
                }
                case ProjectsCommands.NewGroup:
                {
                    return CreateNewGroupCommand(command);
                }
                case ProjectsCommands.Paste:
                {
                    return CreatePasteCommand(command);
                }
            }

            // Reached for any ProjectsCommands value without a case above, including integers cast
            // to the enum. A new kind needs a case here, or callers get this exception.
            throw new ArgumentException(commandType + " is not implemented.");
        }

        /// <summary>
        /// Plugin commands come with the group they belong to and skip the enum switch entirely.
        /// </summary>
        public CommandViewModel Create(IProjectTreeCommand command, IReadOnlyExtensibleGroup group)
        {
            return CreatePluginCommand(command, group);
        }

        /// <summary>
        /// Copy, Paste and Remove go on the right side of the bar, and every other fixed command
        /// goes on the left. FindResource needs Application.Current to be set and throws if the
        /// icon key is missing, so these builders only work inside a running WPF application.
        /// </summary>
        private CommandViewModel CreateCopyCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Right,
                Text = _textAppComponent.GetText("PortView.Copy"),
                IconSource = Application.Current.FindResource("Copy_Black")
            };
        }

        private CommandViewModel CreateEditGroupCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Left,
                Text = _textAppComponent.GetText("PortView.Group.Edit"),
                IconSource = Application.Current.FindResource("Edit_Black")
            };
        }

        /// <summary>
        /// The label comes from an ExistingDeviceSelector text key, unlike the other builders,
        /// which use PortView keys.
        /// </summary>
        private CommandViewModel CreateNewDeviceCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Left,
                Text = _textAppComponent.GetText("ExistingDeviceSelector.CreateNewDevice"),
                IconSource = Application.Current.FindResource("AddDevice_Black")
            };
        }

        private CommandViewModel CreateNewGroupCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Left,
                Text = _textAppComponent.GetText("PortView.Solutions.NewGroup"),
                IconSource = Application.Current.FindResource("AddFolder_Black")
            };
        }

        private CommandViewModel CreateOpenDeviceCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Left,
                Text = _textAppComponent.GetText("PortView.Device.Properties"),
                IconSource = Application.Current.FindResource("Properties_Black")
            };
        }

        private CommandViewModel CreateOpenGroupCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Left,
                Text = _textAppComponent.GetText("PortView.Group.Open"),
                IconSource = Application.Current.FindResource("Folder_Black")
            };
        }

        /// <summary>
        /// Uses the same text key that GhostItemIdentifiable places after the slash in its name.
        /// </summary>
        private CommandViewModel CreatePasteCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Right,
                Text = _textAppComponent.GetText("PortView.Paste"),
                IconSource = Application.Current.FindResource("Paste_Black")
            };
        }

        /// <summary>
        /// Only Position is assigned here. Anything else the bar shows for this entry comes from
        /// PluginCommandViewModel's constructor, which receives the command and its group.
        /// </summary>
        private CommandViewModel CreatePluginCommand(IProjectTreeCommand command, IReadOnlyExtensibleGroup extensibleGroup)
        {
            return new PluginCommandViewModel(command, extensibleGroup)
            {
                Position = BarItemPosition.Left
            };
        }

        private CommandViewModel CreateRemoveCommand(ICommand command)
        {
            return new CommandViewModel
            {
                Command = command,
                Position = BarItemPosition.Right,
                Text = _textAppComponent.GetText("PortView.Delete"),
                IconSource = Application.Current.FindResource("TrashCan_Black")
            };
        }
    }
}
