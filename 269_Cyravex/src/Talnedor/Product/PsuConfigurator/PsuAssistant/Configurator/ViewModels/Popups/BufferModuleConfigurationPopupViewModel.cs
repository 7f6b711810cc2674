/*
 * Wraps a BufferModuleConfigurationViewModel in a popup with Accept, Cancel and Close. On
 * construction it looks up the header text, subscribes to the inner view model's list-changed
 * event so the command states refresh, and can pre-fill the load and time options from a
 * semicolon-separated sub-selection string. Accept is enabled only while the buffer modules list
 * option in the graph has children. Accepting turns each child into a UpsArticle and closes the
 * popup with that list as its result. Close and Cancel both unsubscribe, reset and dispose the
 * inner view model, then set the property to null, so the popup cannot be used after that.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;

public class BufferModuleConfigurationPopupViewModel : BasePopupViewModel
{
    private readonly IGraph _model;

    public BufferModuleConfigurationPopupViewModel(BufferModuleConfigurationViewModel bufferModuleConfigurationViewModel, string header, IGraph model, string? subUserSelection=null)
    {
        if (!string.IsNullOrEmpty(header))
        {
            // The header is treated as a text id and resolved through the core's text component;
            // an empty or null id leaves Header null.
            Header = bufferModuleConfigurationViewModel.Core.TextAppComponent.GetText(header);
        }

        BufferModuleConfigurationViewModel = bufferModuleConfigurationViewModel;
        BufferModuleConfigurationViewModel.BufferModuleListItemsChanged += OnBufferModuleItemsChanged;
        _model = model;
        if (!string.IsNullOrEmpty(subUserSelection))
        {
            // The graph is pre-filled only when a non-empty sub-selection string is passed, for
            // example when an existing article is edited.
            UpdateOptions(subUserSelection!);
        }
    }

    public string Header { get; }

    public BufferModuleConfigurationViewModel BufferModuleConfigurationViewModel { get; set; }

    protected override void OnCloseCommandExecute()
    {
        // The handler is removed before Reset and Dispose, so list changes those calls may raise
        // do not refresh commands on a popup that is closing.
        BufferModuleConfigurationViewModel.BufferModuleListItemsChanged -= OnBufferModuleItemsChanged;
        BufferModuleConfigurationViewModel.Reset();
        BufferModuleConfigurationViewModel.Dispose();
        BufferModuleConfigurationViewModel = null;

        base.OnCloseCommandExecute();
    }

    protected override bool OnAcceptCommandCanExecute()
    {
        var bufferModulesListOption = Core.StructureHelper.GetBufferModulesListOption(_model);
        // Accept stays disabled until the graph's buffer module list has at least one child.
        return Core.StructureHelper.GetBufferModuleListOptionChildren(_model, bufferModulesListOption).Any();
    }

    protected override void OnAcceptCommandExecute()
    {
        var bufferModules = GetBufferModules();
        ClosePopup(PopupCloseStates.Accept, bufferModules);
    }

    protected override void OnCancelCommandExecute()
    {
        OnCloseCommandExecute();
    }

    /// <summary>
    /// Builds one article for each child of the list option, using the child's article number and
    /// count options. The formatted user selection is computed once from the whole graph and shared
    /// by every article.
    /// </summary>
    internal IEnumerable<UpsArticle> GetBufferModules()
    {
        var bufferModules = new List<UpsArticle>();
        var subUserSelection = GetFormattedUserSelectionString();

        var bufferModulesListOption = Core.StructureHelper.GetBufferModulesListOption(_model);
        foreach (var bufferModule in Core.StructureHelper.GetBufferModuleListOptionChildren(_model, bufferModulesListOption))
        {
            var articleNumberOption = Core.StructureHelper.GetBufferModuleMlfbOption(_model, bufferModule);
            var countOption = Core.StructureHelper.GetBufferModuleCountOption(_model, bufferModule);

            bufferModules.Add(new UpsArticle
            {
                ArticleNumber = articleNumberOption.Value,
                SubUserSelection = subUserSelection,
                Count = countOption.Value
            });
        }

        return bufferModules;
    }

    private string GetFormattedUserSelectionString()
    {
        return UserSelectionHelper.GetFormattedUserSelections(_model);
    }

    private void OnBufferModuleItemsChanged()
    {
        RefreshCommands();
    }

    /// <summary>
    /// Each ';'-separated entry is expected to end in ":value". The first entry whose text contains
    /// an option's TreeId as a substring supplies that option's value. If TreeId is "T", the entry
    /// "T:0,5" gives the time option the value 0.5, and a missing entry leaves the option
    /// unchanged.
    /// </summary>
    private void UpdateOptions(string subUserSelection)
    {
        var loadOption = Core.StructureHelper.GetBufferLoadOption(_model);
        var timeOption = Core.StructureHelper.GetBufferTimeInSecondsOption(_model);

        var options = subUserSelection.Split(';');
        var loadTreeId = options.FirstOrDefault(s => s.Contains(loadOption.TreeId));
        if (!string.IsNullOrEmpty(loadTreeId))
        {
            // [^1] takes the text after the last ':'. An entry with no ':' is used whole.
            loadOption.Value = loadTreeId.Split(':')[^1];
        }

        var timeTreeId = options.FirstOrDefault(s => s.Contains(timeOption.TreeId));
        if (!string.IsNullOrEmpty(timeTreeId))
        {
            // A ',' is swapped for '.' before parsing with the invariant culture, so "0,5" and "0.5"
            // both parse as 0.5 whatever the current culture.
            timeOption.Value = double.Parse(timeTreeId.Split(':')[^1].Replace(',', '.'), CultureInfo.InvariantCulture);
        }
    }
}
