// IActionFieldPresenter: the interface that ActionFieldViewModel implements and its callers use (missing from the first commit).
using Cyravex.Windows.DragAndDrop;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Fields;

public interface IActionFieldPresenter : IDisposable
{
    event Action<object> StartAction;
    string ActionFieldName { get; set; }
    string ActionFieldBackground { get; set; }
    double Height { get; set; }
    double Width { get; set; }
    double X { get; set; }
    double XRelative { get; set; }
    double Y { get; set; }
    double YRelative { get; set; }
    void ReceiveData(ReceiverData data);
    object Data { get; }
}
