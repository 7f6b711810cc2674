/*
 * Adds to a composition view model a row collection for one list in the configurator core, picked
 * by name. Refresh passes the current list model, the row collection, the list name and
 * RefreshArticleRows to RefreshList, then keeps the list model it returns. Reset hands the same
 * three values to ResetList. When the list model reports a change, the rows are rebuilt and
 * ShowList is announced again.
 */
using System.Collections.ObjectModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class ForeignArticleListViewModel : CompositionViewModel
{
    private readonly string _foreignArticleListName;
    private UserSelectionConfiguratorList? _foreignArticleRowsModel;

    public ForeignArticleListViewModel(IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorComposition compositionModel, string foreignArticleListName)
        : base(core, compositionModel)
    {
        _foreignArticleListName = foreignArticleListName;

        ForeignArticleRows = new ObservableCollection<ListElementViewModel>();
    }

    /// <summary>
    /// Created once in the constructor and refilled in place, so bindings keep the same instance.
    /// </summary>
    public ObservableCollection<ListElementViewModel> ForeignArticleRows { get; }

    /// <summary>
    /// The null-forgiving read relies on Refresh having assigned the list model first.
    /// </summary>
    public bool ShowList => _foreignArticleRowsModel!.Visible;

    private void RefreshArticleRows(object? sender, Cyravex.ComponentModel.ObjectChangedEventArgs e)
    {
        RefreshRowViewModels(_foreignArticleRowsModel, ForeignArticleRows);
        RaisePropertyChanged(nameof(ShowList));
    }

    public override void Refresh()
    {
        base.Refresh();

        _foreignArticleRowsModel = RefreshList(_foreignArticleRowsModel, ForeignArticleRows, _foreignArticleListName, RefreshArticleRows);
    }

    public override void Reset()
    {
        ResetList(_foreignArticleRowsModel, ForeignArticleRows, RefreshArticleRows);

        base.Reset();
    }
}
