/*
 * Applies and removes the gantry-specific naming and leading-axis flag on the two axes of a gantry
 * load distribution group. It plugs into LoadDistributionStructureManipulator through
 * ConstellationGroupType and the SetProperties/RemoveProperties overrides. SetProperties derives a
 * group number from the gantry group's name. It then renames the primary (leading) and secondary
 * (following) axes to the primary's name plus a bracketed tag and stores IsLeadingAxis on each.
 * RemoveProperties deletes the flag and strips the bracketed tag from the name again.
 */
using System.Text.RegularExpressions;
using Desktop.Axis.PlugIn.Types.LoadDistribution.Common;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Globalization;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;

/// <summary>
///     Default non UI logic of the gantry axes structure.
/// </summary>
public class GantryStructureManipulator : LoadDistributionStructureManipulator
{
    #region Instance fields

    private readonly ISizerGlobalization _sizerGlobalization;

    #endregion

    #region Class properties

    #region LoadDistributionStructureManipulator

    /// <inheritdoc />
    protected override Type ConstellationGroupType => typeof(GantryGroupType);

    #endregion

    #endregion

    #region Constructors

    /// <param name="graphChangeDispatcher">Reference to the nested granular service.</param>
    /// <param name="sizerGlobalization">Reference to the interface that is used to query globalized texts.</param>
    public GantryStructureManipulator(IGraphChangeDispatcher graphChangeDispatcher,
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
        // If the group or either axis is missing, the call does nothing, so neither axis gets a
        // new name or flag.
        if (loadDistributionGroup == null || primaryAxis == null || secondaryAxis == null)
        {
            return;
        }

        int? constellationGroupNumber;

        // Group number from the name: "Gantry_3" gives 3 and "Gantry" gives 1. "Gantry_" matches
        // this pattern but has no trailing digits, so TryParse fails and the number is null, as it
        // is for any other name.
        if (Regex.IsMatch(loadDistributionGroup.GetName(), "^Gantry_[0-9]*$"))
        {
            constellationGroupNumber =
                int.TryParse(Regex.Match(loadDistributionGroup.GetName(), @"\d+$").Value, out int parsedNumber) ? parsedNumber : null;
        }
        else if (Regex.IsMatch(loadDistributionGroup.GetName(), "^Gantry$"))
        {
            constellationGroupNumber = 1;
        }
        else
        {
            constellationGroupNumber = null;
        }

        // The name is read once, before any renaming, so both axes build on the primary's name as
        // it was on entry. For example, "X" becomes "X [G2_…]" for both the leading and the
        // following axis.
        string axesBaseName = primaryAxis.GetName();

        SetAxisName(primaryAxis, axesBaseName, "Sizer_ID_Gantry_Leading_Axis", constellationGroupNumber);
        SetAxisName(secondaryAxis, axesBaseName, "Sizer_ID_Gantry_Following_Axis", constellationGroupNumber);

        SerializationHelperCommons.StoreBool(primaryAxis, "IsLeadingAxis", true);
        SerializationHelperCommons.StoreBool(secondaryAxis, "IsLeadingAxis", false);
    }

    /// <inheritdoc />
    protected override void RemoveProperties(IExtensibleGroup axis)
    {
        SerializationHelperCommons.DeleteBool(axis, "IsLeadingAxis");
        RestoreAxisName(axis);
    }

    #endregion

    #region Instance methods

    private void SetAxisName(IExtensibleGroup axis,
                             string           baseName,
                             string           axisTypeTextId,
                             int?             gantryGroupNumber)
    {
        // With the lifted comparison, both null and 1 give no digits. So group 1 is tagged "G_",
        // group 2 "G2_", and a null number drops the tag, leaving only the translated axis type
        // inside the brackets.
        string numberOfGantryGroup = gantryGroupNumber > 1 ? gantryGroupNumber.ToString() : string.Empty;

        string gantryModificator = gantryGroupNumber == null ? string.Empty : "G" + numberOfGantryGroup + "_";

        string axisTypeName = _sizerGlobalization.GetTranslatedText(axisTypeTextId, true);

        string axisName = $"{baseName} [{gantryModificator}{axisTypeName}]";

        SerializationHelperCommons.StoreString(axis, "Name", axisName);
    }

    private void RestoreAxisName(IExtensibleGroup axis)
    {
        // Keeps the text before the bracketed suffix, so "Axis1 [G2_T]" becomes "Axis1". This
        // undoes the format built in SetAxisName.
        var axisName = Regex.Replace(axis.GetName(), "([^\\[ ]*)( *\\[.*\\])*", "$1");

        SerializationHelperCommons.StoreString(axis, "Name", axisName);
    }

    #endregion
}
