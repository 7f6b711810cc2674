/*
 * Fires once every device in the first MigrationSourceFact has a DeviceMigratedFact whose Object
 * equals it (compared with ==). It then inserts an AllDevicesMigratedFact, which later rules such
 * as CpuWithoutProfibusRule wait for before they run.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules
{
    public class AllDevicesMigratedRule : BaseMigrationRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            IEnumerable<DeviceMigratedFact> migratedFacts = FactLocator.Resolve<DeviceMigratedFact>(this);
            return migratedFacts != null && AllSourceDevicesMigrated(migratedFacts);
        }

        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new AllDevicesMigratedFact(), this);
        }

        private bool AllSourceDevicesMigrated(IEnumerable<DeviceMigratedFact> migratedFacts)
        {
            MigrationSourceFact sourceFact = FactLocator.Resolve<MigrationSourceFact>(this).First();
            // All returns true for an empty device list, so a source with no devices passes at
            // once. First above throws if no MigrationSourceFact is present.
            return sourceFact.Devices.All(device => migratedFacts.Any(fact => fact.Object == device));
        }
    }
}
