namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;

using System;
using System.Collections.Generic;

/// <summary>
/// Contains all structure names of structures used in the Psu Assistant tab.
/// </summary>
internal struct StructureNames
{
    /// <summary>
    /// The structure name for page error.
    /// </summary>
    public const string PageError = nameof(PageError);

    /// <summary>
    /// The structure name for the PSU assistant.
    /// </summary>
    public const string PsuAssistant = "PsuAssistant";

    /// <summary>
    /// Structure names not hashed for the PowerFailureBridging.
    /// </summary>
    public readonly struct PowerFailureBridging
    {
        /// <summary>
        /// The private Base uses Name and is used by the members below. Name itself is not
        /// prefixed, and IsEditable, DcUsvRequested and DcUsvError deliberately skip Base, so they
        /// are plain top-level names.
        /// </summary>
        private const string Base = $"{Name}.";

        /// <summary>
        /// The structure name for power failure bridging.
        /// </summary>
        public const string Name = "PowerFailureBridging";

        /// <summary>
        /// The structure name for power failure bridging for PSU8600.
        /// </summary>
        public const string Name8600 = "PowerFailureBridgingPsu8600";

        /// <summary>
        /// The structure name for articles.
        /// </summary>
        public const string Units = Base + nameof(Units);

        /// <summary>
        /// The structure name for the article number.
        /// </summary>
        public const string ArticleNumber = Base + nameof(ArticleNumber);

        /// <summary>
        /// The structure name for the article count.
        /// </summary>
        public const string ArticleCount = Base + nameof(ArticleCount);

        /// <summary>
        /// The structure name for accessories.
        /// </summary>
        public const string Accessories = Base + nameof(Accessories);

        /// <summary>
        /// The structure name for the sub user selection.
        /// </summary>
        public const string SubUserSelection = Base + nameof(SubUserSelection);

        /// <summary>
        /// The structure name for the value that indicates whether the content is currently editable.
        /// </summary>
        public const string IsEditable = nameof(IsEditable);

        /// <summary>
        /// The structure name for DC UPS requested.
        /// </summary>
        public const string DcUsvRequested = nameof(DcUsvRequested);

        /// <summary>
        /// The structure name for DC UPS error.
        /// </summary>
        public const string DcUsvError = nameof(DcUsvError);

        /// <summary>
        /// Properties used in layouts and business objects and mapped manually. Exposed to external APIs (e.g. AVS export).
        /// </summary>
        public readonly struct Properties
        {
            /// <summary>
            /// This Base nests under PowerFailureBridging.Name, giving names such as
            /// "PowerFailureBridging.Properties.BufferTime".
            /// </summary>
            private const string Base = $"{PowerFailureBridging.Name}.{nameof(Properties)}.";

            /// <summary>
            /// The structure name for the ambient temperature property.
            /// </summary>
            public const string AmbientTemperature = Base + nameof(AmbientTemperature);

            /// <summary>
            /// The structure name for the buffer time property.
            /// </summary>
            public const string BufferTime = Base + nameof(BufferTime);

            /// <summary>
            /// The structure name for the communication property.
            /// </summary>
            public const string Communication = Base + nameof(Communication);

            /// <summary>
            /// The structure name for the load current property.
            /// </summary>
            public const string LoadCurrent = Base + nameof(LoadCurrent);

            /// <summary>
            /// The structure name for the minimal buffer voltage property.
            /// </summary>
            public const string MinimalBufferVoltage = Base + nameof(MinimalBufferVoltage);

            /// <summary>
            /// The structure name for the target lifetime property.
            /// </summary>
            public const string TargetLifetime = Base + nameof(TargetLifetime);

            /// <summary>
            /// The structure name for the configuration type property.
            /// </summary>
            public const string ConfigurationType = Base + nameof(ConfigurationType);

            /// <summary>
            /// The structure name for the configured buffer time property.
            /// </summary>
            public const string ConfiguredBufferTime = Base + nameof(ConfiguredBufferTime);

            /// <summary>
            /// The structure name for the configured recharge time property.
            /// </summary>
            public const string ConfiguredRechargeTime = Base + nameof(ConfiguredRechargeTime);

            /// <summary>
            /// Gets all mappings of "Ups" business object properties and their corresponding structure names for PowerFailureBridging.
            /// </summary>
            /// <returns>The enumeration.</returns>
            public static IEnumerable<Tuple<string, string>> GetPropertyMappingsAll()
            {
                // no values for any aging simulation
                yield return Tuple.Create("UpsProperties.AmbientTemperature", AmbientTemperature);
                // Each tuple pairs a business-object property path (Item1) with its structure name
                // (Item2). The comment on this struct says these names are exposed externally, so
                // changing a string also changes what those consumers see.
                yield return Tuple.Create("UpsProperties.BufferTime", BufferTime);
                // The list order is the order the mappings are yielded.
                yield return Tuple.Create("UpsProperties.Communication", Communication);
                // The "UpsProperties." prefix on the first element is not derived from any
                // constant here, so it must be kept in step with the business object by hand.
                yield return Tuple.Create("UpsProperties.LoadCurrent", LoadCurrent);
                // The six mappings above this point are the ones shared with
                // GetSelectionPropertyMappings.
                yield return Tuple.Create("UpsProperties.MinimalBufferVoltage", MinimalBufferVoltage);
                // Any mapping added to the shared group here must also be added to
                // GetSelectionPropertyMappings, or the two lists drift apart.
                yield return Tuple.Create("UpsProperties.TargetLifetime", TargetLifetime);

                // Only Aging Simulation
                yield return Tuple.Create("UpsProperties.ConfigurationType", ConfigurationType);
                // The configuration-type, buffer-time and recharge-time entries appear only in the
                // full list, not in the selection mappings.
                yield return Tuple.Create("UpsProperties.ConfiguredBufferTime", ConfiguredBufferTime);
                // The iterator yields nine tuples in total, and each call creates new Tuple
                // instances.
                yield return Tuple.Create("UpsProperties.ConfiguredRechargeTime", ConfiguredRechargeTime);
            }

            /// <summary>
            /// Gets all properties for selection model mapping.
            /// </summary>
            /// <returns>The enumeration.</returns>
            public static IEnumerable<Tuple<string, string>> GetSelectionPropertyMappings()
            {
                // no values for any aging simulation
                yield return Tuple.Create("UpsProperties.AmbientTemperature", AmbientTemperature);
                // This is the same pairing as in GetPropertyMappingsAll.
                yield return Tuple.Create("UpsProperties.BufferTime", BufferTime);
                // The selection mapping is a prefix of the full list: the first six entries in the
                // same order.
                yield return Tuple.Create("UpsProperties.Communication", Communication);
                // These strings are duplicated from the full list, so an edit in one place has to
                // be repeated in the other.
                yield return Tuple.Create("UpsProperties.LoadCurrent", LoadCurrent);
                // The property path and the structure name must stay paired exactly as in the full
                // list.
                yield return Tuple.Create("UpsProperties.MinimalBufferVoltage", MinimalBufferVoltage);
                // The iterator stops after six tuples; the three entries specific to the full list
                // are left out.
                yield return Tuple.Create("UpsProperties.TargetLifetime", TargetLifetime);
            }
        }

        /// <summary>
        /// References an article for a power failure bridging module.
        /// </summary>
        public readonly struct Buf860Articles
        {
            /// <summary>
            /// This gives "PowerFailureBridging.Buf860Articles.Units".
            /// </summary>
            private const string Base = $"{PowerFailureBridging.Name}.{nameof(Buf860Articles)}.";

            /// <summary>
            /// The name of the structure containing the units for one article.
            /// </summary>
            public const string Units = Base + nameof(Units);
        }

        /// <summary>
        /// References an article for a power failure bridging module.
        /// </summary>
        public readonly struct Ups8600Articles
        {
            /// <summary>
            /// This gives "PowerFailureBridging.Ups8600Articles.Units". It is nested under Name,
            /// not under Name8600.
            /// </summary>
            private const string Base = $"{PowerFailureBridging.Name}.{nameof(Ups8600Articles)}.";

            /// <summary>
            /// The name of the structure containing the units for one article.
            /// </summary>
            public const string Units = Base + nameof(Units);
        }

        /// <summary>
        /// References an article of a power failure bridging module.
        /// </summary>
        public readonly struct UpsArticles
        {
            /// <summary>
            /// This gives "PowerFailureBridging.UpsArticles.Units".
            /// </summary>
            private const string Base = $"{PowerFailureBridging.Name}.{nameof(UpsArticles)}.";

            /// <summary>
            /// The name of the structure containing the units for one article.
            /// </summary>
            public const string Units = Base + nameof(Units);
        }
    }

    /// <summary>
    /// References an evolution module.
    /// </summary>
    public readonly struct CnxExtensionModules
    {
        /// <summary>
        /// Members built on Base read "CnxExtensionModules.Units" and so on.
        /// </summary>
        private const string Base = $"{Name}.";

        /// <summary>
        /// The structure name for factory selection.
        /// </summary>
        public const string Name = "CnxExtensionModules";

        /// <summary>
        /// The structure name for article.
        /// </summary>
        public const string Units = Base + nameof(Units);

        /// <summary>
        /// The structure name for the module count of evolution modules for the 'PSU-Consumers' that must be added to the cart.
        /// </summary>
        public const string PsuConsumersUnits = Base + nameof(PsuConsumersUnits);

        /// <summary>
        /// The structure name for the maximum module count of evolution modules.
        /// </summary>
        public const string MaxExtensionModules = Base + nameof(MaxExtensionModules);
    }

    /// <summary>
    /// References a consumer.
    /// </summary>
    public readonly struct Consumer
    {
        /// <summary>
        /// The prefix comes from the type name "Consumer", while Name is "Consumers". Members
        /// therefore read "Consumer.AssignToPsu", not "Consumers.AssignToPsu".
        /// </summary>
        private const string Base = $"{nameof(Consumer)}.";

        /// <summary>
        /// The structure name for consumer.
        /// </summary>
        public const string Name = "Consumers";

        /// <summary>
        /// The structure name for placing the consumer in the cart.
        /// </summary>
        public const string AssignToPsu = Base + nameof(AssignToPsu);

        /// <summary>
        /// The structure name for assigning the selective hedging to the consumer.
        /// Hide it, if the business object (TestElectricalLoad) sets the IsSelectiveHedging to true.
        /// </summary>
        public const string SelectiveHedgingAssignment = Base + nameof(SelectiveHedgingAssignment);

        /// <summary>
        /// The structure name for the consumer business object.
        /// </summary>
        public const string BusinessObject = Base + nameof(BusinessObject);

        /// <summary>
        /// The structure name for a second consumer structure list with sub consumers.
        /// </summary>
        public const string SubConsumers = Base + nameof(SubConsumers);

        /// <summary>
        /// The structure name for the string representation of the current consumption.
        /// </summary>
        public const string CurrentConsumption = Base + nameof(CurrentConsumption);

        /// <summary>
        /// The structure name for the string representation of the max. current consumption.
        /// </summary>
        public const string CurrentConsumptionMax = Base + nameof(CurrentConsumptionMax);

        /// <summary>
        /// The structure name for the consumer x enabled.
        /// </summary>
        public const string ConsumerUsable = Base + nameof(ConsumerUsable);

        /// <summary>
        /// The structure name for the consumer can assign to PSU.
        /// </summary>
        public const string CanAssignToPsu = Base + nameof(CanAssignToPsu);
    }

    /// <summary>
    /// References a consumer list structure.
    /// </summary>
    public readonly struct Consumers
    {
        /// <summary>
        /// The structure name for consumers.
        /// </summary>
        public const string Name = "Consumers";

        /// <summary>
        /// The structure name for the concurrency factor.
        /// </summary>
        public const string ConcurrencyFactor = "Dc24VoltConcurrencyFactor";

        /// <summary>
        /// The structure name for the consumer list.
        /// </summary>
        public const string ConsumerList = "ConsumerList";

        /// <summary>
        /// The structure name for the string representation of the current consumption.
        /// </summary>
        public const string CurrentConsumption = "CurrentConsumption";

        /// <summary>
        /// The structure name for the string representation of the current consumption sum.
        /// </summary>
        public const string CurrentConsumptionSum = "CurrentConsumptionSum";

        /// <summary>
        /// The structure name for the string representation of the current consumption max value.
        /// </summary>
        public const string CurrentConsumptionMax = "CurrentConsumptionMax";

        /// <summary>
        /// The structure name for the string representation of the current consumption max value sum.
        /// </summary>
        public const string CurrentConsumptionMaxSum = "CurrentConsumptionMaxSum";

        /// <summary>
        /// The structure name for the concurrency factor text.
        /// </summary>
        public const string ConcurrencyFactorText = "ConcurrencyFactorText";

        /// <summary>
        /// The structure name for the current consumption sum with concurrency factor.
        /// </summary>
        public const string CurrentConsumptionWithConcurrencyFactorSum = "CurrentConsumptionWithConcurrencyFactorSum";

        /// <summary>
        /// The structure name for the consumption error.
        /// </summary>
        public const string ConsumptionError = "ConsumptionError";

        /// <summary>
        /// The structure name for the max consumption reached error.
        /// </summary>
        public const string MaxConsumptionReachedError = "MaxConsumptionReachedError";

        /// <summary>
        /// The structure name for show PS upgrade PmPsu2510.
        /// </summary>
        public const string ShowPsuUpgrade = "ShowPsuUpgrade";

        /// <summary>
        /// The structure name for the proposed PS upgrade PmPsu2510.
        /// </summary>
        public const string ProposedPsuUpgrade = "ProposedPsuUpgrade";

        /// <summary>
        /// The structure name for the Reserve.
        /// </summary>
        public const string Reserve = "Reserve";

        /// <summary>
        /// The structure name for the total consumption plus reserve.
        /// </summary>
        public const string TotalConsumptionPlusReserve = "TotalConsumptionPlusReserve";

        /// <summary>
        /// The structure name for the total consumption plus reserve string.
        /// </summary>
        public const string TotalConsumptionPlusReserveString = "TotalConsumptionPlusReserveString";

        /// <summary>
        /// The structure name for the information disclaimer.
        /// </summary>
        public const string InformationDisclaimer = "InformationDisclaimer";
    }

    /// <summary>
    /// References default values.
    /// </summary>
    public readonly struct DefaultValues
    {
        /// <summary>
        /// The default concurrency factor.
        /// </summary>
        public const string ConcurrencyFactor = "ConcurrencyFactor.100";

        /// <summary>
        /// The default value of the consumption sum.
        /// </summary>
        public const string ConsumptionSum = "0.0";
    }

    /// <summary>
    /// References an evolution module for consumers.
    /// </summary>
    public readonly struct ModuleConsumersUnit
    {
        /// <summary>
        /// This gives "ModuleConsumersUnit.ArticleNumber" and "ModuleConsumersUnit.UseTreeId".
        /// </summary>
        private const string Base = $"{nameof(ModuleConsumersUnit)}.";

        /// <summary>
        /// The structure name for the article number.
        /// </summary>
        public const string ArticleNumber = Base + nameof(ArticleNumber);

        /// <summary>
        /// The structure name for the 'UseTreeId'.
        /// </summary>
        public const string UseTreeId = Base + nameof(UseTreeId);
    }

    /// <summary>
    /// References a power supply list structure.
    /// </summary>
    public readonly struct PowerSupplies
    {
        /// <summary>
        /// The structure name for power supplies list.
        /// </summary>
        public const string Name = "PowerSupplies";

        /// <summary>
        /// The structure name for the text with information for the power supply.
        /// </summary>
        public const string Information = "Information";

        /// <summary>
        /// The structure name for the selected power supply.
        /// </summary>
        public const string SelectedPowerSupply = "SelectedPowerSupply";

        /// <summary>
        /// The structure name for the available power supplies.
        /// </summary>
        public const string AvailablePowerSupplies = "AvailablePowerSupplies";

        /// <summary>
        /// The structure name for the any changed that triggers warning when changing power supply.
        /// </summary>
        public const string AnyChangedThatTriggersWarningWhenChangingPowerSupply = "AnyChangedThatTriggersWarningWhenChangingPowerSupply";

        /// <summary>
        /// The structure name for the no valid power supply warning.
        /// </summary>
        public const string NoValidPowerSupplyWarning = "NoValidPowerSupplyWarning";

        /// <summary>
        /// The structure name for the total consumption plus reserve string.
        /// </summary>
        public const string TotalConsumptionPlusReserveString = "TotalConsumptionPlusReserveString";

        /// <summary>
        /// The structure name for the information disclaimer for 48v power supplies.
        /// </summary>
        public const string InformationDisclaimer48V = "InformationDisclaimer48V";

        /// <summary>
        /// The structures from the buffer module unit structure list.
        /// </summary>
        public readonly struct BufferModules
        {
            /// <summary>
            /// The structure name for the buffer modules name.
            /// </summary>
            public const string BufferModulesName = "BufferModulesName";

            /// <summary>
            /// The structure name for the buffer time in seconds.
            /// </summary>
            public const string BufferTimeInSeconds = "BufferTimeInSeconds";

            /// <summary>
            /// The structure name for the buffer module items.
            /// </summary>
            public const string BufferModuleItems = "BufferModuleItems";

            /// <summary>
            /// The structure name for the buffer load.
            /// </summary>
            public const string BufferLoad = "BufferLoad";

            /// <summary>
            /// The structure name for the article count buffer modules.
            /// </summary>
            public const string BufferModulesUnits = "BufferModulesUnits";

            /// <summary>
            /// The structure name for the high cost disclaimer.
            /// </summary>
            public const string HighCostDisclaimer = "HighCostDisclaimer";

            /// <summary>
            /// The structure name for the buffer time sum text.
            /// </summary>
            public const string BufferTimeSumText = "BufferTimeSumText";
        }
    }

    /// <summary>
    /// References an article of a redundancy module.
    /// </summary>
    public readonly struct Redundancy
    {
        /// <summary>
        /// Only Units, RedundancyRequested, ImagesWithDescription and RedundancyModuleList carry
        /// the "Redundancy." prefix. The filter, MLFB and count names are unprefixed.
        /// </summary>
        private const string Base = $"{Name}.";

        /// <summary>
        /// The structure name for the redundancy.
        /// </summary>
        public const string Name = nameof(Redundancy);

        /// <summary>
        /// The name of the structure containing the units for one article.
        /// </summary>
        public const string Units = Base + nameof(Units);

        /// <summary>
        /// The name of the structure containing the filter (e.g.).
        /// </summary>
        public const string RedundancyFilter = nameof(RedundancyFilter);

        /// <summary>
        /// The structure name for redundancy requested.
        /// </summary>
        public const string RedundancyRequested = Base + nameof(RedundancyRequested);

        /// <summary>
        /// The structure name for images with description.
        /// </summary>
        public const string ImagesWithDescription = Base + nameof(ImagesWithDescription);

        /// <summary>
        /// The structure name for redundancy module mlfb.
        /// </summary>
        public const string RedundancyModuleMlfb = nameof(RedundancyModuleMlfb);

        /// <summary>
        /// The structure name for redundancy module count.
        /// </summary>
        public const string RedundancyModuleCount = nameof(RedundancyModuleCount);

        /// <summary>
        /// The structure name for the redundancy module list.
        /// </summary>
        public const string RedundancyModuleList = Base + nameof(RedundancyModuleList);
    }

    /// <summary>
    /// References the result text structure.
    /// </summary>
    public readonly struct Result
    {
        /// <summary>
        /// The structure name for the result.
        /// </summary>
        public const string Name = nameof(Result);

        /// <summary>
        /// The structure name for the selected power supply information name.
        /// </summary>
        public const string SelectedPowerSupply = nameof(SelectedPowerSupply);
    }

    /// <summary>
    /// References an warning message.
    /// </summary>
    public readonly struct SelectiveHedging
    {
        /// <summary>
        /// Error does not use this Base; it is the plain "SelectivityError".
        /// </summary>
        private const string Base = $"{nameof(SelectiveHedging)}.";

        /// <summary>
        /// The structure name for an selectivity error.
        /// </summary>
        public const string Error = "SelectivityError";
    }

    /// <summary>
    /// References an article of a factory selection module.
    /// </summary>
    public readonly struct SelectivityModules
    {
        /// <summary>
        /// This gives "SelectivityModules.Units" and "SelectivityModules.SelectivityModulesFilter".
        /// </summary>
        private const string Base = $"{Name}.";

        /// <summary>
        /// The structure name for factory selection.
        /// </summary>
        public const string Name = nameof(SelectivityModules);

        /// <summary>
        /// The name of the structure containing the units for one article.
        /// </summary>
        public const string Units = Base + nameof(Units);

        /// <summary>
        /// The name of the structure containing the filter (e.g. SelectivityModules48VFilter).
        /// </summary>
        public const string SelectivityModulesFilter = Base + nameof(SelectivityModulesFilter);

        /// <summary>
        /// Structures containing information about the state of the consumer.
        /// </summary>
        public readonly struct State
        {
            /// <summary>
            /// Name here resolves to the outer SelectivityModules.Name, giving
            /// "SelectivityModules.State.NotSelectivelyHedged".
            /// </summary>
            private const string Base = $"{Name}.{nameof(State)}.";

            /// <summary>
            /// The structure name for the not selectively hedged state.
            /// </summary>
            public const string NotSelectivelyHedged = Base + nameof(NotSelectivelyHedged);

            /// <summary>
            /// The structure name for the no selective protection state.
            /// </summary>
            public const string NonSelectiveProtection = Base + nameof(NonSelectiveProtection);
        }
    }

    /// <summary>
    /// References an article of a factory selection module for 48VDC power supplies.
    /// </summary>
    public readonly struct SelectivityModules48V
    {
        /// <summary>
        /// For the 48V variant, Units is "SelectivityModules48V.Units". The filter suffix is the
        /// literal "SelectivityModules48VFilter", not nameof of its constant.
        /// </summary>
        private const string Base = $"{Name}.";

        /// <summary>
        /// The structure name for 48v selectivity modules.
        /// </summary>
        public const string Name = nameof(SelectivityModules48V);

        /// <summary>
        /// The name of the structure containing the units for one article.
        /// </summary>
        public const string Units = Base + nameof(Units);

        /// <summary>
        /// The name of the structure containing the filter (e.g. SelectivityModules48VFilter).
        /// </summary>
        public const string SelectivityModulesFilter = Base + "SelectivityModules48VFilter";

        /// <summary>
        /// Structures containing information about the state of the consumer.
        /// </summary>
        public readonly struct State
        {
            /// <summary>
            /// Name resolves to SelectivityModules48V.Name, so these keys differ from the non-48V
            /// state keys only in that first segment.
            /// </summary>
            private const string Base = $"{Name}.{nameof(State)}.";

            /// <summary>
            /// The structure name for the not selectively hedged state.
            /// </summary>
            public const string NotSelectivelyHedged = Base + nameof(NotSelectivelyHedged);

            /// <summary>
            /// The structure name for the no selective protection state.
            /// </summary>
            public const string NonSelectiveProtection = Base + nameof(NonSelectiveProtection);
        }
    }

    /// <summary>
    /// References a unit structure.
    /// </summary>
    public readonly struct Unit
    {
        /// <summary>
        /// The structure name for the unit's name.
        /// </summary>
        public const string UnitName = nameof(UnitName);

        /// <summary>
        /// The structure name for the max. width.
        /// </summary>
        public const string MaxWidth = "UnitMaxWidth";
    }
}
