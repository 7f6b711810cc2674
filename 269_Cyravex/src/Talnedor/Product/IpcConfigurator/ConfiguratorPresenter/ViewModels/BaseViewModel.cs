/*
 * Base for the IPC configurator view models that share one meta-info object and a
 * reset-edited-price command. The constructor stores the meta infos and builds the command.
 * Derived classes decide whether the command can run and what it does. Dispose tears both down.
 */
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels
{
    internal abstract class BaseViewModel : ViewModelBase
    {
        protected BaseViewModel(IpcConfiguratorMetaInfos ipcMetaInfos)
        {
            this.IpcMetaInfos = ipcMetaInfos;
            // RegistCommands is virtual and called from here, so an override runs before the
            // derived constructor body and cannot rely on fields that body assigns.
            this.RegistCommands();
        }

        public IpcConfiguratorMetaInfos IpcMetaInfos { get; private set; }
        public Windows.Prism.DelegateCommand ResetEditIpcPriceCommand { get; private set; }

        public virtual string WarningPriceTextId { get; set; }

        public abstract bool IsUserEditIpcPrice { get; }

        public override void Dispose()
        {
            base.Dispose();

            this.UnregistCommands();

            this.IpcMetaInfos = null;
            this.WarningPriceTextId = null;
        }

        protected virtual void RefreshCommand()
        {
            // The null check is needed because UnregistCommands clears the command on Dispose.
            // Raising CanExecuteChanged makes bound controls ask
            // OnResetEditIpcPriceCommandCanExecute again.
            this.ResetEditIpcPriceCommand?.RaiseCanExecuteChanged();
        }

        protected virtual void RegistCommands()
        {
            ResetEditIpcPriceCommand = new Windows.Prism.DelegateCommand(this.OnResetEditIpcPriceCommandExecute,
                                                                         this.OnResetEditIpcPriceCommandCanExecute);
        }

        protected virtual void UnregistCommands()
        {
            ResetEditIpcPriceCommand = null;
        }

        protected abstract bool OnResetEditIpcPriceCommandCanExecute();

        protected abstract void OnResetEditIpcPriceCommandExecute();
    }
}
