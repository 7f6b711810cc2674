/*
 * Rewrites the dimensioning specification of every frequency converter and motor module device in
 * the graph. For each of these devices, it looks for a load container among the groups under the
 * device's own group and decides from it whether only continuous operation applies. It then builds
 * a ConverterDimSpecs with IGBT service life switched off, serializes it, and stores it as the
 * DimensioningSpecifications property. All work happens in DoMigration, and finalization does
 * nothing.
 */
using System.Linq;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Converter.DomainModel.Common;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2024_09_ToVersion2024_10 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            
            MigrateConverterDimensioningSpecification(graph);
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            // Intentionally left empty
        }

        private static void MigrateConverterDimensioningSpecification(IGraph graph)
        {
            foreach (var converter in graph.GetDevices().Where(x =>
                         x.DeviceType.DeviceTypeId == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString() ||
                         x.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString()))
            {
                var onlyContinuousOperation = false;
                var loadContainer = converter.GetGroup().GetGroups()
                    .FirstOrDefault(g => g.GetProperty("GroupTypeId") ==
                                         Guids4Plugin.LoadContainerGroupTypeId.ToString());
                // The flag becomes true when no load container is found next to the converter, or
                // when that container holds a load characteristic device. Only a load container
                // without a load characteristic leaves it false.
                if (loadContainer is null || loadContainer.GetDevices().Any(x =>
                        x.DeviceType.DeviceTypeId == Guids4Plugin.LoadCharacteristicDeviceTypeId.ToString()))
                {
                    // Checks for the requirements to update converters to "only continous operation".
                    // If a converter is part of a load container which has a load characteristic, the converter
                    // has not been dimensioned with its "only continous operation"-setting.
                    onlyContinuousOperation = true;
                }
                var dimensioningSpecification =
                    new ConverterDimSpecs(considerIgbtLowOutputFrequency: onlyContinuousOperation, considerIgbtServiceLife: false);
                var dimensioningSpecificationString =
                    SerializationHelperCommons.SerializeData(dimensioningSpecification);

                // A null or empty serialization result leaves any existing
                // DimensioningSpecifications property as it was instead of overwriting it.
                if (!string.IsNullOrEmpty(dimensioningSpecificationString))
                {
                    converter.SetProperty("DimensioningSpecifications",
                        dimensioningSpecificationString);
                }
            }
        }
    }
}
