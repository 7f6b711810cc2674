/*
 * Decides whether a smart filter criterion can be combined with the other chosen criteria for a
 * device. Only the one MLFB compared in AreSatisfied has cross-dependency rules, and every other
 * MLFB passes.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public static class SmartFilterCrossDependencyValidator
{
    public static bool AreSatisfied(
        ISmartFilterCriterion fc,
        string mlfb,
        IEnumerable<ISmartFilterCriterion> otherCriteria
    )
    {

        return mlfb != "6BK1942-2DA00-0AA0" || AreHcs4200CrossDependenciesSatisfied(fc, otherCriteria);
    }

    private static bool AreHcs4200CrossDependenciesSatisfied(
        ISmartFilterCriterion fc,
        IEnumerable<ISmartFilterCriterion> otherCriteria
    )
    {
        if (!IsConnectionTypeVoltageCrossDependencySatisfied(fc, otherCriteria))
        {
            return false;
        }

        return true;
    }

    private static bool IsConnectionTypeVoltageCrossDependencySatisfied(
        ISmartFilterCriterion fc,
        IEnumerable<ISmartFilterCriterion> otherCriteria
    )
    {
        // The two-phase star connection with neutral conductor is allowed only with voltage
        // criteria (names containing AusgangsspannungHeizleistung) valued 400 V or 480 V. The rule
        // is checked from either side. A 230 V voltage criterion fails when that connection
        // criterion is among the others. The connection criterion passes when no voltage criterion
        // is present.
        var voltage400 = ValueWithUnit.Create(400, Unit.Volt);
        var voltage480 = ValueWithUnit.Create(480, Unit.Volt);
        if (fc.Name == "SmartFilter.FilterDescription.StarConnectionWithNeutralConductor.2phase")
        {
            return otherCriteria.Where(c => c.Name.Contains("AusgangsspannungHeizleistung")).All(c => c.Value == voltage400 || c.Value == voltage480);
        }
        if (fc.Name.Contains("AusgangsspannungHeizleistung") && fc.Value != voltage400 && fc.Value != voltage480)
        {
            var connectionType = otherCriteria.FirstOrDefault(
                c => c.Name == "SmartFilter.FilterDescription.StarConnectionWithNeutralConductor.2phase"
            );
            return connectionType == null;
        }

        return true;
    }
}
