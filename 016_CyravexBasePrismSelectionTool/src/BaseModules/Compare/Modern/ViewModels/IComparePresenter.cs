// IComparePresenter: the interface that CompareViewModel implements and its callers use (missing from the first commit).
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;

public interface IComparePresenter : IDisposable
{
    IAsyncCommand<Func<DataTable>> PdfExportCommandAsync { get; set; }
    CompareGridBaseViewModel CompareGrid { get; }
    event Action<CatalogItem> UseCompareItem;
    CompareState SelectedCompareState { get; set; }
    bool HasTop20 { get; }
}
