using System.Collections.Generic;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    /// <summary>
    /// Shared text keys, catalog names, rule ids, image names and the module selection table for
    /// the PSU assistant. Text ids are looked up elsewhere, so changing a string here breaks the
    /// lookup unless the resource key is changed with it.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        ///     Constant value of the PsuAssistant configurator prefix.
        /// </summary>
        public const string ConfiguratorPrefix = "PsuAssistant";

        /// <summary>
        ///     Constant value of the root catalog of the PSU assistant.
        /// </summary>
        public const string PsuAssistantRootCatalog = "PsuAssistantCatalog";

        /// <summary>
        ///     Constant value of the root catalog of the 48V PSU assistant.
        /// </summary>
        public const string PsuAssistantRootCatalog48V = "PsuAssistantCatalog48V";

        /// <summary>
        ///     Constant value of the catalog of the selectivity modules.
        /// </summary>
        public const string SelectivityModulesCatalog = "SelectivityModules";

        /// <summary>
        ///     Constant value of the 48V catalog of the 48V selectivity modules.
        /// </summary>
        public const string SelectivityModules48VCatalog = "SelectivityModules48V";

        /// <summary>
        ///     Constant value of the catalog of the selectivity extension modules.
        /// </summary>
        public const string CnxExtensionModulesCatalog = "SitopPSU8600ExtensionModules";

        /// <summary>
        ///     TextId Value for Tooltip über Selektivitäts-(erweiterungs)module.
        /// </summary>
        public const string SelectivityChooserTextId = "PsuAssistant.SelectivityChooser.Header";

        /// <summary>
        /// TextId for the hint on the maximum number of extension modules; it sits under the
        /// SitopPsu8600 key prefix, not the PsuAssistant prefix.
        /// </summary>
        public const string MaxExtensionModulesTextId = "SitopPsu8600.MaxExtensionModulesText";

        //disclaimer for power supplies 48v
        public const string Disclaimer48VHeader = "Disclaimer.PowerSupply48V.Header";
        /// <summary>
        /// Header and content keys are meant to be shown as one pair for 48V power supplies.
        /// </summary>
        public const string Disclaimer48VContent = "Disclaimer.PowerSupply48V.Content";

        /// <summary>
        ///     Constant value of the maximum current consumption in an assistant selction constraints.
        /// </summary>
        private const double MaxCurrentConsumption = 60.0;

        /// <summary>
        ///     Constant value of the maximum output current in an assistant selction constraints.
        /// </summary>
        private const double MaxOutputCurrent = 60.0;

        /// <summary>
        ///     Constant value of the maximum consumer count in an assistant selction constraints.
        /// </summary>
        private const int MaxConsumerCount = 999;

        /// <summary>
        ///     TextId prefix for strings of the "Create Power Supplies" Page.
        /// </summary>
        public const string PowerSuppliesPagePrefix = ".PowerSupplies";

        /// <summary>
        ///     TextId for Warning-String that is displayed should the selected configuration not contain a valid PSU.
        /// </summary>
        public const string NoValidPowerSupplyWarningTextId = "PsuAssistant.PowerSupplies.NoValidPowerSupplyWarning";

        /// <summary>
        /// TextId for the redundancy info text on the power supplies page.
        /// </summary>
        public const string RedundancyInfoTextId = "PsuAssistant.PowerSupplies.RedundancyInfo";

        /// <summary>
        /// TextId for the single point of failure text on the power supplies page.
        /// </summary>
        public const string SinglePointOfFailureTextId = "PsuAssistant.PowerSupplies.SinglePointOfFailure";

        /// <summary>
        ///     The maximum allowed current consumption of the PSU assistant
        /// </summary>
        public const double MaxAllowedCurrentConsumption = 40;

        /// <summary>
        ///     The maximum allowed current consumption for the selectivity PSU assistant
        /// </summary>
        public const double MaxAllowedSelectivityCurrentConsumption = 10;

        /// <summary>
        ///     TextId for the empty DC UPS result text.
        /// </summary>
        public const string DcUpsEmptyResult = "DcUsvConfigurator.Result.Empty";

        /// <summary>
        ///     TextId for assigning PSU for consumer.
        /// </summary>
        public const string AssignToPsu = "AssignToPsu";

        /// <summary>
        ///     TextIds for Postup-Feature text accompanied by the specific power supply article.
        /// </summary>
        public const string UpsHeaderText = "PsuAssistant.UPS8600.PopupHeader";

        /// <summary>
        /// TextId for the popup header shown for the buffer variant, the counterpart of
        /// UpsHeaderText.
        /// </summary>
        public const string BufHeaderText = "PsuAssistant.UPS8600.PopupHeaderBuf";

        /// <summary>
        ///     TextId for the total consumption plus reserve text.
        /// </summary>
        public const string TotalConsumptionPlusReserveTextId =
            "PsuAssistant.PowerSupplies.TotalConsumptionPlusReserve";

        /// <summary>
        ///     Constant value of the not seletivitively hedged warning message text
        /// </summary>
        public const string NotSelectivelyHedgedText = "PsuAssistant.Selectivity.NotSelectivelyHedgedText";

        /// <summary>
        ///     Constant value of the error text for a not working consumer connection
        /// </summary>
        public const string NonSelectiveProtectionText = "PsuAssistant.Selectivity.NonSelectiveProtectionText";

        /// <summary>
        ///     Constant value of the error text for a not working consumer connection
        /// </summary>
        public const string NonSelectiveProtectionDefaultText =
            "PsuAssistant.Selectivity.NonSelectiveProtectionDefaultText";

        /// <summary>
        ///     Constant value of the AllConsumersSelectiveHedged warning text
        /// </summary>
        public const string AllConsumersSelectiveHedgedText =
            "PsuAssistant.Selectivity.AllConsumersSelectivelyHedgedText";

        /// <summary>
        ///     Constant value of the auto connection error title
        /// </summary>
        public const string AutoConnectionErrorTitle = "PsuAssistant.Selectivity.AutoConnectionErrorTitle";

        /// <summary>
        ///     Constant value of the NoModuleForAutoConnectionFoundText
        /// </summary>
        public const string NoModuleForAutoConnectionFoundText =
            "PsuAssistant.Selectivity.NoModuleForAutoConnectionFoundText";

        /// <summary>
        ///     Constant value of the ConsumersWithDifferentRangeBoundariesText
        /// </summary>
        public const string ConsumersWithDifferentRangeBoundariesText =
            "PsuAssistant.Selectivity.ConsumersWithDifferentRangeBoundariesText";

        /// <summary>
        ///     Constant value of the TooManyModulesForPsu8600Text
        /// </summary>
        public const string TooManyModulesForPsu8600Text = "PsuAssistant.Selectivity.TooManyModulesForPsu8600Text";

        /// <summary>
        ///     Constant value of the AutoConnectionFailed
        /// </summary>
        public const string AutoConnectionFailed = "PsuAssistant.Selectivity.AutoConnectionFailed";

        /// <summary>
        ///     Constant value of the NoConsumersToConnectText
        /// </summary>
        public const string NoConsumersToConnectText = "PsuAssistant.Selectivity.NoConsumersToConnectText";

        /// <summary>
        ///     The maximum number of consumers before Selective Hedging is necessary.
        /// </summary>
        public const int MaxConsumersPreSelectiveHedging = 4;

        /// <summary>
        ///     Constant value of the maximum number of consumers allowed to be attached to the single output of the POWER SUPPLY
        /// UNIT PSU8600
        /// </summary>
        public const int MaxAllowedConsumerCountForMultiOutputPsu8600 = 36;

        /// <summary>
        ///     Constant value which presents that at least two 6EP1 digital output modules 8PS are needed for PSU 8600
        /// </summary>
        public const int PowerFailureBridgingPsu8600ArticleCount = 2;

        /// <summary>
        ///     Image part name for SITOP redundant power supply page
        /// </summary>
        public const string RedundancyImage = "SitopRedundanceModules";

        /// <summary>
        ///     Image part name for SITOP redundant power supply page
        /// </summary>
        public const string RedundancyImageEn = "SitopRedundanceModules_En";

        /// <summary>
        ///     Image part name for doubled modules of SITOP redundant power supply page
        /// </summary>
        public const string DoubleRedundancyImage = "SitopRedundanceTwoModules";

        /// <summary>
        ///     Image part name for doubled modules of SITOP redundant power supply page
        /// </summary>
        public const string DoubleRedundancyImageEn = "SitopRedundanceTwoModules_En";

        /// <summary>
        ///     Image part name for SITOP selectivity modules page
        /// </summary>
        public const string Selectivity24VImage = "SitopSelectivityModules";

        /// <summary>
        ///     Image part name for SITOP selectivity modules page
        /// </summary>
        public const string Selectivity24VImageEn = "SitopSelectivityModules_En";

        /// <summary>
        ///     Image part name for SITOP selectivity modules page for 48V
        /// </summary>
        public const string Selectivity48VImage = "SitopSelectivityModules48V";

        /// <summary>
        ///     Image part name for SITOP selectivity modules page for 48V
        /// </summary>
        public const string Selectivity48VImageEn = "SitopSelectivityModules48V_En";

        /// <summary>
        /// TextIds for the buffer module page; these keys mix the PowerSupplies and PsuAssistant
        /// prefixes.
        /// </summary>
        public struct BufferModules
        {
            /// <summary>
            /// TextId for the load column header.
            /// </summary>
            public const string BufferLoad = "PowerSupplies.BufferModules.LoadHeader";
            /// <summary>
            /// TextId for the buffer time label in seconds.
            /// </summary>
            public const string BufferTimeInSeconds = "PsuAssistant.Ups8600Page.BufferTimeInSeconds";
            /// <summary>
            /// Title and content keys of the high-cost disclaimer; they belong together as one
            /// pair.
            /// </summary>
            public const string HighCostDisclaimerTitle = "PowerSupplies.BufferModules.HighCostDisclaimer.Title";
            /// <summary>
            /// Content key of the high-cost disclaimer, shown together with its title.
            /// </summary>
            public const string HighCostDisclaimerContent = "PowerSupplies.BufferModules.HighCostDisclaimer.Content";
        }

        /// <summary>
        ///     The UI relevant constraint types of a selection.
        /// </summary>
        public struct ConstraintsTypes
        {
            /// <summary>
            ///     Used whenever and only when no <see cref="constraint"/> exists for a <see cref="Selection"/>.
            /// </summary>
            /// <remarks>
            ///     The <see cref="Selection"/> might still be valid though.
            /// </remarks>
            public const string Ok = "Ok";

            /// <summary>
            ///     Used whenever at least one <see cref="constraint"/> exists for a <see cref="Selection"/>.
            /// </summary>
            public const string Error = "Error";
        }

        /// <summary>
        ///     Constants for calling the ExternalUpsScript from parent script via post message.
        /// </summary>
        public struct ExternalUpsScript
        {
            /// <summary>
            ///     ScriptCall.
            /// </summary>
            public const string ScriptCall = "submitform";

            /// <summary>
            ///     Complete.
            /// </summary>
            public const string Complete = "complete";

            /// <summary>
            ///     Config pattern of the solution data.
            /// </summary>
            public const string ConfigPattern = "<ns1:config[\\s\\S]*?</ns1:config>";

            /// <summary>
            ///     Placeholders for the external UPS script.
            /// </summary>
            public struct Placeholders
            {
                /// <summary>
                /// Placeholder tokens with braces, replaced in the external UPS script text; the
                /// token text must match the script exactly or it stays unreplaced.
                /// </summary>
                public const string BaseSitopUrl = "{baseSitopUrl}";
                /// <summary>
                /// Placeholder token for the base url.
                /// </summary>
                public const string BaseUrl = "{baseUrl}";
                /// <summary>
                /// Placeholder token for the kmat value.
                /// </summary>
                public const string Kmat = "{kmat}";
                /// <summary>
                /// Placeholder token for the language.
                /// </summary>
                public const string Language = "{language}";
                /// <summary>
                /// Placeholder token for the region.
                /// </summary>
                public const string Region = "{region}";
                /// <summary>
                /// Placeholder token for the hook url.
                /// </summary>
                public const string HookUrl = "{hookUrl}";
                /// <summary>
                /// Placeholder token for the error hook url.
                /// </summary>
                public const string ErrorHookUrl = "{errorHookUrl}";
            }

            /// <summary>
            ///     Urls for the external UPS script.
            /// </summary>
            public struct Urls
            {
                /// <summary>
                /// Dummy url for error hook to be used in external ups script.
                /// </summary>
                public const string ErrorHookDummyUrl = "/tiaselectiontool/errorhook/";
                /// <summary>
                /// Dummy url for hook to be used in external ups script.
                /// </summary>
                public const string HookDummyUrl = "/tiaselectiontool/hook/";
                /// <summary>
                /// Base url for external ups script.
                /// </summary>
                public const string BaseUrl = "https://mall.vendor.example";

                /// <summary>
                /// Abort url for external ups script.
                /// </summary>
                public const string AbortUrl = "logout.logout?returnurl&appAbort";

                /// <summary>
                /// Final url for external ups script.
                /// </summary>
                public const string FinalUrl = "https://mall.vendor.example/mall/servertest/";
            }
        }

        /// <summary>
        ///     The different power failure bridging types.
        /// </summary>
        public enum PowerFailureBridgingTypes
        {
            /// <summary>
            ///     Represents buf8600.
            /// </summary>
            Buf8600,

            /// <summary>
            ///     Represents dcUPs8600.
            /// </summary>
            Ups8600,

            /// <summary>
            ///     Represents the power failure bridging module with lithium battery.
            /// </summary>
            Ups
        }

        /// <summary>
        ///     The RuleIds belonging to the PsuAssistant.
        /// </summary>
        public struct RuleIds
        {
            /// <summary>
            /// Common prefix of the rule ids below; each id also writes this prefix out in full.
            /// </summary>
            private const string Base = "PsuAssistant.Rule.";

            /// <summary>
            ///     A PSU can only output 60A at maximum.
            /// </summary>
            public const string MaxCurrentConsumptionExceeded = "PsuAssistant.Rule.MaxCurrentConsumptionExceeded";

            /// <summary>
            /// - Consumer may only be assigned to an existing PSU
            /// - Consumers currently must each only have one connection
            /// - Psus must have at least one consumer connected to them.
            /// - The combined consumption of all consumers connected to a PSU may not exceed 12A
            /// - No PSU may connect to more than four consumers.
            /// - If only one Psu with multiple outputs and more than four consumers
            ///   is selected, all consumers must be selectively hedged.
            /// </summary>
            public const string CheckAssignedConsumerToPsu = "PsuAssistant.Rule.CheckAssignedConsumerToPsu";

            /// <summary>
            /// Rule id: selective hedging must be on for a PSU8600 with multiple outputs.
            /// </summary>
            public const string Psu8600WithMultipleOutputsSelectiveHedgingMustBeEnabled =
                "PsuAssistant.Rule.Psu8600WithMultipleOutputsSelectiveHedgingMustBeEnabled";

            /// <summary>
            /// Rule id: more consumers than can be selectively hedged with a PSU8600, compare
            /// MaxAllowedConsumerCountForMultiOutputPsu8600.
            /// </summary>
            public const string TooManyConsumersToSelectivelyHedgeWith8600 =
                "PsuAssistant.Rule.TooManyConsumersToSelectivelyHedgeWith8600";

            /// <summary>
            /// Rule id: every consumer of a multi-output PSU8600 needs selective hedging.
            /// </summary>
            public const string AllConsumersOfPsu8600WithMultipleOutputsMustBeSelectivelyHedged =
                "PsuAssistant.Rule.AllConsumersOfPsu8600WithMultipleOutputsMustBeSelectivelyHedged";

            /// <summary>
            /// Rule id for consumers under 5 A that cannot be selectively hedged.
            /// </summary>
            public const string CannotSelectivelyHedgeForConsumersUnder5A =
                "PsuAssistant.Rule.CannotSelectivelyHedgeForConsumersUnder5A";

            /// <summary>
            /// Rule id for a DC UPS that cannot be extended with a PSU under 5 A.
            /// </summary>
            public const string CannotExtendDcUsvWithPsuUnder5A = "PsuAssistant.Rule.CannotExtendDcUsvWithPsuUnder5A";

            /// <summary>
            /// Rule id raised when the output current does not cover the demand.
            /// </summary>
            public const string NotEnoughOutputCurrent = "PsuAssistant.Rule.NotEnoughOutputCurrent";
        }

        /// <summary>
        ///     The different selective hedging types.
        /// </summary>
        public enum SelectiveHedgingTypes
        {
            /// <summary>
            ///     Represents 24RQ selectivity modules.
            /// </summary>
            SelectivityModules,

            /// <summary>
            ///     Represents CNX extension module.
            /// </summary>
            CnxExtensionModules,

            /// <summary>
            ///     Represents 24RQX48K selectivity module.
            /// </summary>
            SelectivityModules48V
        }
        /// <summary>
        /// Table of conditions for choosing an output protection module. Each entry pairs a supply
        /// current range, a consumer count range and a per-consumer current range with the module
        /// it proposes. Ranges overlap between entries: a 0.5 A consumer on a 3 A supply fits both
        /// the 2.5–5 A entry and the 2.5–40 A entry, and both name the same module. Which entry
        /// wins when several match is up to the code that reads this list, so reordering or
        /// inserting entries may change results. The upper consumer count of 999 is written out in
        /// each entry and is not tied to MaxConsumerCount.
        /// </summary>
        internal static readonly IEnumerable<SelectivityModuleCondition> SelectivityModuleConditions =
            new List<SelectivityModuleCondition>
            {
                new Psu6200SelectivityModuleCondition
                {
                    // Entries of this derived type carry a supply range that also fits several
                    // plain entries, such as 10–40 A with up to four consumers of 3–10 A. The
                    // derived type lets readers tell them apart. The Boundary value on each range
                    // decides whether its end values count as inside; that choice keeps
                    // neighbouring ranges from claiming the same end value.
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(10.0, Unit.Ampere),
                        ValueWithUnit.Create(40.0, Unit.Ampere), Boundary.LeftOpen),
                    ConsumerCount = new RangeBoundary<int>(0, 4, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(
                        ValueWithUnit.Create(2.0, Unit.Ampere), ValueWithUnit.Create(10.0, Unit.Ampere),
                        Boundary.Closed),
                    SelectivityOutputCurrent = ValueWithUnit.Create(10.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP4437-7EB00-3CX0"
                },
                new SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(2.5, Unit.Ampere),
                        ValueWithUnit.Create(5.0, Unit.Ampere), Boundary.Closed),
                    ConsumerCount = new RangeBoundary<int>(0, 999, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(0.5, Unit.Ampere),
                        ValueWithUnit.Create(3.0, Unit.Ampere), Boundary.Closed),
                    SelectivityOutputCurrent = ValueWithUnit.Create(3.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP1961-2BA31"
                },
                new SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(2.5, Unit.Ampere),
                        ValueWithUnit.Create(40.0, Unit.Ampere), Boundary.Closed),
                    ConsumerCount = new RangeBoundary<int>(0, 999, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(0.5, Unit.Ampere),
                        ValueWithUnit.Create(1.0, Unit.Ampere), Boundary.RightOpen),
                    SelectivityOutputCurrent = ValueWithUnit.Create(3.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP1961-2BA31"
                },
                new SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(2.5, Unit.Ampere),
                        ValueWithUnit.Create(40.0, Unit.Ampere), Boundary.Closed),
                    ConsumerCount = new RangeBoundary<int>(0, 4, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(1.0, Unit.Ampere),
                        ValueWithUnit.Create(2.0, Unit.Ampere), Boundary.Closed),
                    SelectivityOutputCurrent = ValueWithUnit.Create(3.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP1961-2BA31"
                },
                new SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(5.0, Unit.Ampere),
                        ValueWithUnit.Create(40.0, Unit.Ampere), Boundary.LeftOpen),
                    ConsumerCount = new RangeBoundary<int>(0, 4, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(2.0, Unit.Ampere),
                        ValueWithUnit.Create(3.0, Unit.Ampere), Boundary.Closed),
                    SelectivityOutputCurrent = ValueWithUnit.Create(3.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP1961-2BA31"
                },
                new SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(10.0, Unit.Ampere),
                        ValueWithUnit.Create(40.0, Unit.Ampere), Boundary.LeftOpen),
                    ConsumerCount = new RangeBoundary<int>(0, 4, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(3.0, Unit.Ampere),
                        ValueWithUnit.Create(10.0, Unit.Ampere), Boundary.LeftOpen),
                    SelectivityOutputCurrent = ValueWithUnit.Create(10.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP1961-2BA41"
                },
                new SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(5.0, Unit.Ampere),
                        ValueWithUnit.Create(40.0, Unit.Ampere), Boundary.LeftOpen),
                    ConsumerCount = new RangeBoundary<int>(4, 999, Boundary.LeftOpen),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(1.0, Unit.Ampere),
                        ValueWithUnit.Create(5.0, Unit.Ampere), Boundary.Closed),
                    SelectivityOutputCurrent = ValueWithUnit.Create(5.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(8, Unit.Number),
                    DefaultSelectivityModule = "6EP4437-7EB00-3DX0"
                },
                new SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(10.0, Unit.Ampere),
                        ValueWithUnit.Create(40.0, Unit.Ampere), Boundary.LeftOpen),
                    ConsumerCount = new RangeBoundary<int>(4, 999, Boundary.LeftOpen),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(
                        ValueWithUnit.Create(5.0, Unit.Ampere), ValueWithUnit.Create(10.0, Unit.Ampere),
                        Boundary.LeftOpen),
                    SelectivityOutputCurrent = ValueWithUnit.Create(10.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(8, Unit.Number),
                    DefaultSelectivityModule = "6EP4438-7EB00-3DX0"
                },
                new Psu8600SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(20.0, Unit.Ampere),
                        ValueWithUnit.Create(60.0, Unit.Ampere), Boundary.Closed),
                    ConsumerCount = new RangeBoundary<int>(0, 999, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(0.5, Unit.Ampere),
                        ValueWithUnit.Create(2.5, Unit.Ampere), Boundary.Closed),
                    SelectivityOutputCurrent = ValueWithUnit.Create(2.5, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(8, Unit.Number),
                    DefaultSelectivityModule = "6EP4436-8XB00-0DY0"
                },
                new Psu8600SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(20.0, Unit.Ampere),
                        ValueWithUnit.Create(60.0, Unit.Ampere), Boundary.Closed),
                    ConsumerCount = new RangeBoundary<int>(0, 999, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(0.5, Unit.Ampere),
                        ValueWithUnit.Create(5.0, Unit.Ampere), Boundary.LeftOpen),
                    SelectivityOutputCurrent = ValueWithUnit.Create(5.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP4436-8XB00-0CY0"
                },
                new Psu8600SelectivityModuleCondition
                {
                    PowerSupplyCurrent = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(20.0, Unit.Ampere),
                        ValueWithUnit.Create(60.0, Unit.Ampere), Boundary.Closed),
                    ConsumerCount = new RangeBoundary<int>(0, 999, Boundary.Closed),
                    ConsumerCurrentConsumption = new RangeBoundary<ValueWithUnit>(ValueWithUnit.Create(0.5, Unit.Ampere),
                        ValueWithUnit.Create(60.0, Unit.Ampere), Boundary.LeftOpen),
                    SelectivityOutputCurrent = ValueWithUnit.Create(10.0, Unit.Ampere),
                    SelectivityOutputsCount = ValueWithUnit.Create(4, Unit.Number),
                    DefaultSelectivityModule = "6EP4437-8XB00-0CY0"
                }
            };

        /// <summary>
        /// Empty list: any lookup against it finds no condition, so callers must handle an empty
        /// result.
        /// </summary>
        internal static readonly IEnumerable<SelectivityModuleCondition> FallbackSelectivityModuleConditions =
            new List<SelectivityModuleCondition>();
    }
}
