// IRuntimeOptionPresenter: the interface that MasterViewModel implements and its callers use (missing from the first commit).
using Cyravex.Collections.Generic;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ValueObjects;
using Cyravex.Business;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.IO;
using Cyravex.ServiceLocation;
using Cyravex.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels;
using Cyravex.Text;
using Microsoft.Practices.Prism.Events;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels;

public interface IRuntimeOptionPresenter : System.IDisposable
{
    PageViewModel MainPage { get; set; }
}
