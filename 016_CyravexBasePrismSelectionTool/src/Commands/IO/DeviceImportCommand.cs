
/*
 * Command that hands both CanExecute and Execute to the import devices service, which is resolved
 * from the service locator on every call, and ignores the command parameter.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.IO
{
    /// <summary>
    /// The device import command.
    /// </summary>
    public class DeviceImportCommand : BaseCommand
    {
        /// <inheritdoc />
        public override bool CanExecute(object parameter)
        {
            return ServiceLocator.GetInstance<IImportDevicesService>().CanExecute();
        }

        /// <inheritdoc />
        public override void Execute(object parameter)
        {
            ServiceLocator.GetInstance<IImportDevicesService>().Execute();
        }
    }
}
