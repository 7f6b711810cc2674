/*
 * Backs a popup where the user picks articles for one module row. The header text depends on the
 * chooser type passed to the constructor. The accept command is enabled only while at least one of
 * the row's two count options has a non-zero selection. Changes to either count option make the
 * command state be checked again. Dispose detaches those handlers and drops the row.
 */
using System;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels.Popups;

internal class ArticleChooserViewModel : BasePopupViewModel
{
    private const string SelectModulesCentral = "PlantConfigurator.ModuleTable.SelectModules.Central";

    private const string SelectModulesDecentral = "PlantConfigurator.ModuleTable.SelectModules.Decentral";
    private const string SelectModulesDecentralOutside = "PlantConfigurator.ModuleTable.SelectModules.DecentralOutside";
    private readonly ArticleChooserTypes _articleChooserTypes;

    private bool _showDescription;
    private readonly ITextProvider<string> _textProvider;

    public ArticleChooserViewModel(ModuleRowViewModel module, ArticleChooserTypes articleChooserTypes, ITextProvider<string> textProvider)
    {
        Module = module;

        // Either count option may be null, so each one is subscribed only when present; Dispose
        // repeats the same checks before unsubscribing.
        if (Module.CountOption != null)
        {
            Module.CountOption.PropertyChanged += OnCountOptionChanged;
        }

        if (Module.Count2Option != null)
        {
            Module.Count2Option.PropertyChanged += OnCountOptionChanged;
        }
        _articleChooserTypes = articleChooserTypes;
        _textProvider = textProvider;
    }


    public ModuleRowViewModel Module { get; private set; }

    public string ModulesScopeHeader
    {
        get
        {
            switch (_articleChooserTypes)
            {
                case ArticleChooserTypes.CentralModules:
                    return _textProvider.GetText(SelectModulesCentral);
                case ArticleChooserTypes.DecentralModules:
                    return _textProvider.GetText(SelectModulesDecentral);
                case ArticleChooserTypes.DecentralOutsideModules:
                    return _textProvider.GetText(SelectModulesDecentralOutside);
                default:
                    // Any enum value outside the three handled cases makes the getter throw.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    public bool ShowDescription
    {
        get { return _showDescription; }
        set
        {
            _showDescription = value;
            // The change notification is raised even when the value has not changed.
            RaisePropertyChanged(nameof(ShowDescription));
        }
    }


    public override void Dispose()
    {
        base.Dispose();

        if (Module != null)
        {
            if (Module.CountOption != null)
            {
                Module.CountOption.PropertyChanged -= OnCountOptionChanged;
            }

            if (Module.Count2Option != null)
            {
                Module.Count2Option.PropertyChanged -= OnCountOptionChanged;
            }
        }

        // Once the row is cleared, OnAcceptCommandCanExecute returns false.
        Module = null;
    }


    protected override bool OnAcceptCommandCanExecute()
    {
        if (Module == null)
        {
            return false;
        }

        // A missing option counts as 0. For example, CountOption 0 with no Count2Option gives
        // false, while CountOption 2 gives true.
        var countOption = Module.CountOption?.SelectedValue ?? 0;
        var count2Option = Module.Count2Option?.SelectedValue ?? 0;

        return countOption != 0 || count2Option != 0;
    }

    private void OnCountOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Checks the command state again so the accept button follows the selected counts.
        RefreshCommands();
    }
}
