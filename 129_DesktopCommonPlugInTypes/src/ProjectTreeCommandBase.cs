/*
 * Base for project tree commands: the constructor wraps the abstract execute method and the
 * overridable can-execute check in one DelegateCommand. Both icons are looked up by resource name
 * from the running WPF application. Subclasses supply the text id, the icon resource name and the
 * visibility rule, and commands appear in all locations unless Locations is overridden.
 */
using Cyravex.Base.Ui.Controls;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using System.Windows.Input;

namespace Desktop.Common.PlugIn.Types
{
    public abstract class ProjectTreeCommandBase : IProjectTreeCommand
    {
        public ICommand Command { get; }

        public virtual CommandLocations Locations => CommandLocations.All;

        public abstract string TextId { get; }

        protected abstract string IconResourceName { get; }

        public object Icon
        {
            get
            {
                IconResource icon = null;
                try
                {
                    // The lookup runs on every get and returns a new presenter each time; a
                    // missing resource or a non-IconResource value leaves the icon null.
                    icon = System.Windows.Application.Current.TryFindResource(IconResourceName) as IconResource;
                }
                catch (System.Windows.Markup.XamlParseException)
                {
                    // Es kann schon passieren, dass keine Icon-Resourcen gefunden wurden.
                }
                return new IconPresenter { Icon = icon, Size = IconSize.Small };
            }
        }

        public object LargeIcon
        {
            get
            {
                IconResource icon = null;
                try
                {
                    icon = System.Windows.Application.Current.TryFindResource(IconResourceName) as IconResource;
                }
                catch (System.Windows.Markup.XamlParseException)
                {
                    // Es kann schon passieren, dass keine Icon-Resourcen gefunden wurden.
                }
                return new IconPresenter { Icon = icon, Size = IconSize.Large };
            }
        }

        public abstract bool IsVisible(IReadOnlyExtensibleGroup group);

        protected ProjectTreeCommandBase()
        {
            // The delegates bind to the subclass overrides, since they are virtual and abstract
            // members.
            Command = new DelegateCommand<object>(OnCommandExecute, OnCanExecute);
        }

        protected virtual bool OnCanExecute(object arg) => true;

        protected abstract void OnCommandExecute(object obj);
    }
}
