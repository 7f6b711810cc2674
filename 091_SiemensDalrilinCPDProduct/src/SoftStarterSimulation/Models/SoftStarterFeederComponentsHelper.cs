using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Interfaces;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CurveDataLib.Model;
using Siemens.Dalrilin.PmdDataLib;
using STS_3RW.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;
using Cyravex.Plugin.Product;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Models;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models
{
    /// <summary>
    /// Soft Starter Feeder Component helper
    /// </summary>
    public class SoftStarterFeederComponentsHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SoftStarterFeederComponentsHelper"/> class.
        /// </summary>
        /// <param name="cpdFuseDeviceType">Fuse Device Type</param>
        public SoftStarterFeederComponentsHelper(DeviceType cpdFuseDeviceType)
        {
            CpdFuseDeviceType = cpdFuseDeviceType;
        }

        /// <summary>
        /// Gets Fuse Device Type
        /// </summary>
        public DeviceType CpdFuseDeviceType { get; }

        /// <summary>
        /// Gets description for shortCircuit protection given with result
        /// </summary>
        /// <param name="key">Key returned from result dictionary ShortCircuitProtectorProductGroupByKey</param>
        /// <returns>String which should correspond with description given in TemplateControl</returns>
        public static string? GetFeederComponentDescription(ProtectionDeviceType key)
        {
            return key switch
            {
                ProtectionDeviceType.FullMotorProtector => "MotorStarterProtector",
                ProtectionDeviceType.SemiConductorFuse => TypeOfFuse.SemiconductorFuse.ToString(),
                ProtectionDeviceType.Fuse =>  TypeOfFuse.LineProtectionFuse.ToString(),
                ProtectionDeviceType.CircuitBreaker => TypeOfFuse.LineProtectionFuse.ToString(),
                _ => null
            };
        }

        /// <summary>
        /// Gives Soft Starter DeviceType with respect to ArticleNumber
        /// </summary>
        /// <param name="selectedSoftStarter">Soft starter</param>
        /// <returns>Corresponding Device type</returns>
        public static DeviceType? GetSoftStarterDeviceType(ISoftStarter selectedSoftStarter)
        {
            // The first five characters pick the product line, so an article number shorter than
            // five characters makes Substring throw; a null starter yields null and falls through
            // to the default.
            switch (selectedSoftStarter?.ArticleNumber.Value.Substring(0, 5))
            {
                case "3RW30":
                    return DeviceType.DalrilinSoftStarter3RW30;
                case "3RW40":
                    return DeviceType.DalrilinSoftStarter3RW40;
                case "3RW50":
                    return DeviceType.DalrilinSoftStarter3RW50;
                case "3RW52":
                    return DeviceType.DalrilinSoftStarter3RW52;
                case "3RW55":
                    return DeviceType.DalrilinSoftStarter3RW55;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Takes key from soft starter result and gives shortcircuit protection device depending upon the key
        /// </summary>
        /// <param name="key">Key returned from result dictionary ShortCircuitProtectorProductGroupByKey</param>
        /// <param name="mlfb">MLFB no from sts</param>
        /// <returns>Returns the DeviceType of the item</returns>
        public DeviceType GetShortCircuitProtectionDeviceType(ProtectionDeviceType key, string? mlfb)
        {
            // A null mlfb gives a null product line, which matches no case and falls back to the
            // fuse device type.
            var productLine = mlfb != null ? Utility.MaxSubString(mlfb, 0, 3) : null;
            // Only motor starter protector keys are refined by product line; every other
            // protection key maps to the fuse device type given to the constructor.
            return key == ProtectionDeviceType.FullMotorProtector ?
                 productLine switch
                 {
                     "3RV" => DeviceType.DalrilinMotorStarterProtector,
                     "3VA" => DeviceType.MoldedCaseCircuitBreakers3Va,
                     "" => DeviceType.DalrilinMotorStarterProtector,
                     _ => CpdFuseDeviceType
                 }
                 : CpdFuseDeviceType;
        }

        /// <summary>
        /// Method to get the article number from full article information
        /// </summary>
        /// <param name="electricalStandard">electrical standard</param>
        /// <param name="fullArticleNumber">full article number</param>
        /// <returns>return the article number</returns>
        public static string? GetArticleNumber(ElectricalStandard electricalStandard, string? fullArticleNumber)
        {
            if (string.IsNullOrEmpty(fullArticleNumber))
            {
                return null;
            }

            // UL article strings are kept whole, with commas turned into slashes, while other
            // standards are reduced to a single article number below.
            if (electricalStandard == ElectricalStandard.UL)
                return fullArticleNumber.Replace(',', '/');

            // Only the first slash-separated configuration is used. If it has three or more
            // space-separated tokens, the third is the article; otherwise the whole first part is
            // returned as is.
            var singleConfigArticle = fullArticleNumber?.Split("/").FirstOrDefault();
            var articleSplit = singleConfigArticle?.Split(" ", StringSplitOptions.RemoveEmptyEntries);
            return articleSplit is not { Length: > 2 } ? singleConfigArticle : articleSplit[2];
        }

        /// <summary>
        /// Method to get the Order Count from full article information
        /// </summary>
        /// <param name="fullArticleNumber">full article number</param>
        /// <returns>Returns Order Count</returns>
        public static int GetOrderCount(string? fullArticleNumber)
        {
            // This parses the same layout as GetArticleNumber: the first token of the first
            // configuration is read as a pack count.
            var singleConfigArticle = fullArticleNumber?.Split("/").FirstOrDefault();
            var articleSplit = singleConfigArticle?.Split(" ", StringSplitOptions.RemoveEmptyEntries);

            // If the leading token is not an integer, it is taken as no pack prefix and one set of
            // three is assumed.
            if (!int.TryParse(articleSplit?.FirstOrDefault(), CultureInfo.InvariantCulture, out var customPack))
            {
                return 3;
            }
            // Three per pack, e.g. a leading "2" gives 6 and a leading "4" gives 12.
            return 3 * customPack;
        }

        /// <summary>
        /// Is line contactor mandatory check from Sts
        /// </summary>
        /// <param name="softStarterSelection">Soft Starter Selection</param>
        /// <returns>returns whether fail safe contactor is mandatory or not</returns>
        public static bool IsLineContactorMandatory(ISoftStarterSelection? softStarterSelection)
        {
            // The parse result is ignored: a missing entry, null value or unparsable text leaves
            // the flag false, so the contactor counts as mandatory unless the value explicitly
            // reads "true".
            bool.TryParse(softStarterSelection?.Contactors?.ItemsWithDetails?.
                FirstOrDefault(i => i.Key.Equals(StsCpdCommon.ContactorOptional, StringComparison.Ordinal)).Value, out var isContactorOptional);
            return isContactorOptional is false;

        }

        /// <summary>
        /// Is fail safe contactor mandatory
        /// </summary>
        /// <param name="load">load</param>
        /// <param name="feeder"> feeder for which result has to be calculated</param>
        /// <returns>returns whether fail safe contactor is mandatory or not</returns>
        public static bool IsFailsafeContactorRequired(ICpdElectricalLoad? load, ICpdFeeder? feeder)
        {
            if (load == null || feeder == null)
            {
                return false;
            }
            // A fail-safe contactor is only considered when safety functionality is on.
            if (load.StsSimulationState.AdditionalFunctions.SafetyFunctionality)
            {
                // With safety on, it is required unless the level is SIL1 and the starter
                // identifier contains "_3RW5F"; a missing identifier therefore also requires it.
                return load.StsSimulationState.AdditionalFunctions.SafetyLevel.Equals("Sil1", StringComparison.OrdinalIgnoreCase) is false ||
                       feeder.SoftStarterConfig?.SoftStarterIdentifier?.Contains("_3RW5F", StringComparison.OrdinalIgnoreCase) is not true;
            }
            return false;
        }

        /// <summary>
        /// fail safe contactor filter for 690 V.
        /// </summary>
        /// <param name="fittingContactorItems">fittingContactor List</param>
        /// <param name="feeder"> feeder for which result has to be calculated</param>
        /// <returns>Returns BalancedContactorSelection Strings.</returns>
        public static IList<KeyValuePair<string, string>>? HandleFailsafeContctorsForVoltageAbove480(IList<KeyValuePair<string, string>>? fittingContactorItems, ICpdFeeder? feeder)
        {
            // The load is only taken when its standard matches the feeder (IEC feeder with IEC
            // load, otherwise UL load); a mismatch gives null and the input list is returned
            // unchanged.
            ICpdElectricalLoad? loadFeederLoad = feeder is IFeederIec ? feeder.AssociatedLoad as IElectricalLoadIec
                : feeder?.AssociatedLoad as IElectricalLoadUl;

            if (fittingContactorItems == null || fittingContactorItems.Any() == false || loadFeederLoad == null)
            {
                return fittingContactorItems;
            }

            var resultList = new List<KeyValuePair<string, string>>();

            // The list is only rewritten when the maximum nominal voltage is above 480 V and both
            // full speed reverse mode and safety functionality are on.
            if (loadFeederLoad.ElectricalNet.NominalVoltage.Maximum.AsDouble() > 480 && loadFeederLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode == true && loadFeederLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality == true)
            {
                // In that case a SIL1 level returns an empty list, so no fail-safe contactor is
                // offered.
                if (loadFeederLoad.StsSimulationState.AdditionalFunctions.SafetyLevel.Equals("Sil1", StringComparison.OrdinalIgnoreCase) is false)
                {
                    //Keeps only the last 7 characters of each value, e.g. 3RW5032-2AA25LB_5SD
                    foreach (var contactorItem in fittingContactorItems)
                    {
                        // Values shorter than 7 characters make Substring throw; the length
                        // argument always works out to 7.
                        resultList.Add(new(contactorItem.Key, contactorItem.Value.Substring(contactorItem.Value.Length - 7, (contactorItem.Value.Length - (contactorItem.Value.Length - 7)))));
                    }
                }
                // This list is empty for SIL1 and holds the trimmed values otherwise.
                return resultList;
            }
            return fittingContactorItems;
        }
    }
}
