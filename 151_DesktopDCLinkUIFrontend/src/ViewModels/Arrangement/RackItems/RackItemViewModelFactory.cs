// Missing class written from its callers (single- and multi-axis arrangement view models, CreateRackItemViewModelsExtension,
// DcLink24VRackItemViewModelFactory): builds the rack item view model that fits each arrangement item.
using System.Windows;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// Picks the view model for an item's main type and fills its drawing, cable drawings and visibilities.
/// </summary>
public class RackItemViewModelFactory
{
    protected readonly ISizerGlobalization _globalization;

    /// <summary>
    /// The rows of the current arrangement; the cable drawings of an item follow its neighbours in them.
    /// </summary>
    private IReadOnlyList<IReadOnlyList<ArrangementItem>> _rows = [];

    public RackItemViewModelFactory(ISizerGlobalization globalization) => _globalization = globalization;

    public void UpdateArrangementVisualInfo(IEnumerable<IEnumerable<ArrangementItem>> rows) =>
        _rows = rows.Select(row => (IReadOnlyList<ArrangementItem>)row.ToArray()).ToArray();

    public RackItemViewModel CreateItemViewModel(ArrangementItem item, int rowIndex, int columnIndex, bool isLastInRow)
    {
        var position = new PositionInfo(rowIndex, columnIndex, isLastInRow);

        return item.TypeInfo.MainType switch
        {
            ArrangementItemType.MotorModule when item.TypeInfo.TypeOfConstruction.IsCombi() => CreateCombi(item, position),
            ArrangementItemType.MotorModule => CreateMotorModule(item, position),
            ArrangementItemType.LineModule when item.TypeInfo.TypeOfConstruction.IsCombi() => CreateCombi(item, position),
            ArrangementItemType.LineModule => CreateLineModule(item, position),
            ArrangementItemType.BrakingModule => CreateBrakingModule(item, position),
            ArrangementItemType.CapacitorModule => CreateCapacitorModule(item, position),
            ArrangementItemType.ControlSupplyModule => CreateControlSupplyModule(item, position),
            ArrangementItemType.Clearance => CreateClearance(item, position),
            ArrangementItemType.ActiveInterfaceModule => Fill(new ActiveInterfaceModuleViewModel(_globalization), item, position),
            ArrangementItemType.BasicLineFilter => Fill(new BasicLineFilterViewModel(_globalization), item, position),
            ArrangementItemType.Splitter => CreateSplitter(item),
            _ => Fill(new RackItemViewModel(_globalization), item, position),
        };
    }

    protected virtual BrakingModuleViewModel CreateBrakingModule(ArrangementItem item, PositionInfo position) =>
        Fill(new BrakingModuleViewModel(_globalization), item, position);

    protected virtual CapacitorModuleViewModel CreateCapacitorModule(ArrangementItem item, PositionInfo position) =>
        Fill(new CapacitorModuleViewModel(_globalization), item, position);

    protected virtual ClearanceViewModel CreateClearance(ArrangementItem item, PositionInfo position) =>
        Fill(new ClearanceViewModel(_globalization), item, position);

    protected virtual CombiViewModel CreateCombi(ArrangementItem item, PositionInfo position) =>
        Fill(new CombiViewModel(_globalization), item, position);

    protected virtual ControlSupplyModuleViewModel CreateControlSupplyModule(ArrangementItem item, PositionInfo position) =>
        Fill(new ControlSupplyModuleViewModel(_globalization), item, position);

    protected virtual LineModuleViewModel CreateLineModule(ArrangementItem item, PositionInfo position) =>
        Fill(new LineModuleViewModel(_globalization), item, position);

    protected virtual MotorModuleViewModel CreateMotorModule(ArrangementItem item, PositionInfo position) =>
        Fill(new MotorModuleViewModel(_globalization), item, position);

    /// <summary>
    /// A splitter has no header and no cables of its own.
    /// </summary>
    protected virtual SplitterViewModel CreateSplitter(ArrangementItem item)
    {
        var viewModel = new SplitterViewModel(_globalization)
        {
            Item = item,
            ImagePath = ArrangementImagePathFactory.GetImagePathForRackItem(item, false),
            HeaderVisibility = Visibility.Collapsed,
            CurrentInfoVisibility = Visibility.Collapsed,
            LeftCableVisibility = Visibility.Collapsed,
            RightCableVisibility = Visibility.Collapsed,
        };
        return viewModel;
    }

    /// <summary>
    /// Items after the first of a row get a left cable; all but the last get a right cable.
    /// </summary>
    private T Fill<T>(T viewModel, ArrangementItem item, PositionInfo position) where T : RackItemViewModel
    {
        viewModel.Item = item;
        viewModel.ImagePath = ArrangementImagePathFactory.GetImagePathForRackItem(item, false);
        viewModel.HeaderVisibility = Visibility.Visible;
        viewModel.CurrentInfoVisibility = Visibility.Visible;
        viewModel.LeftCableVisibility = position.ColumnIndex > 0 ? Visibility.Visible : Visibility.Collapsed;
        viewModel.RightCableVisibility = position.IsLastInRow ? Visibility.Collapsed : Visibility.Visible;
        viewModel.LeftCableImagePath = ArrangementImagePathFactory.GetImagePathForCable(Neighbour(position, -1), CableAlignment.Left);
        viewModel.RightCableImagePath = ArrangementImagePathFactory.GetImagePathForCable(Neighbour(position, 1), CableAlignment.Right);
        return viewModel;
    }

    /// <summary>
    /// The item beside the given position in the rows last passed to UpdateArrangementVisualInfo, or null.
    /// </summary>
    private ArrangementItem? Neighbour(PositionInfo position, int offset)
    {
        var column = position.ColumnIndex + offset;
        return position.RowIndex < _rows.Count && column >= 0 && column < _rows[position.RowIndex].Count
                   ? _rows[position.RowIndex][column]
                   : null;
    }
}
