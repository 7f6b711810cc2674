/*
 * View model for one context-menu entry: a command, its parameter, an icon and a text id that Name
 * resolves through the text provider on each read. The ITstCommand constructor wraps the command
 * in a UiCommandWrapper with the keyboard service and then delegates to the plain ICommand
 * constructor. A shared Separator instance marks divider rows.
 */
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business;
using Cyravex.Text;
using Cyravex.Windows;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    public class ContextMenuCommandViewModel : ViewModelBase
    {
        #region Constants

        /// <summary>
        /// One shared instance is yielded wherever a divider is needed; the device menu, for
        /// example, yields it twice.
        /// </summary>
        public static readonly ContextMenuCommandViewModel Separator = new SeparatorViewModel();

        #endregion

        #region Public Properties

        public ICommand Command { get; }

        public object CommandParameter { get; }

        public IconSource IconSource { get; }

        public virtual string Name => ServiceLocation.ServiceLocator.Current.GetInstance<ITextProvider<string>>().GetText(this.TextId);

        #endregion

        #region Constructors and Destructors

        public ContextMenuCommandViewModel(string textId, ITstCommand command, object commandParameter, IconSource iconSource, IKeyboardService keyboardService)
            : this(textId, new UiCommandWrapper(command, keyboardService), commandParameter, iconSource)
        {
        }

        public ContextMenuCommandViewModel(string textId, ICommand command, object commandParameter, IconSource iconSource)
        {
            this.Command = command;
            this.CommandParameter = commandParameter;

            this.TextId = textId;

            this.IconSource = iconSource;
        }

        #endregion

        #region Protected Fields

        protected readonly string TextId;

        #endregion

        /// <summary>
        /// Raises CanExecuteChanged through whichever of the three command types the command is. It
        /// then signals that Command and CommandParameter changed, so bindings query them again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (this.Command is IBaseCommand baseCommand)
            {
                baseCommand.RaiseCanExecuteChanged();
            }

            if (this.Command is UiCommandWrapper uiCommand)
            {
                uiCommand.RaiseCanExecuteChanged();
            }

            if (this.Command as DelegateCommand is DelegateCommand delegateCommand)
            {
                delegateCommand.RaiseCanExecuteChanged();
            }

            this.RaisePropertyChanged(nameof(this.Command));
            this.RaisePropertyChanged(nameof(this.CommandParameter));
        }
    }
}
