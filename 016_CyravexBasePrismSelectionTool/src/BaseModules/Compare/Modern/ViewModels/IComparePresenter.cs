// IComparePresenter: the interface that CompareViewModel implements and its callers use (missing from the first commit).
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;

public interface IComparePresenter : IDisposable
{
    IAsyncCommand<Func<DataTable>> PdfExportCommandAsync { get; set; }
    CompareGridBaseViewModel CompareGrid { get; }
    event Action<CatalogItem> UseCompareItem;
    CompareState SelectedCompareState { get; set; }
    bool HasTop20 { get; }
}
