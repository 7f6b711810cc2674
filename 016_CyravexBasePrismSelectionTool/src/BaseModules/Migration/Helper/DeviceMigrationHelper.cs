/*
 * Static helpers that move a source device's contents into a migrated solution graph.
 * GetMigratableDevices keeps only devices whose type id appears in PossibleSourceDeviceTypes.
 * GetDefaultMigratedDeviceName builds the new device's name, and CopyFailsafePropertyToTarget and
 * SetMinMaxTemperature copy properties or option values onto a device. AddAccessoriesAndPlugModule
 * plugs each new article through S71500MigrationHelper or Et200MigrationHelper, depending on the
 * target device type, and then configures the source module's accessories on it. Warnings and
 * source-to-target logging are collected in the shared InfoManager.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

/// <summary>
/// Holds only static members; abstract with a protected constructor so it is not instantiated
/// directly.
/// </summary>
public abstract class DeviceMigrationHelper
    {
        /// <summary>
        /// Source type ids accepted for migration; as an iterator it yields these four values
        /// afresh on every read.
        /// </summary>
        public static IEnumerable<string> PossibleSourceDeviceTypes
        {
            get
            {
                yield return "S7_300";
                yield return "S7_400";
                yield return "ET200_S";
                yield return "ET200_M";
            }
        }

        /// <summary>
        /// For each new article: plug it, configure accessories when a slot was found, otherwise
        /// warn. Every article is then logged against sourceModule.
        /// </summary>
        public static void AddAccessoriesAndPlugModule(IProductService productService, InfoManager infoManager,
            ISolutionGraph sourceSolutionGraph, ISolutionGraph migratedSolutionGraph,
            Article sourceModule, IEnumerable<Article> newArticles, Rack newRack, Device newDevice,
            System.Globalization.CultureInfo cultureInfo,
            Dictionary<string, MigrationTargetInfo> migrationMappings)
        {
            // Materialised once before the loop, so the same accessory list is reused for every
            // new article.
            var accessories =
                sourceModule.GetAccessories(sourceSolutionGraph).ToList();

            foreach (var newArticle in newArticles)
            {
                Slot slot;

                // Any other device type, including "ET200_MP" and "ET200_SP", is plugged through
                // the ET200 path.
                if (newDevice.DeviceTypeId == "S7_1500")
                {
                    slot = S71500MigrationHelper.PlugArticle(productService, migratedSolutionGraph, newRack, newArticle,
                        newDevice, infoManager);
                }
                else
                {
                    slot = Et200MigrationHelper.PlugArticleEt200(productService, migratedSolutionGraph, newRack,
                        newArticle, newDevice, infoManager);
                }

                // A null slot means no usable slot was found, so accessories are skipped for that
                // article.
                if (null != slot)
                {
                    ArticleMigrationHelper.ConfigureAccessories(productService,
                        migratedSolutionGraph,
                        newArticle, newDevice, slot,
                        accessories,
                        infoManager, cultureInfo, migrationMappings);
                }
                else
                {
                    infoManager.AddWarning(newDevice, "Migration.NotPluggedDuringMigration", newArticle);

                    GLog.Info(new object(), $"  --> could not plug {newArticle.Name} ({newArticle.Mlfb})");
                }

                // Runs for plugged and unplugged articles alike, so the mapping from source module
                // is always recorded.
                infoManager.AddLogging(newArticle, sourceModule);
            }
        }

        public static void CopyFailsafePropertyToTarget(Device sourceDevice, Device targetDevice)
        {
            var source = sourceDevice.GetProperty("Failsafe");
            targetDevice.SetProperty("Failsafe", source);
        }

        public static string GetDefaultMigratedDeviceName(Device sourceDevice,
            System.Globalization.CultureInfo currentCulture, IProductService productService)
        {
            // get localized suffix
            var suffix = productService.GetIdText("MigratedDeviceSuffix", currentCulture);

            // No separator is inserted, so any spacing must be part of the localized suffix text.
            return sourceDevice.Name + suffix;
        }

        public static IEnumerable<Device> GetMigratableDevices(IEnumerable<Device> devices)
        {
            // Exact, case-sensitive match: for example "S7_300" is kept and "S7_1500" is dropped.
            return devices.Where(d => PossibleSourceDeviceTypes.Contains(d.DeviceTypeId));
        }

        /// <summary>
        /// Writes option values onto the device passed in; an absent option or an unset value
        /// leaves the matching property unchanged.
        /// </summary>
        public static void SetMinMaxTemperature(Device sourceDevice, IEnumerable<OptionGroup> optionGroups)
        {
            var optionGroupsList = optionGroups.ToList();

            var temperatureMin =
                optionGroupsList.GetIdentifiable(Ids.MigrationOption_TemperatureMin) as IntegerOption;

            var temperatureMax =
                optionGroupsList.GetIdentifiable(Ids.MigrationOption_TemperatureMax) as IntegerOption;

            if (temperatureMax != null)
            {
                if (temperatureMax.Value.HasValue)
                {
                    sourceDevice.SetProperty("TemperatureMax", temperatureMax.Value.ToString());
                }
            }

            if (temperatureMin != null)
            {
                if (temperatureMin.Value.HasValue)
                {
                    sourceDevice.SetProperty("TemperatureMin", temperatureMin.Value.ToString());
                }
            }

            var orientationChoice =
                optionGroupsList.GetIdentifiable(Ids.MigrationOption_OrientationChoice) as
                    SingleSelectionListOption;

            if (orientationChoice != null)
            {
                // Any selected option other than the horizontal id results in "vertical".
                if (orientationChoice.SelectedOption.Id == Ids.MigrationOption_Orientation_Horizontal)
                {
                    sourceDevice.SetProperty("InstallationPosition", "horizontal");
                }
                else
                {
                    sourceDevice.SetProperty("InstallationPosition", "vertical");
                }
            }
        }

        #region Constructors

        protected DeviceMigrationHelper()
        {
        }

        #endregion
    }
