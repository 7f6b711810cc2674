/*
 * Produces the detail entries for a capacitor module rack item from the base view model's Item.
 * The header gets only name and width, while the sidebar adds labels plus DC link current carrying
 * capacity, height and depth. Each number goes through DataHelper with its source and target unit,
 * and this code appends the suffix.
 */
using System.Collections.Generic;

using Desktop.DCLink.UI.Backend.Models;

using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Arrangement;

using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

public sealed record CapacitorModuleViewModel : RackItemViewModel
{
    #region Construction and destruction

    public CapacitorModuleViewModel(ISizerGlobalization globalization)
        : base(globalization) { }

    #endregion

    #region Properties

    /// <summary>
    /// Declared before SidebarDetails; the order of the property declarations has no effect, only
    /// the order of yields inside each property does.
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

    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            yield return new RackItemDetail("ID_Name", Item.Name);
            // Passed with Ampere as both source and target unit, unlike the dimensions below,
            // which go from Meter to Millimeter.
            yield return new RackItemDetail(
                "ID_DCLinkCurrentCarryingCapacity",
                DataHelper.FormatDoubleValue(Item.ElectricalData.DCLinkCurrentCarryingCapacity, UnitId.Ampere, UnitId.Ampere) + " A"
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

    #endregion
}
