/*
 * Upgrades a stored project graph by rewriting serialized properties in place. DoMigration visits
 * each axis group and runs three per-axis steps on it. The first removes surplus cable extension
 * articles from connection containers and narrows their segmentation. The second sets a fixed air
 * gap on linear-motor axes. The third assigns a gear lubricant to planetary geared motors. A
 * graph-wide pass then reformats the base-type order numbers of motors with a specific prefix. All
 * reads and writes go through SerializationHelperCommons, so a property that cannot be restored
 * makes the matching step skip that item rather than fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration;
using Desktop.Motor.PlugIn.Types;
using Desktop.Axis.PlugIn.Types;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Migration step run by the project migration pipeline through IMigrationStep. It holds no
    /// state, so each call works only on the graph it is passed.
    /// </summary>
    public sealed class MigratorFromVersion2023_06_ToVersion2023_07 : IMigrationStep
    {
        /// <summary>
        /// Property key shared by the order-number rewrite and the lubricant check, so both read
        /// the same stored base type.
        /// </summary>
        private const string PropertyName_OrderNumberBasetype = "OrdNmb_Basetype";
        /// <summary>
        /// Key of a second stored order number that is rewritten alongside the base type.
        /// </summary>
        private const string PropertyName_DataIdOrderNumberBaseType = "DataIdOrderNumberBaseType";

        /// <summary>
        /// The per-axis steps run before the graph-wide order-number rewrite. The lubricant check
        /// reads base types starting with other prefixes than the one the rewrite changes, so its
        /// result does not depend on this order.
        /// </summary>
        public void DoMigration (IGraph graph)
        {
            // Rejects a null graph before any enumeration starts.
            Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull((object)graph, nameof(graph));
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(Desktop.Axis.PlugIn.Types.AxisGroup.AxisGroupType.GetInstance()))
            {
                MigrateSurplusCableConnectionArticles(axis);
                MigrateLinearAirGap(axis);
                AddGearLubricationDimSpec4PlanetaryGearboxes(axis);
            }

            MigrateMotorBaseTypes1PH3(graph);
        }

        /// <summary>
        /// This step has no finalizing work, so the method is intentionally empty.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph) { }

        /// <summary>
        /// Only the first container of each listed type on the axis is migrated. A type with no
        /// container yields null, which the callee ignores.
        /// </summary>
        private static void MigrateSurplusCableConnectionArticles(IExtensibleGroup axis)
        {
            // Handle case for all containers that might have Cable Connection Types with surplus
            // cable articles ("PowerConnection", "BrakeConnection", "SignalConnection", "TemperatureConnection",
            // "FirstMachineEncoderConnection", "SecondMachineEncoderConnection")
            List<string> containerTypeList = new()
            {
                "PowerConnection",
                "BrakeConnection",
                "SignalConnection",
                "TemperatureConnection",
                "FirstMachineEncoderConnection",
                "SecondMachineEncoderConnection"
            };

            foreach (string relevantContainerType in containerTypeList)
            {
                MigrateSurplusCableArticlesInArticleContainer(axis.GetContainers().FirstOrDefault(x => x.ContainerType == relevantContainerType));
            }
        }

        /// <summary>
        /// Precondition chain: the container must exist, and both the signal connection type and
        /// the segmentation must restore as enums. Otherwise the container is left untouched.
        /// </summary>
        private static void MigrateSurplusCableArticlesInArticleContainer(IArticleContainer? container)
        {
            if (container == null)
            {
                return;
            }

            bool isPowerConnection = container.ContainerType == "PowerConnection";
            // A power connection has no stored SignalConnectionType, so it is treated as UNKNOWN and
            // runs through the non-SME mapping.
            SignalConnectionType? signalConnectionType = isPowerConnection ?
                SignalConnectionType.UNKNOWN :
                SerializationHelperCommons.RestoreEnum<SignalConnectionType>(container, "SignalConnectionType");

            if (!signalConnectionType.HasValue)
            {
                return;
            }

            CableSegmentationType? cableSegmentationType =
                SerializationHelperCommons.RestoreEnum<CableSegmentationType>(container, "CableSegmentationType");

            if (!cableSegmentationType.HasValue)
            {
                return;
            }

            (List<ArticleAtConnectionType>? surplusTypes, CableSegmentationType newCableSegmentationType)
                = GetSurplusSignalCableArticleTypes(signalConnectionType.Value, cableSegmentationType.Value);

            // Unlisted segmentations produce an empty list, so their stored segmentation is not
            // rewritten either.
            if (surplusTypes != null && surplusTypes.Any())
            {
                MigrateCableArticles(container, newCableSegmentationType, surplusTypes);
            }
        }

        /// <summary>
        /// Writes the new segmentation first, then disconnects every article whose connection type
        /// is in the surplus set. It also deletes the matching minimum-length input, which is
        /// stored on the container and not on the article. Articles without a restorable type, or
        /// with a type outside the set, are kept as they are.
        /// </summary>
        private static void MigrateCableArticles(IArticleContainer container, CableSegmentationType newCableSegmentationType, ICollection<ArticleAtConnectionType> surplusTypes)
        {
            SerializationHelperCommons.StoreEnum(container, "CableSegmentationType", newCableSegmentationType);

            foreach (IArticle article in container.GetArticles())
            {
                ArticleAtConnectionType? articleAtConnectionType =
                    SerializationHelperCommons.RestoreEnum<ArticleAtConnectionType>(article, "ArticleAtConnectionType");

                if (articleAtConnectionType.HasValue && surplusTypes.Contains(articleAtConnectionType.Value))
                {
                    SerializationHelperCommons.StoreEnum(article, "ArticleAtConnectionType", ArticleAtConnectionType.NoConnection);

                    string minLengthPropertyName = GetMinLengthPropertyName(articleAtConnectionType);

                    if (!string.IsNullOrEmpty(minLengthPropertyName))
                    {
                        SerializationHelperCommons.DeleteNumericInputValue(container, minLengthPropertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Maps an extension-cable slot to the container property holding its minimum length. Any
        /// other value, including null, yields an empty string, and the caller then skips the
        /// deletion.
        /// </summary>
        private static string GetMinLengthPropertyName(ArticleAtConnectionType? articleAtConnectionType)
        {
            return articleAtConnectionType switch
            {
                ArticleAtConnectionType.FirstExtensionCable => "FirstExtensionCableMinLength",
                ArticleAtConnectionType.SecondExtensionCable => "SecondExtensionCableMinLength",
                ArticleAtConnectionType.ThirdExtensionCable => "ThirdExtensionCableMinLength",
                ArticleAtConnectionType.FourthExtensionCable_deprecated => "FourthExtensionCableMinLength",
                _ => string.Empty
            };
        }

        // This part handles each case for all storing options for Signal/SME connection as follows:
        //      only one article
        //      first boarding, cable, second boarding
        //      first boarding, cable, SME, third boarding
        //      first boarding, cable, SME, cable, fourth boarding
        public static (List<ArticleAtConnectionType>? surplusTypes, CableSegmentationType newCableSegmentationType)
            GetSurplusSignalCableArticleTypes(SignalConnectionType signalConnectionType, CableSegmentationType cableSegmentationType)
        {
            CableSegmentationType newCableSegmentationType;
            List<ArticleAtConnectionType> surplusTypes;

            // for SME all cases were incorrect due to dependency between Signal-Cable-Length and SME-Cable-Length
            if (signalConnectionType.IsSme())
            {
                // new Signals Cable Segmentation
                newCableSegmentationType = cableSegmentationType switch
                {
                    CableSegmentationType.AdapterWithBasicOneExtension => CableSegmentationType.Basic,
                    CableSegmentationType.AdapterWithBasicTwoExtensions => CableSegmentationType.Basic,
                    CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated => CableSegmentationType.Basic,
                    CableSegmentationType.BasicWithTwoExtensions => CableSegmentationType.BasicWithOneExtension,
                    CableSegmentationType.BasicWithThreeExtensions => CableSegmentationType.BasicWithOneExtension,
                    CableSegmentationType.BasicWithFourExtensions_deprecated => CableSegmentationType.BasicWithOneExtension,
                    _ => cableSegmentationType
                };

                // The surplus list must match the segmentation mapping above it. Each collapse to
                // Basic drops the first extension cables, and each collapse to
                // BasicWithOneExtension drops the extension cables from the second one onward.
                // Segmentations not listed get an empty list and keep their type.
                surplusTypes = cableSegmentationType switch
                {
                    CableSegmentationType.AdapterWithBasicOneExtension => new List<ArticleAtConnectionType>()
                    {
                        ArticleAtConnectionType.FirstExtensionCable
                    },
                    CableSegmentationType.AdapterWithBasicTwoExtensions => new List<ArticleAtConnectionType>()
                    {
                        ArticleAtConnectionType.FirstExtensionCable,
                        ArticleAtConnectionType.SecondExtensionCable
                    },
                    CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated => new List<ArticleAtConnectionType>()
                    {
                        ArticleAtConnectionType.FirstExtensionCable,
                        ArticleAtConnectionType.SecondExtensionCable,
                        ArticleAtConnectionType.ThirdExtensionCable
                    },
                    CableSegmentationType.BasicWithTwoExtensions => new List<ArticleAtConnectionType>()
                    {
                        ArticleAtConnectionType.SecondExtensionCable
                    },
                    CableSegmentationType.BasicWithThreeExtensions => new List<ArticleAtConnectionType>()
                    {
                        ArticleAtConnectionType.SecondExtensionCable,
                        ArticleAtConnectionType.ThirdExtensionCable
                    },
                    CableSegmentationType.BasicWithFourExtensions_deprecated => new List<ArticleAtConnectionType>()
                    {
                        ArticleAtConnectionType.SecondExtensionCable,
                        ArticleAtConnectionType.ThirdExtensionCable,
                        ArticleAtConnectionType.FourthExtensionCable_deprecated
                    },
                    _ => new List<ArticleAtConnectionType>()
                };

                // Example: for an SME signal with BasicWithThreeExtensions, the result is
                // BasicWithOneExtension plus a surplus list of SecondExtensionCable and
                // ThirdExtensionCable.
                return (surplusTypes, newCableSegmentationType);
            }

            // new SME-Cable Segmentation
            newCableSegmentationType = cableSegmentationType switch
            {
                CableSegmentationType.BasicWithFourExtensions_deprecated => CableSegmentationType.BasicWithThreeExtensions,
                CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated => CableSegmentationType.AdapterWithBasicTwoExtensions,
                _ => cableSegmentationType,
            };

            // surplus cable types to remove
            surplusTypes = cableSegmentationType switch
            {
                CableSegmentationType.BasicWithFourExtensions_deprecated => new List<ArticleAtConnectionType>() { ArticleAtConnectionType.FourthExtensionCable_deprecated },
                CableSegmentationType.AdapterWithBasicThreeExtensions_deprecated => new List<ArticleAtConnectionType>() { ArticleAtConnectionType.ThirdExtensionCable },
                _ => new List<ArticleAtConnectionType>()
            };

            // In every branch the returned list is non-null, possibly empty.
            return (surplusTypes, newCableSegmentationType);
        }

        /// <summary>
        /// Applies only when the axis's MotorSolution restores as Linear. The first device of the
        /// rotary motor device type on that axis has its AirGap overwritten with the constant
        /// below, whatever value it held before.
        /// </summary>
        private static void MigrateLinearAirGap(IExtensibleGroup axis)
        {
            MotorSolution? motorSolution = SerializationHelperCommons.RestoreEnum<MotorSolution>(axis, "MotorSolution");
            if (motorSolution.HasValue && motorSolution.Value == MotorSolution.Linear)
            {
                IDevice? motorDevice = axis.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
                if (motorDevice != null)
                {
                    SerializationHelperCommons.StoreSZDouble(motorDevice, "AirGap", new SZDouble(0.0009));
                }
            }
        }

        /// <summary>
        /// Runs over all rotary motor devices in the whole graph rather than per axis. Only devices
        /// whose base-type order number starts with the checked prefix are changed.
        /// </summary>
        private static void MigrateMotorBaseTypes1PH3(IGraph graph)
        {
            foreach (IDevice motorDevice in graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance())))
            {
                string value = SerializationHelperCommons.RestoreString(motorDevice, PropertyName_OrderNumberBasetype);
                if (!string.IsNullOrEmpty(value) && value.StartsWith("1PH3"))
                {
                    string migratedValue = GetMigratedOrderNumber(value);
                    SerializationHelperCommons.StoreString(motorDevice, PropertyName_OrderNumberBasetype, migratedValue);

                    // The data-id order number is rewritten with the same rule but without its own
                    // prefix check. An empty value is stored back as an empty string.
                    string oldDataId = SerializationHelperCommons.RestoreString(motorDevice, PropertyName_DataIdOrderNumberBaseType);
                    string newDataId = GetMigratedOrderNumber(oldDataId);
                    SerializationHelperCommons.StoreString(motorDevice, PropertyName_DataIdOrderNumberBaseType, newDataId);
                }
            }
        }

        /// <summary>
        /// Example: a 16-character value whose character at index 13 is a dash becomes the same
        /// string with a period at index 13. Null or empty input returns an empty string, and
        /// strings shorter than 16 characters come back unchanged. The length stays the same, so
        /// applying the rule twice gives the same result.
        /// </summary>
        internal static string GetMigratedOrderNumber(string oldOrderNumber)
        {
            if (string.IsNullOrEmpty(oldOrderNumber))
            {
                return string.Empty;
            }
            if (oldOrderNumber.Length < 16)
            {
                return oldOrderNumber;
            }
            return oldOrderNumber.Remove(13, 1).Insert(13, ".");
        }

        /// <summary>
        /// Needs a rotary motor device on the axis, a GearboxCategory of Planetary on the axis, and
        /// IsGeared true on the motor. An unrestorable bool or category counts as not matching, and
        /// nothing is written.
        /// </summary>
        private static void AddGearLubricationDimSpec4PlanetaryGearboxes(IExtensibleGroup axis)
        {
            IDevice? motorDevice = axis.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
            if (motorDevice != null)
            {
                bool? isGeared = SerializationHelperCommons.RestoreBool(motorDevice, "IsGeared");
                GearboxCategory? gearboxCategory = SerializationHelperCommons.RestoreEnum<GearboxCategory>(axis, "GearboxCategory");

                if (gearboxCategory.HasValue && gearboxCategory.Value == GearboxCategory.Planetary &&
                    isGeared.HasValue && isGeared.Value)
                {
                    // Standard is the default. FoodQuality (FBG) replaces it only under the order-number rule checked
                    // in IsFbLubricantNeeded.
                    GearLubricant gearLubricant = GearLubricant.Standard;
                    if (IsFbLubricantNeeded(motorDevice))
                    {
                        gearLubricant = GearLubricant.FoodQuality;
                    }

                    // The lubricant is stored on the motor device even though the gearbox category
                    // was read from the axis.
                    SerializationHelperCommons.StoreEnum(motorDevice, "GearLubricant", gearLubricant);
                }
            }
        }

        // FBG lubricant needed for motor type 1FT2/1FK2 with motor options M10 or M11
        private static bool IsFbLubricantNeeded(IReadOnlyDevice motorDevice)
        {
            // An empty or missing base type can never qualify.
            string orderNumberBaseType = SerializationHelperCommons.RestoreString(motorDevice, PropertyName_OrderNumberBasetype);
            if (string.IsNullOrEmpty(orderNumberBaseType))
            {
                return false;
            }

            // The cheap prefix test runs before the order number is parsed into options.
            if (!orderNumberBaseType.StartsWith("1FT2") && !orderNumberBaseType.StartsWith("1FK2"))
            {
                return false;
            }

            // Short options are parsed from the base-type order number itself. Either of the two
            // option codes is enough to require the special lubricant.
            OrderNumberOperations numberOperations = new(orderNumberBaseType);
            List<string> motorOptions = numberOperations.GetShortOptions().ToList();
            return motorOptions.Contains("M10") || motorOptions.Contains("M11");
        }
    }
}
