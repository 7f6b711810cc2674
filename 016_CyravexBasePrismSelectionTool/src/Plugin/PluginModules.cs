/*
 * Gives plugin types id accessors through extension methods and adapts a plugin project tree
 * command to the predefined-command interface. The wrapper passes visibility, command, icons and
 * locations straight to the wrapped object. It resolves the text through the text component from
 * the wrapped item's TextId.
 */
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;
using System.Windows;
using Cyravex.Shared.Units;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties;
using Cyravex.Plugin.Wpf;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public static class PluginExtensibleGroupTypeExtension
    {
        /// <summary>
        /// The id of an extensible group type is its InternalId.
        /// </summary>
        public static string GetId(this ExtensibleGroupType type)
        {
            return type.InternalId;
        }
    }

    public static class PluginDeviceTypeExtension
    {
        /// <summary>
        /// The id of a plugin device type is its DeviceTypeId.
        /// </summary>
        public static string GetId(this PluginDeviceType pluginModule)
        {
            return pluginModule.DeviceTypeId;
        }
    }

    /// <summary>
    /// The wrapped command must also implement IProjectTreeItem and ITreeCommand; the explicit
    /// casts throw InvalidCastException on first use of a member otherwise.
    /// </summary>
    internal class PredefinedCommandWrapper : IPredefinedProjectTreeCommand
    {
        private readonly Cyravex.Base.Text.ITextAppComponent _textAppComponent;
        private readonly IProjectTreeCommand _wrapped;

        public PredefinedCommandWrapper(IProjectTreeCommand wrapped, Cyravex.Base.Text.ITextAppComponent textAppComponent)
        {
            _wrapped = wrapped;
            _textAppComponent = textAppComponent;
        }
        public bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return ((IProjectTreeItem)_wrapped).IsVisible(group);
        }

        public ICommand Command
        {
            get { return ((ITreeCommand)_wrapped).Command; }
        }

        public object Icon
        {
            get { return ((IProjectTreeItem)_wrapped).Icon; }
        }

        public object LargeIcon
        {
            get { return ((IProjectTreeItem)_wrapped).LargeIcon; }
        }

        public CommandLocations Locations
        {
            get { return _wrapped.Locations; }
        }

        /// <summary>
        /// The text is looked up on each read from the wrapped item's TextId, so it reflects the
        /// text component's current state.
        /// </summary>
        public string Text
        {
            get { return _textAppComponent.GetText(TextId); }
        }

        public string TextId
        {
            get { return ((IProjectTreeItem)_wrapped).TextId; }
        }
    }
}
