/*
 * Decides which panels and how many panels can go with the controller selected in the filter
 * model. The selection is read fresh from the update handler on each call, so results follow the
 * current choice.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Panels.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Panels;

internal sealed class PanelFilter : IPanelFilter
{
    private readonly IUpdateHandler _updateHandler;
    private readonly ISinumerikDataProvider _dataProvider;

    public PanelFilter(IUpdateHandler updateHandler, ISinumerikDataProvider dataProvider)
    {
        _updateHandler = updateHandler;
        _dataProvider = dataProvider;
    }

    public List<PanelWithAccessories> GetPanels()
    {
        // Maps the selected controller to its basic device type, using the statically loaded data.
        var basicDeviceType = BasicDeviceTypeHelper.GetTypeOfMcu(GenericJsonLoader.Static, SelectedMcu);

        if (basicDeviceType is null)
        {
            // With no known device type, which includes having no controller selected, no panels
            // are offered.
            return new List<PanelWithAccessories>();
        }

        // Reloads the panel list on every call and keeps the panels whose ForBasicDeviceTypes list
        // contains this device type.
        return PanelAccessoriesLoader.Load().Where(p => p.ForBasicDeviceTypes.Contains(basicDeviceType)).ToList();
    }

    public int MaximumPanelCount()
    {
        var mlfbId = _updateHandler.GetFilterModelOne().SelectedPpu;
        // The limit comes from the data provider for the selected controller article number.
        return _dataProvider.MaximumPanelCount(mlfbId);
    }

    private string? SelectedMcu => _updateHandler.GetFilterModelOne().SelectedPpu;
}
