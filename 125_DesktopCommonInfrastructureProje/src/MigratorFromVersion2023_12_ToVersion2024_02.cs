using System.Collections.Generic;
using System.Linq;

using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Motor.PlugIn.Types;

using SharedCommons = Shared.Common.DomainModel.Commons;
using SharedBase = Shared.Base.GuidPool;
using PluginInterface = Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    using Shared.Common.DomainModel.Commons.GuardClauses;

    /// <summary>
    /// Upgrade step from 2023_12 to 2024_02. DoMigration runs the CUA adapter flagging first, then
    /// the gearbox order number cleanup, then the secondary motor article removal.
    /// </summary>
    public sealed class MigratorFromVersion2023_12_ToVersion2024_02 : IMigrationStep
    {
        private const string PropertyName_IsPrimaryArticle = "isPrimaryArticle";
        private const string PropertyName_IsPrimaryArticleTrue = "1";
        private const string Legacy_OrderNumberGearbox = "OrdNmb_Gearbox";

        public void DoMigration(PluginInterface.IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            MigrateCuaAdapterProperty(graph);
            MigrateGearboxOrderNumbers(graph);
            RemoveDriveSystemSecondaryArticlesFromMotor(graph);
        }

        /// <summary>
        /// Migrates the gearbox order numbers, if any for the group
        /// </summary>
        /// <remarks>
        /// This might have an information loss, but should have been properly calculated up to 2023_12
        /// </remarks>
        private void MigrateGearboxOrderNumbers(PluginInterface.IGraph graph)
        {
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());
            foreach (var axis in axisGroups)
            {
                var devices = axis.GetDevices();
                foreach (var device in devices)
                {
                    if (device.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()))
                    {
                        var orderNumberLegacy = SerializationHelperCommons.RestoreString(device, Legacy_OrderNumberGearbox);

                        if (string.IsNullOrEmpty(orderNumberLegacy))
                        {
                            // This exits the whole method, not just the loop, so the first rotary
                            // motor without a legacy gearbox order number stops deletion for all
                            // later motors and axis groups.
                            return;
                        }
                        SerializationHelperCommons.DeleteString(device, Legacy_OrderNumberGearbox);
                    }
                }
            }
        }

        /// <summary>
        /// Remove the choked drive system secondary articles from the motor article container
        /// </summary>
        /// <remarks>
        /// The migration of <see cref="Siemens.Sizer.Plugin.Axis.Calculator.AxisToMotorArticleApplier.ApplyArticle"/> above 2023_12 SP3 is calculated correctly since it is ensured, that only the primary article is set.
        /// </remarks>
        private void RemoveDriveSystemSecondaryArticlesFromMotor(PluginInterface.IGraph graph)
        {
            // The device list is materialised before any container is changed.
            var driveDevices = graph.GetDevices().Where(d => d.DeviceType.Equals(DriveSystemDeviceType.GetInstance())).ToList();

            foreach (var driveDevice in driveDevices)
            {
                var motorArticleContainer = driveDevice.GetContainers()
                                .FirstOrDefault(x => x.ContainerType == ArticleContainerTypeExtensions.ContainerName(SharedCommons.Enums.ArticleContainerType.Motor));
                if (motorArticleContainer is null)
                {
                    continue;
                }

                // The articles are copied into an array first so that removing entries from the
                // container below does not alter the sequence being iterated.
                var motorArticles = motorArticleContainer.GetArticles().ToArray();
                if (!motorArticles.Any())
                {
                    continue;
                }

                foreach (var motorArticle in motorArticles)
                {
                    // Only an exact string match with "1" counts as primary; a missing property or
                    // any other value is treated as secondary and removed.
                    if (motorArticle.GetProperty(PropertyName_IsPrimaryArticle) == PropertyName_IsPrimaryArticleTrue)
                    {
                        // it is the primary article with the parameters delete all the drive system secondary articles
                        continue;
                    }
                    motorArticleContainer.Remove(motorArticle);   // is a secondary article -> delete it
                }
            }
        }

        /// <summary>
        /// Migrate the used Cua Adapter with a <see cref="Siemens.Sizer.Shared.Converter.DomainModel.FrequencyConverter"/> article container to a property on the <see cref="Siemens.Sizer.Shared.Converter.DomainModel.FrequencyConverter"/>.
        /// <remarks>
        /// In a later migration physical connections between the container article and the <see cref="Siemens.Sizer.Shared.Converter.DomainModel.FrequencyConverter"/> need to be established to enable better identification of the components.
        /// </remarks>
        /// </summary>
        private void MigrateCuaAdapterProperty(PluginInterface.IGraph graph)
        {
            // Converters are matched by comparing the device type id string with the GUID's string
            // form, so both must use the same GUID format.
            var frequencyConvertersDevices = graph.GetDevices().Where(x => x.DeviceType.DeviceTypeId == SharedBase.Guids4Plugin.FrequencyConverterDeviceTypeId.ToString()).ToArray();

            foreach (var frequencyConvertersDevice in frequencyConvertersDevices)
            {
                var converterAdapterContainers = frequencyConvertersDevice.GetContainers();

                // Every container of the converter is checked, not only a dedicated adapter
                // container, and the flag is stored on each container that holds one of the listed
                // articles.
                foreach (var converterAdapterContainer in converterAdapterContainers)
                {
                    var hasConfiguredCuaAdapter = converterAdapterContainer.GetArticles().Any(article => article.Mlfb == "6SL3040-0PA00-0AA1" || article.Mlfb == "6SL3040-0PA01-0AA0");
                    
                    if (hasConfiguredCuaAdapter)
                    {
                        // In 2024_02 we will only allow 1 CUA adapter overall, but to be prepared for the future, a IList<bool> might be the correct solution
                        converterAdapterContainer.SetProperty("HasConfiguredCuaAdapter", true.ToString());
                    }
                }
            }
        }

        public void DoFinalizeMigration(PluginInterface.IGraph graph)
        {
            // Intentionally left empty
        }
    }
}
