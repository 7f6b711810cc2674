// IRuntimeOptionPresenter: the interface that MasterViewModel implements and its callers use (missing from the first commit).
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels;

public interface IRuntimeOptionPresenter : System.IDisposable
{
    PageViewModel MainPage { get; set; }
}
