/*
 * Configures a container and creates the service, backend service and platform service containers
 * for a plugin instance; the first two also take the notification and dialog services.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    public interface IIocBridge
    {
        void Configure(IIoCContainer container);
        IServiceContainer CreateServiceContainer(ITransactionNotificationService notificationService, IDialogService dialogService, TstPlugin pluginInstance);
        IBackendServiceContainer CreateBackendServiceContainer(ITransactionNotificationService notificationService, IDialogService dialogService, TstPlugin pluginInstance);
        IPlatformServiceContainer CreatePlatformServiceContainer(TstPlugin pluginInstance);
    }
}
