/*
 * Applies and removes the main/sub naming and main-axis flag on the two axes of a main/sub load
 * distribution group, hooking into LoadDistributionStructureManipulator via ConstellationGroupType
 * and its two overrides. SetProperties works out a group number from the group's name. It then
 * renames the primary (main) and secondary (sub) axes to the primary's current name plus a
 * bracketed tag and stores IsMainAxis on each. RemoveProperties deletes that flag and cuts the
 * bracketed tag off the name.
 */
using System.Text.RegularExpressions;
using Desktop.Axis.PlugIn.Types.LoadDistribution.Common;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Globalization;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup;

/// <summary>
///     Default non UI logic of the main/sub axes structure.
/// </summary>
public class MainSubStructureManipulator : LoadDistributionStructureManipulator
{
    #region Instance fields

    private readonly ISizerGlobalization _sizerGlobalization;

    #endregion

    #region Class properties

    #region LoadDistributionStructureManipulator

    /// <inheritdoc />
    protected override Type ConstellationGroupType => typeof(MainSubGroupType);

    #endregion

    #endregion

    #region Constructors

    /// <param name="graphChangeDispatcher">Reference to the nested granular service.</param>
    /// <param name="sizerGlobalization">Reference to the interface that is used to query globalized texts.</param>
    public MainSubStructureManipulator(IGraphChangeDispatcher graphChangeDispatcher,
                                       ISizerGlobalization    sizerGlobalization)
        : base(graphChangeDispatcher) =>
        _sizerGlobalization = sizerGlobalization;

    #endregion

    #region LoadDistributionStructureManipulator

    /// <inheritdoc />
    protected override void SetProperties(IExtensibleGroup loadDistributionGroup,
                                          IExtensibleGroup primaryAxis,
                                          IExtensibleGroup secondaryAxis)
    {
        // A missing group or axis turns the call into a no-op, so neither axis is renamed or
        // flagged.
        if (loadDistributionGroup == null || primaryAxis == null || secondaryAxis == null)
        {
            return;
        }

        int? constellationGroupNumber;

        // Group number from the name: "Main/Sub_4" gives 4 and "Main/Sub" gives 1. "Main/Sub_"
        // matches this pattern but \d+$ finds nothing, so TryParse fails and the number is null,
        // as it is for every other name.
        if (Regex.IsMatch(loadDistributionGroup.GetName(), "^Main/Sub_[0-9]*$"))
        {
            constellationGroupNumber =
                int.TryParse(Regex.Match(loadDistributionGroup.GetName(), @"\d+$").Value, out int parsedNumber) ? parsedNumber : null;
        }
        else if (Regex.IsMatch(loadDistributionGroup.GetName(), "^Main/Sub$"))
        {
            constellationGroupNumber = 1;
        }
        else
        {
            constellationGroupNumber = null;
        }

        // Captured before either axis is renamed, so the main and sub axes share the primary's
        // original name as their base, e.g. "X [MS2_…]" for both.
        string axesBaseName = primaryAxis.GetName();

        SetMainSubAxisName(primaryAxis, axesBaseName, "Sizer_ID_MainSub_Main_Axis", constellationGroupNumber);
        SetMainSubAxisName(secondaryAxis, axesBaseName, "Sizer_ID_MainSub_Sub_Axis", constellationGroupNumber);

        SerializationHelperCommons.StoreBool(primaryAxis, "IsMainAxis", true);
        SerializationHelperCommons.StoreBool(secondaryAxis, "IsMainAxis", false);
    }

    /// <inheritdoc />
    protected override void RemoveProperties(IExtensibleGroup axis)
    {
        SerializationHelperCommons.DeleteBool(axis, "IsMainAxis");
        RestoreAxisName(axis);
    }

    #endregion

    #region Instance methods

    private void SetMainSubAxisName(IExtensibleGroup axis,
                                    string           baseName,
                                    string           axisTypeTextId,
                                    int?             constellationGroupNumber)
    {
        // Both a null number and 1 fail the lifted "> 1" test and add no digits. So group 1 gets
        // "MS_" and group 3 gets "MS3_", while null leaves only the translated axis type in the
        // brackets.
        string numberOfAxisGroup =
            constellationGroupNumber > 1 ? constellationGroupNumber.ToString() : string.Empty;

        string mainSubModificator = constellationGroupNumber == null ? string.Empty : "MS" + numberOfAxisGroup + "_";

        string axisTypeName = _sizerGlobalization.GetTranslatedText(axisTypeTextId, true);

        string axisName = $"{baseName} [{mainSubModificator}{axisTypeName}]";

        SerializationHelperCommons.StoreString(axis, "Name", axisName);
    }

    private void RestoreAxisName(IExtensibleGroup axis)
    {
        // Strips the bracketed suffix added by SetMainSubAxisName, so "Axis1 [MS_T]" becomes
        // "Axis1".
        var axisName = Regex.Replace(axis.GetName(), "([^\\[ ]*)( *\\[.*\\])*", "$1");

        SerializationHelperCommons.StoreString(axis, "Name", axisName);
    }

    #endregion
}
