/*
 * Gives the detail entries for a control supply module rack item. The sidebar lists name, DC link
 * current carrying capacity, output current and the dimensions with labels, while the header shows
 * just name and width. Values come from the base view model's Item and are formatted through
 * DataHelper, and the unit suffix is appended here.
 */
using System.Collections.Generic;

using Desktop.DCLink.UI.Backend.Models;

using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Arrangement;

using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

public sealed record ControlSupplyModuleViewModel : RackItemViewModel
{
    #region Construction and destruction

    public ControlSupplyModuleViewModel(ISizerGlobalization globalization)
        : base(globalization) { }

    #endregion

    #region Properties

    /// <summary>
    /// Yields six entries in order; both current values use Ampere as their source and target unit.
    /// </summary>
    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            yield return new RackItemDetail("ID_Name", Item.Name);
            yield return new RackItemDetail(
                "ID_DCLinkCurrentCarryingCapacity",
                DataHelper.FormatDoubleValue(Item.ElectricalData.DCLinkCurrentCarryingCapacity, UnitId.Ampere, UnitId.Ampere) + " A"
            );
            // Unlike the other entries in this file, this one passes a third key,
            // Sizer_ID_AltitudeDerating, to RackItemDetail. Its value is RatedCurrent formatted in
            // amperes.
            yield return new RackItemDetail(
                "Sizer_ID_CsmOutputCurrent",
                DataHelper.FormatDoubleValue(Item.ElectricalData.RatedCurrent, UnitId.Ampere, UnitId.Ampere) + " A",
                "Sizer_ID_AltitudeDerating"
            );
            yield return new RackItemDetail(
                "ID_Width",
                DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm"
            );
            yield return new RackItemDetail(
                "ID_Height",
                DataHelper.FormatDoubleValue(Item.Dimensions.Height, UnitId.Meter, UnitId.Millimeter) + " mm"
            );
            yield return new RackItemDetail(
                "ID_Depth",
                DataHelper.FormatDoubleValue(Item.Dimensions.Depth, UnitId.Meter, UnitId.Millimeter) + " mm"
            );
        }
    }

    /// <summary>
    /// The header stays at two entries, name and width, with no electrical value.
    /// </summary>
    public override IEnumerable<RackItemDetail> HeaderDetails
    {
        get
        {
            yield return new RackItemDetail(Item.Name);
            yield return new RackItemDetail(
                DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm");
        }
    }

    #endregion
}
