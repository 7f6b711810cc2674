/*
 * Command pair in which CanExecute gates whether Execute may run the device import.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    public interface IImportDevicesService
    {
        bool CanExecute();
        void Execute();
    }
}
