/*
 * For every axis group in the project graph, stores CoolantTemperatureSelection.CatalogValue under
 * the key "MotCoolantTempSelection", and the finalize step does nothing.
 */
using System.Linq;

using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;

using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2021_06_ToVersion2021_07 : IMigrationStep
    {
        #region Public Methods

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            // ToList takes a fixed copy of the axis groups, so the loop works over a stable list
            // while each group is written to.
            foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
            {
                UpdatePortfolioSelection(axis);
            }
        }

        public void DoFinalizeMigration(IGraph graph)
        {
        }

        public void UpdatePortfolioSelection(IExtensibleGroup axis)
        {
            // The value is written for every axis, with no check of what was stored before.
            SerializationHelperCommons.StoreEnum(axis, "MotCoolantTempSelection", CoolantTemperatureSelection.CatalogValue);
        }
        #endregion
    }
}
