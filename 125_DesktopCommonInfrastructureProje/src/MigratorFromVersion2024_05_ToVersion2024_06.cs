using System.Linq;
using Cyravex.Plugin;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Migration step from 2024.05 to 2024.06 data; each sub-step below touches a different part of
    /// the graph, so their order does not matter.
    /// </summary>
    public sealed class MigratorFromVersion2024_05_ToVersion2024_06 : IMigrationStep
    {
        private const string DCLinkBrakingResistorUnits = "DCLinkBrakingResistorUnits";
        private const string BrakingModuleContainerType = "BrakingModule";
        private const string ExplosionProtectionGasProperty = "ExplosionProtectionGas";
        private const string ExplosionProtectionDustProperty = "ExplosionProtectionDust";
        private const string MeanBrakingPowerEnabled = "MeanBrakingPowerEnabled";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            
            MigrateBrakingResistorsTableUnits(graph);
            MigrateExplosionDustAndGasPortfolioSettings(graph);
            MigrateMeanBrakingPowerEnabled(graph);
        }
        
        public void DoFinalizeMigration(IGraph graph)
        {
            // Intentionally left empty
        }

        private static void MigrateBrakingResistorsTableUnits(IGraph graph)
        {
            // Migrate existing braking resistors in the dc-link with native document of ConfiguringEngine (<2024.06.3) to
            // the new table to avoid download errors
            foreach (var brakingModule in graph.GetArticleContainers().Where(x => x.ContainerType == BrakingModuleContainerType).ToList())
            {
                // Removing the old units string from every braking module container lets the
                // braking resistors be read from the newer table instead.
                brakingModule.DeleteString(DCLinkBrakingResistorUnits);
            }
        }
        
        private void MigrateMeanBrakingPowerEnabled(IGraph graph)
        {
            // Older projects do not have a strict limit for the mean braking power
            foreach (var dcLinkGroup in graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()))
            {
                // Every DC-link group gets the flag set to false, whatever it held before, so
                // migrated projects come out with the mean braking power limit switched off.
                dcLinkGroup.StoreBool(MeanBrakingPowerEnabled, false);
            }
        }
        
        private static void MigrateExplosionDustAndGasPortfolioSettings(IGraph graph)
        {
            foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                // The stored value is a plain integer string; int.Parse throws if the property is
                // missing or not numeric, which aborts the whole migration step.
                var gasPortfolioOld = (ExplosionProtectionGasPortfolio)int.Parse(axisGroup.GetProperty(ExplosionProtectionGasProperty));
                // Writing the same value back through StoreEnum rewrites it in the enum format
                // expected by newer versions.
                axisGroup.StoreEnum(ExplosionProtectionGasProperty, gasPortfolioOld);
                
                var  dustPortfolioOld = (ExplosionProtectionDustPortfolio) int.Parse(axisGroup.GetProperty(ExplosionProtectionDustProperty));
                axisGroup.StoreEnum(ExplosionProtectionDustProperty, dustPortfolioOld);
            }
        }
    }
}
