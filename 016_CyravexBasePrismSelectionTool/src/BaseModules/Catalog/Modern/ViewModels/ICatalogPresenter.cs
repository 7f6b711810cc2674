// ICatalogPresenter: the interface that MasterViewModel implements and its callers use (missing from the first commit).
using Cyravex.Business.SelectionTool.Constants;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartAssistant.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartAssistant.Views;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.SelectionTool.EventTracking;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;

public interface ICatalogPresenter : IDisposable
{
    DelegateCommand OpenSmartAssistantPopup { get; }
    CatalogItemViewModel SelectedCatalogItem { get; set; }
    DelegateCommand<ICatalogItem> SelectNavigationCommand { get; }
    bool ShowSmartAssistantButton { get; }
    bool IsSmartAssistantActive { get; }
    CatalogResult ShowPopup(string popupTitleId = null, Type catalogPopupViewType = null);
    event Action<CatalogResult> CatalogFinished;
    void Refresh();
    void Reset();
}
