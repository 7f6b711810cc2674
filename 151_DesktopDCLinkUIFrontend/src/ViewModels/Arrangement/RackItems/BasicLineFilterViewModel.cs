/*
 * Builds the detail entries for a basic line filter rack item: a labelled list for the sidebar and
 * a shorter unlabelled list for the header. Both lists read from the Item held by the base view
 * model. Each number is passed to DataHelper with a source and a target unit, and this code
 * appends the unit suffix itself.
 */
using System.Collections.Generic;

using Desktop.DCLink.UI.Backend.Models;

using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Arrangement;

using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

public sealed record BasicLineFilterViewModel : RackItemViewModel
{
    #region Construction and destruction

    public BasicLineFilterViewModel(ISizerGlobalization globalization)
        : base(globalization) { }

    #endregion

    #region Properties

    /// <summary>
    /// Iterator property, so Item is read again on every enumeration and the entries reflect the
    /// item at that moment. Consumers receive the five entries in the order they are yielded.
    /// </summary>
    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            yield return new RackItemDetail("ID_Name", Item.Name);
            yield return new RackItemDetail(
                "ID_RatedPower",
                DataHelper.FormatDoubleValue(Item.ElectricalData.Power, UnitId.Kilowatt, UnitId.Kilowatt) + " kW"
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
    /// Drops the labels and keeps only name, rated power and width, which are a subset of the
    /// sidebar values.
    /// </summary>
    public override IEnumerable<RackItemDetail> HeaderDetails
    {
        get
        {
            yield return new RackItemDetail(Item.Name);
            yield return new RackItemDetail(
                DataHelper.FormatDoubleValue(Item.ElectricalData.Power, UnitId.Kilowatt, UnitId.Kilowatt) + " kW");
            yield return new RackItemDetail(
                DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm");
        }
    }

    #endregion
}
