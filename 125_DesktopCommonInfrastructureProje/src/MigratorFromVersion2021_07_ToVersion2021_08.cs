/*
 * Splits the legacy article list of rotary motor devices into a "Motor" and an "AdapterGearbox"
 * container, and sets the device's "IsDriveTrain" flag to false. This happens only on axis groups
 * whose gearbox settings make a GearboxPortfolio report an adapter gearbox motor. The stored
 * gearbox values are read from the axis, packed into that portfolio object, and its
 * MotorTypeIsAdapterGearBoxMotor decides whether the axis is touched at all.
 */
using System.Collections.Generic;
using System.Linq;

using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_07VersionObjects;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2021_07_ToVersion2021_08 : IMigrationStep
    {
        #region Public Methods

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
            {
                // A missing stored value falls back to false for the flag, to the enum default for
                // the coupling and to Komplett for the category.
                var gearboxRequired = SerializationHelperCommons.RestoreBool(axis, "GearboxRequired") ?? default;
                var gearboxCoupling = SerializationHelperCommons.RestoreEnum<GearboxCoupling>(axis, "GearboxCoupling") ?? default;
                var gearboxCategory = SerializationHelperCommons.RestoreEnum<GearboxCategory>(axis, "GearboxCategory") ?? GearboxCategory.Komplett;

                var gearbox = new GearboxPortfolio
                {
                    IsEnabled = gearboxRequired,
                    Coupling = gearboxCoupling,
                    GearboxCategory = gearboxCategory,
                };
                // Axes that are not classed as adapter gearbox motors keep their devices
                // unchanged. The rule itself lives in GearboxPortfolio.
                if (!gearbox.MotorTypeIsAdapterGearBoxMotor)
                {
                    continue;
                }

                foreach (var device in axis.GetDevices())
                {
                    // Only rotary motor devices are rebuilt; other devices on the same axis are
                    // skipped.
                    if (!device.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()))
                    {
                        continue;
                    }
                    
                    UpdateArticleContainers4AdapterGearedMotors(device);
                    SerializationHelperCommons.StoreBool(device, "IsDriveTrain", false);
                }
            }
        }

        /// <summary>
        /// The whole old list is read before it is deleted. Articles typed AdapterGearBox are
        /// recreated as PrimaryProduct with the same order number, quantity and manufacturer, and
        /// all other articles keep their original objects.
        /// </summary>
        private void UpdateArticleContainers4AdapterGearedMotors(IDevice motor)
        {
            Precondition.IsNotNull(motor, nameof(motor));

            var articlesOld = ArticleSerializationHelperLegacy.RestoreArticles(motor);

            var articlesMotor = new List<ArticleWithQuantityLegacy>();
            var articlesAdapterGearbox = new List<ArticleWithQuantityLegacy>();

            foreach (var article in articlesOld)
            {
                if (article.Type == ArticleTypeLegacy.AdapterGearBox)
                {
                    articlesAdapterGearbox.Add(new ArticleWithQuantityLegacy(article.OrderNumber, ArticleTypeLegacy.PrimaryProduct, article.Quantity, article.ManufacturerName));
                }
                else
                {
                    articlesMotor.Add(article);
                }
            }

            // The old storage is cleared first so the articles do not remain there next to the new
            // containers. Only "AdapterGearbox" is created here, while "Motor" is written without
            // being created.
            ArticleSerializationHelperLegacy.DeleteArticles(motor);

            motor.CreateContainer("AdapterGearbox");
            ArticleSerializationHelperLegacy.StoreArticlesInArticleContainer(motor, "Motor", articlesMotor);
            ArticleSerializationHelperLegacy.StoreArticlesInArticleContainer(motor, "AdapterGearbox", articlesAdapterGearbox);
        }

        public void DoFinalizeMigration(IGraph graph)
        {
        }

        #endregion
    }
}
