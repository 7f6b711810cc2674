// IActionConnectionPresenter: the interface that ActionConnectionViewModel implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Connections;

public interface IActionConnectionPresenter : IDisposable
{
    double EndX { get; set; }
    double EndY { get; set; }
    ActionFieldMetaInfo MetaInfo { get; set; }
    string PathData { get; set; }
    double StartX { get; set; }
    double StartY { get; set; }
}
