/*
 * Turns collected migration messages into rule constraint violations once MigrationCompletedFact
 * exists. Subclasses pick one MigrationInformationType level and call
 * HandleMigrationStatusInfosForLevel from their Then. The helper walks every device info entry in
 * MigrationInfoManager, and within it every identifiable's list of info entries. Each entry of the
 * chosen level becomes a violation on that identifiable, which is appended to
 * ConstraintViolations.
 */
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

/// <summary>
///     Rule that transforms MigrationInfos to ConstraintViolations
/// </summary>
[DebuggerDisplay("Migration messages to RuleConstraintViolation")]
public abstract class MigrationStatusToConstraintViolationsRule : BaseMigrationRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return FactLocator.Exists<MigrationCompletedFact>(this);
    }

    protected void HandleMigrationStatusInfosForLevel(MigrationInformationType level)
    {
        // Snapshot of the count, so the log reports only violations added by this call; for
        // example, 3 before and 5 after logs "2".
        int numConvertedConstraintViolations = ConstraintViolations.Count;
        foreach (DeviceInfoEntry? deviceInfoEntry in MigrationInfoManager.DeviceInfos.Values)
        {
            foreach ((Identifiable identifiable, List<InfoEntry>? infoEntries) in deviceInfoEntry.Infos)
            {
                // The level filter is lazy and is evaluated while the helper enumerates the
                // entries.
                MigrationInfoEntriesToConstrainsViolations(identifiable, infoEntries.Where(info => info.Level == level));
            }
        }

        GLog.Info(this, $"Migration messages converted - {ConstraintViolations.Count - numConvertedConstraintViolations} {level}(s) converted to RuleConstraintViolations");
    }

    private void MigrationInfoEntriesToConstrainsViolations(Identifiable identifiable, IEnumerable<InfoEntry> infoEntries)
    {
        foreach (InfoEntry info in infoEntries)
        {
            // InvolvedObjects holds the entry's text id wrapped in a TextId first and its source
            // identifiable second.
            var constraintViolation = new RuleConstraintViolation
            {
                Object = identifiable,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    new Business.ValueObjects.TextId(info.TextId), info.SourceIdentifiable
                }
            };
            ConstraintViolations.Add(constraintViolation);
        }
    }
}
