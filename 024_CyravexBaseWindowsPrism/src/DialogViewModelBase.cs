using System;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using ViewModelBase = Cyravex.Windows.Prism.ViewModelBase;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Windows.Prism
{
    /// <summary>
    /// Base of the view models of the application's dialog modules: a dialog ends by raising a close or a
    /// cancel signal, which its module handles (it sets <see cref="ToBeClosed" /> and disposes the view model).
    /// </summary>
    public abstract class DialogViewModelBase : ViewModelBase
    {
        private ITextProvider<string> _textProvider;
        private bool _toBeClosed;

        /// <param name="applicationModuleName">The application module (dialog state) this view model belongs to.</param>
        protected DialogViewModelBase(string applicationModuleName)
        {
            ApplicationModuleName = applicationModuleName;
        }

        /// <summary>Raised by <see cref="RaiseCommandSignal" /> with <see cref="CommandSignals.Close" />.</summary>
        public event Action CloseSignal;

        /// <summary>Raised by <see cref="RaiseCommandSignal" /> with <see cref="CommandSignals.Cancel" />.</summary>
        public event Action CancelSignal;

        public string ApplicationModuleName { get; }

        public DelegateCommand CloseCommand { get; set; }

        public DelegateCommand CancelCommand { get; set; }

        /// <summary>The last signal raised, null before any.</summary>
        public CommandSignals? ExitSignal { get; private set; }

        /// <summary>Set when the dialog's window is to close; the view closes on the change.</summary>
        public bool ToBeClosed
        {
            get => _toBeClosed;
            set
            {
                if (_toBeClosed == value)
                {
                    return;
                }

                _toBeClosed = value;
                RaisePropertyChanged(nameof(ToBeClosed));
            }
        }

        /// <summary>The program's text provider, resolved on first use.</summary>
        protected ITextProvider<string> TextProvider => _textProvider ??= ServiceLocator.Current.GetInstance<ITextProvider<string>>();

        /// <summary>Creates the dialog's commands; derived view models call it once they are set up.</summary>
        public virtual new void RegistCommands()
        {
        }

        public virtual new void UnregistCommands()
        {
            CloseCommand = null;
            CancelCommand = null;
        }

        public virtual new void RefreshCommands()
        {
            CloseCommand?.RaiseCanExecuteChanged();
            CancelCommand?.RaiseCanExecuteChanged();
        }

        public override void Refresh()
        {
            base.Refresh();
            RefreshCommands();
        }

        /// <summary>
        /// Ends the dialog with the signal: remembers it as <see cref="ExitSignal" /> and tells the module. When the
        /// program itself ends the dialog (not the user through its window), the window is closed at once.
        /// </summary>
        protected void RaiseCommandSignal(CommandSignals signal, bool isInitiatedByProgram = false)
        {
            ExitSignal = signal;
            if (signal == CommandSignals.Cancel)
            {
                CancelSignal?.Invoke();
            }
            else
            {
                CloseSignal?.Invoke();
            }

            if (isInitiatedByProgram)
            {
                ToBeClosed = true;
            }
        }
    }
}
