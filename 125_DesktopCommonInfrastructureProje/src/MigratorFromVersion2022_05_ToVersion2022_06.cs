/*
 * Migrates project data from 2022_05 to 2022_06 through a sequence of graph-wide passes that edit
 * device, container and article properties in place. Cooling data on motors moves from a single
 * RequiredCoolingMethod enum to a CoolingMethods list. Spindle and torque motors receive fixed
 * brake, inertia and rated speed entries. Cable articles in axis connection containers get an
 * IsCableDrum flag derived from their order number, and power connection extension settings are
 * reset. Upgrade kits starting with 2KJ on motors and drive systems have their Y00 extension text
 * rewritten. DriveCliq containers and articles of control units receive a creation time stamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2022_05_ToVersion2022_06 : IMigrationStep
    {
        private const string RequiredCoolingMethod = "RequiredCoolingMethod";
        private const string PropNameMotorBrakeRequired = "BrakeRequired";
        private const string PropNameMotorInertiaClasses = "InertiaClasses";
        private const string PropNameMotorRatedSpeeds = "RatedSpeeds";
        private const string PropNameMotorCoolingMethods = "CoolingMethods";
        private const string PropNameExtensionCablesCount = "ExtensionCablesCount";
        private const string PropNameAddExtensionCables = "AddExtensionCables";
        private const string PropNameAddMountingComponents = "AddMountingComponents";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            MigrateCoolingMethodInMotors(graph);
            UpdateMotorDimSpecs(graph);

            // about cable drum updaters
            UpdateCableDrumInCableArticles(graph);
            UpdateExtensionAttributesInPowerConnections(graph);
            // about cable drum updaters

            UpdateMotorOptionText(graph);

            // about transparency updaters
            UpdateCreationTimeInDriveCliqItems(graph);
            // about transparency updaters
        }

        /// <summary>
        /// Only the first container of type PowerConnection on each axis is reset, and axes without
        /// one are skipped. The three values overwrite whatever the project stored before.
        /// </summary>
        private static void UpdateExtensionAttributesInPowerConnections(IGraph graph)
        {
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                IArticleContainer? powerConnectionContainer = axis.GetContainers()
                    .FirstOrDefault(x => x.ContainerType == "PowerConnection");
                if(powerConnectionContainer == null)
                {
                    continue;
                }

                powerConnectionContainer.StoreBool(PropNameAddExtensionCables, false);
                powerConnectionContainer.StoreBool(PropNameAddMountingComponents, false);
                powerConnectionContainer.StoreInt(PropNameExtensionCablesCount, 0);
            }
        }

        private static void UpdateCableDrumInCableArticles(IGraph graph)
        {
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                foreach (IArticleContainer container in axis.GetContainers())
                {
                    // PowerConnection articles are tested against the power-cable pattern, and
                    // signal and brake articles against the other pattern. Containers of any other
                    // type are left alone.
                    bool? isPowerCableArticle = container.ContainerType switch
                    {
                        "PowerConnection" => true,
                        "SignalConnection" => false,
                        "BrakeConnection" => false,
                        _ => null
                    };

                    if (!isPowerCableArticle.HasValue)
                    {
                        continue;
                    }

                    foreach (IArticle article in container.GetArticles())
                    {
                        if (article == null)
                        {
                            continue;
                        }

                        bool? isCableDrumStored = article.RestoreBool("IsCableDrum");

                        // An article that already has IsCableDrum stored keeps it, whether true or
                        // false, so running this pass twice gives the same result.
                        if(isCableDrumStored != null)
                        {
                            continue;
                        }

                        article.StoreBool("IsCableDrum", IsArticleCableDrum(article.Mlfb, isPowerCableArticle.Value));
                    }
                }
            }
        }

        private static void UpdateCreationTimeInDriveCliqItems(IGraph graph)
        {
            // Collects the containers from control unit devices anywhere in the graph, not per
            // axis, and materialises them before any are written.
            List<IArticleContainer> driveCliqContainers = graph.GetDevices()
                .Where(x => x.DeviceType.Equals(ControlUnitDeviceType.GetInstance()))
                .SelectMany(x => x.GetContainers())
                .ToList();

            foreach (IArticleContainer driveCliqContainer in driveCliqContainers)
            {
                string containerType = driveCliqContainer.ContainerType;
                switch (containerType)
                {
                    case "DriveCliqConnection":
                    case "DriveCliqHub":
                        // DateTime.UtcNow is read for each container and article, so the stamps
                        // are the migration time and can differ slightly between items.
                        driveCliqContainer.StoreDateTime("CreationTime", DateTime.UtcNow);
                        break;
                    case "DriveCliqAdditionalArticles":
                        foreach (IArticle article in driveCliqContainer.GetArticles())
                        {
                            article.StoreDateTime("CreationTime", DateTime.UtcNow);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Hyphens are stripped first. Example: "6FX8008-1BB21-1AA0" becomes "6FX80081BB211AA0",
        /// which the power pattern matches as 6FX, 8, 0081, B, B, 21 plus the trailing "1AA0". A
        /// string that is empty after stripping returns false.
        /// </summary>
        private static bool IsArticleCableDrum(string orderNumber, bool isPowerCableArticle)
        {
            orderNumber = orderNumber.Replace("-","");
            if(string.IsNullOrEmpty(orderNumber))
            {
                return false;
            }

            // The signal and brake pattern requires BD followed by 21 or 41. After the prefix,
            // both patterns accept only word characters, dots and question marks, so a space
            // anywhere makes the match fail.
            Regex regex = isPowerCableArticle
                ? new Regex("^6FX(5|8)0081B(A|B)(11|21)[\\w\\.\\?]*$")
                : new Regex("^6FX(5|8)0081BD(21|41)[\\w\\.\\?]*$");
                
            return regex.IsMatch(orderNumber);
        }

        private static void UpdateMotorDimSpecs(IGraph graph)
        {
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                // We find all the devices which are Motor
                foreach (IDevice motorDevice in axis.GetDevices().Where(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance())))
                {
                    // We go through each of the Motor devices, we now have the device an can work on it.
                    // First we get the MotorSolution
                    MotorSolution? solution = motorDevice.RestoreEnum<MotorSolution>("MotorSolution");
                    // Motors with no stored MotorSolution are skipped and keep their existing
                    // settings.
                    if (!solution.HasValue)
                    {
                        continue;
                    }

                    // Next we check if the MotorSolution is a Spindle or Torque Motor
                    bool isActive = solution.Value.IsSpindleMotor() || solution.Value.IsTorqueMotor();
                    // Motors whose solution is neither spindle nor torque are left unchanged.
                    if (!isActive)
                    {
                        continue;
                    }

                    // Next we store the new values, Here we update this config :
                    // > Brake type (new) - NotUsed
                    // > Mass Monent of Inertia class (new) - Standard
                    // > Rated Speed (new) - 4500 rpm
                    motorDevice.StoreEnum(PropNameMotorBrakeRequired, BrakeRequired.No);
                    // The existing comment names "Standard" and "NotUsed", but the code stores
                    // SIMOTICS_S100 and BrakeRequired.No.
                    motorDevice.StoreList(PropNameMotorInertiaClasses, new List<InertiaClass> {InertiaClass.Any});
                    // These three values are written unconditionally and replace any earlier
                    // brake, inertia class or rated speed entries on the motor.
                    motorDevice.StoreList(PropNameMotorRatedSpeeds, new List<RatedSpeed> {RatedSpeed.Rpm4500});
                }
            }
        }

        /// <summary>
        /// Covers every rotary motor in the graph, not only motors inside axes. Each read-only
        /// device is turned into a writable property container through graph.GetWriter before it is
        /// migrated.
        /// </summary>
        private void MigrateCoolingMethodInMotors(IGraph graph)
        {
            IEnumerable<IReadOnlyDevice> motors = GetMotors(graph);
            foreach (IReadOnlyDevice motor in motors)
            {
                IPropertyContainer motorWriter = graph.GetWriter(motor);
                MigrateCoolingMethod(motorWriter);
            }
        }

        private static void MigrateCoolingMethod(IPropertyContainer container)
        {
            if (container == null)
            {
                return;
            }

            // Example: RequiredCoolingMethod = WaterCooling becomes CoolingMethods [WaterCooling],
            // and the old enum is deleted, so a second run falls through to the default branch.
            CoolingMethod? requiredCoolingMethod = container.RestoreEnum<CoolingMethod>(RequiredCoolingMethod);
            if (requiredCoolingMethod != null)
            {
                List<CoolingMethod> methods = new() { requiredCoolingMethod.Value };
                container.StoreList(PropNameMotorCoolingMethods, methods);
                container.DeleteEnum(RequiredCoolingMethod);
                return;
            }

            // migrate default PossibleCoolingMethods from DeviceOptions
            List<CoolingMethod> defaultMethods = new()
            {
                CoolingMethod.NaturalCooling, CoolingMethod.ForceVentilated,
                CoolingMethod.OpenCircuitVentilation, CoolingMethod.WaterCooling, CoolingMethod.SelfVentilated
            };
            // Without a required method, the five defaults are stored. Any CoolingMethods list
            // already present is overwritten rather than merged.
            container.StoreList(PropNameMotorCoolingMethods, defaultMethods);
        }

        /// <summary>
        /// Visits both rotary motors and drive systems and edits their containers through the graph
        /// writer.
        /// </summary>
        private void UpdateMotorOptionText(IGraph graph)
        {
            IEnumerable<IReadOnlyDevice> motorsAndDriveSystems = GetMotorsAndDriveSystems(graph);
            foreach (IReadOnlyDevice device in motorsAndDriveSystems)
            {
                foreach (IArticleContainer container in graph.GetWriter(device).GetContainers())
                {
                    MigrateOptionExtensionsForContainer(container);
                }
            }
        }

        private static void MigrateOptionExtensionsForContainer(IArticleContainer container)
        {
            // The Where query is lazy, so Any and the loop below each enumerate the container's
            // articles.
            IEnumerable<IArticle> upgradeKits = container.GetArticles().Where(a => a.Mlfb.StartsWith("2KJ"));
            if (!upgradeKits.Any())
            {
                return;
            }

            foreach (IArticle upgradeKit in upgradeKits)
            {
                // Works on a copy of ExtensionTexts, then assigns the whole dictionary back
                // together with the new Mlfb. Kits without a Y00 entry are left untouched.
                Dictionary<string, string> extensionTexts = new(upgradeKit.ExtensionTexts);
                if (!extensionTexts.ContainsKey("Y00"))
                {
                    continue;
                }
                
                // Runs before MigrateAnlAndAndExtensions, which may remove the Y00 entry.
                MigrateLskExtension(extensionTexts);
                string updatedMlfb = MigrateAnlAndAndExtensions(upgradeKit.Mlfb, extensionTexts);
                upgradeKit.Mlfb = updatedMlfb;
                upgradeKit.ExtensionTexts = extensionTexts;
            }
        }

        private static void MigrateLskExtension(Dictionary<string, string> extensionTexts)
        {
            if (!extensionTexts["Y00"].Contains("*LSK@"))
            {
                return;
            }
            
            // Every occurrence is replaced. Example: "a*LSK@1|b*LSK@2" becomes "a*LSF@1|b*LSF@2".
            string newExtension = extensionTexts["Y00"].Replace("*LSK@", "*LSF@");
            extensionTexts["Y00"] = newExtension;
        }
        
        /// <summary>
        /// Applies only to Mlfbs starting with 2KJ3 that carry none of +K71 to +K74. The caller
        /// must ensure a Y00 key exists, because the indexer below throws otherwise. The Mlfb is
        /// changed only when Y00 is dropped.
        /// </summary>
        public static string MigrateAnlAndAndExtensions(string articleMlfb, Dictionary<string, string> extensionTexts)
        {
            if (!articleMlfb.StartsWith("2KJ3"))
            {
                return articleMlfb;
            }

            if (articleMlfb.Contains("+K71") || articleMlfb.Contains("+K72") || articleMlfb.Contains("+K73") ||
                articleMlfb.Contains("+K74"))
            {
                return articleMlfb;
            }

            // Y00 is split on '|', and parts mentioning *AND@ or *ANL@ are dropped. Example:
            // "x*AND@1|y*LSF@2" leaves only "y*LSF@2".
            List<string> matchingPartTexts = extensionTexts["Y00"].Split('|')
                .Where(x => !x.Contains("*AND@") && !x.Contains("*ANL@")).ToList();

            if (!matchingPartTexts.Any())
            {
                extensionTexts.Remove("Y00");
                // When every part was dropped, the key and each "+Y00" occurrence in the order
                // number are removed together.
                articleMlfb = articleMlfb.Replace("+Y00", "");
            }
            else
            {
                // Rejoins the remaining parts with '|' in their original order, with no leading or
                // trailing separator.
                StringBuilder choosenPartText = new();

                foreach (string possiblePartText in matchingPartTexts)
                {
                    if (choosenPartText.Length > 0)
                    {
                        choosenPartText.Append('|');
                    }

                    choosenPartText.Append(possiblePartText);
                }

                extensionTexts["Y00"] = choosenPartText.ToString();
            }

            return articleMlfb;
        }

        private IEnumerable<IReadOnlyDevice> GetMotors(IReadOnlyGraph graph)
        {
            // Matches devices by equality with the rotary motor device type instance.
            return graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
        }

        private IEnumerable<IReadOnlyDevice> GetMotorsAndDriveSystems(IReadOnlyGraph graph)
        {
            return graph.GetDevices().Where(d =>
                d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) ||
                d.DeviceType.Equals(DriveSystemDeviceType.GetInstance()));
        }

        /// <summary>
        /// Leaves the graph unchanged; all changes of this step are made in DoMigration.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {

        }
    }
}
