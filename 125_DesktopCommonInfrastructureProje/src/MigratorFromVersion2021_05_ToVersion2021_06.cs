/*
 * For every axis group in the project graph, stores AlmRegulationMode.Active under the key
 * "AlmRegulationMode", and the finalize step does nothing.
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
    public class MigratorFromVersion2021_05_ToVersion2021_06 : IMigrationStep
    {
        #region Public Methods

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            // ToList takes a fixed copy of the axis groups before the loop, so the loop does not
            // enumerate the graph's live query while the groups are written to.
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
            // Every axis gets this same fixed value, whatever it held before, so running the step
            // twice gives the same result.
            SerializationHelperCommons.StoreEnum(axis, "AlmRegulationMode", AlmRegulationMode.Active);
        }
        #endregion
    }
}
