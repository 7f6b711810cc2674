/*
 * Builds the label/value rows that the rack view shows for an active interface module, reading
 * name, power and dimensions from the inherited Item. Both lists come from iterators, so each
 * enumeration reads Item again and reflects its current values.
 */
using Desktop.DCLink.UI.Backend.Models;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// Rack item view model for an active interface module: stored dimensions in meters are shown in
/// millimetres and power is shown in kW.
/// </summary>
public sealed record ActiveInterfaceModuleViewModel : RackItemViewModel
{
    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            yield return new RackItemDetail("ID_Name", Item.Name);
            // Power is passed from kW to kW, so only formatting applies here. The unit goes in its
            // own argument, whereas the dimension rows append " mm" to the value text.
            yield return new RackItemDetail("ID_RatedPower", "", DataHelper.FormatDoubleValue(Item.ElectricalData.Power, UnitId.KiloWatt, UnitId.KiloWatt), "kW");
            yield return new RackItemDetail("ID_Width", DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm");
            yield return new RackItemDetail("ID_Height", DataHelper.FormatDoubleValue(Item.Dimensions.Height, UnitId.Meter, UnitId.Millimeter) + " mm");
            yield return new RackItemDetail("ID_Depth", DataHelper.FormatDoubleValue(Item.Dimensions.Depth, UnitId.Meter, UnitId.Millimeter) + " mm");
        }
    }
    public override IEnumerable<RackItemDetail> HeaderDetails
    {
        get
        {
            // The header is a shorter summary with no label keys: only the name, the rated power
            // and the width.
            yield return new RackItemDetail(Item.Name);
            yield return new RackItemDetail(DataHelper.FormatDoubleValue(Item.ElectricalData.Power, UnitId.KiloWatt, UnitId.KiloWatt) + " kW");
            yield return new RackItemDetail(DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm");
        }
    }
    public ActiveInterfaceModuleViewModel(ISizerGlobalization globalization) : base(globalization) { }
}
