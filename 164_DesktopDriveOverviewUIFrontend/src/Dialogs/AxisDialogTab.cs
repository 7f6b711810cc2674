/*
 * Names the tabs of an axis dialog and the close and OK commands that dialog content exposes.
 */
namespace Desktop.DriveOverview.UI.Frontend.Dialogs
{
    public enum AxisDialogTab
    {
        General,
        DcLink,
        Cpu,
        ControlUnit
    }


    public interface IDialogContent
    {
        System.Windows.Input.ICommand CloseCommand { get; }
        System.Windows.Input.ICommand OkCommand { get; }
    }
}
