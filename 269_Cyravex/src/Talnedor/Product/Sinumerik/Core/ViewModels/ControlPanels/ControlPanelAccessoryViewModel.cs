/*
 * Shows a control panel accessory as an overview item whose count is read from and written to the
 * wrapped model, with commands hidden and the count shown.
 */
using System.Collections.ObjectModel;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;

internal class ControlPanelAccessoryViewModel : OverviewItemViewModel
{
    private readonly ControlPanelAccessoryModel _model;

    public override ObservableCollection<IOverviewItemViewModel> Children { get; } = [];

    public ControlPanelAccessoryViewModel(ControlPanelAccessoryModel model, ILocalizationService localization) : base(model.Mlfb, localization)
    {
        _model = model;
    }

    /// <summary>
    /// There is no backing field, so an edit from the view changes the model's Count directly and
    /// the model stays the single store.
    /// </summary>
    public override int Count
    {
        get => _model.Count;
        set => _model.Count = value;
    }

    public override bool ShowCommands => false;

    public override bool ShowCount => true;
}
