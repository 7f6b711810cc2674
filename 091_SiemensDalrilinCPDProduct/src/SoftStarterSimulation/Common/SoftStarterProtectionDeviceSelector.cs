/*
 * Builds the list of short circuit protection options offered for a soft starter feeder, picking
 * the IEC or UL path from the feeder's standard. Each path keeps either fuse options or full motor
 * protector options, depending on the feeder's protection type. Each path then maps every option
 * to a feeder protection record and drops any record whose article number came out empty. Full
 * motor protector article numbers are resolved by looking up catalogue candidates and choosing the
 * smallest-rated one that passes the current and breaking capacity checks. The results are lazy
 * sequences, so those lookups run, and UsedConnectionType is updated, only when the caller
 * enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Interfaces;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;
using STS_3RW.Model;
using STS_3RW.Model.Enums;
using STS_3RW.Model.FeederComponents;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Models;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common
{
    public class SoftStarterProtectionDeviceSelector
    {
        private const string m_StrContactTechnicalNotice = "Report_ContactTechnical_Notice";
        private const string CircuitBreaker3VaSeries = "3VA";
        private const string CircuitBreaker3RvSeries = "3RV";
        private readonly ICpdServiceContainer m_ServiceContainer;

        /// <summary>
        /// This one helper instance, built with the IEC fuse device type, supplies the device types
        /// for both the IEC and the UL paths.
        /// </summary>
        private readonly SoftStarterFeederComponentsHelper m_SoftStarterFeederComponentsHelper = new(CpdDeviceTypes.FuseIec);

        /// <summary>
        /// Starts as the feeder's connection type. Each full motor protector lookup that finds a
        /// device overwrites it, so after enumeration it holds the value from the last such match.
        /// </summary>
        public ConnectionType UsedConnectionType { get; private set; }

        public SoftStarterProtectionDeviceSelector(ICpdServiceContainer serviceContainer)
        {
            m_ServiceContainer = serviceContainer;
        }

        public IEnumerable<ISoftStarterFeederProtection> PrepareProtectionOptionsList(ICpdFeeder feeder, ISoftStarterSelection softStarterSelection, ICpdInfeed cpdInfeed)
        {
            UsedConnectionType = feeder.ConnectionType;

            // Any coordination type other than CoordType1 maps to Type2.
            var coordinationType = feeder.CoordinationType == CpdCoordinationType.CoordType1 ? STS_3RW.Model.CoordinationType.Type1 : STS_3RW.Model.CoordinationType.Type2;

            return feeder.Standard == ElectricalStandard.IEC
                ? IecProtectionOptions(feeder, softStarterSelection.GetIecProtectionOptions(coordinationType), cpdInfeed)
                : UlProtectionOptions(feeder, softStarterSelection, cpdInfeed);
        }

        private IEnumerable<IecSoftStarterFeederProtection> IecProtectionOptions(ICpdFeeder feeder, IecProtectionOptions protectionOptions, ICpdInfeed cpdInfeed)
        {
            // The filtered options are materialised first, but the Select and Where after them are
            // deferred.
            return (feeder.ProtectionType == ProtectionType.Fused
                ? protectionOptions.Options.Where(IsValidFuseProtectionOption).ToList()
                : protectionOptions.Options.Where(IsValidCircuitBreakerProtectionOption).ToList())
            .Select(protectionOption => new IecSoftStarterFeederProtection()
            {
                ProtectionDevice = new SoftStarterFeederComponent()
                {
                    ArticleNumber = protectionOption.Device.ProtectionDeviceType == ProtectionDeviceType.FullMotorProtector ? GetFullMotorStarterProtectorArticleNumber(protectionOption, feeder, cpdInfeed) : SoftStarterFeederComponentsHelper.GetArticleNumber(feeder.Standard, protectionOption.Device.ArticleNumber),
                    DeviceType = m_SoftStarterFeederComponentsHelper.GetShortCircuitProtectionDeviceType(protectionOption.Device.ProtectionDeviceType, protectionOption.Device.ArticleNumber),
                    Description = SoftStarterFeederComponentsHelper.GetFeederComponentDescription(protectionOption.Device.ProtectionDeviceType),
                    OrderCount = protectionOption.Device.ProtectionDeviceType == ProtectionDeviceType.FullMotorProtector ? protectionOption.Count : 3 * protectionOption.Count
                },
                SemiConductorFuse = protectionOption.SemiConductorFuse != null
                    ? new SoftStarterFeederComponent()
                    {
                        ArticleNumber = SoftStarterFeederComponentsHelper.GetArticleNumber(feeder.Standard, protectionOption.SemiConductorFuse?.ArticleNumber),
                        DeviceType = m_SoftStarterFeederComponentsHelper.GetShortCircuitProtectionDeviceType(protectionOption.SemiConductorFuse.ProtectionDeviceType, protectionOption.Device.ArticleNumber),
                        Description = SoftStarterFeederComponentsHelper.GetFeederComponentDescription(protectionOption.SemiConductorFuse.ProtectionDeviceType),
                        OrderCount = 3 * protectionOption.SemiConductorFuseCount
                    }
                    : null,
                ShortCircuitCapacity = protectionOption.Iq
            }).Where(o => !o.ProtectionDevice.ArticleNumber.Equals(string.Empty));
        }

        private string GetFullMotorStarterProtectorArticleNumber(IProtectionOption protectionOption, ICpdFeeder feeder, ICpdInfeed cpdInfeed)
        {
            // Keeps the text before the first "/" and trims it, and then the first space-separated
            // token becomes the search prefix. For example, "ABC 12 / DEF" gives articleNumber
            // "ABC 12" and prefix "ABC", which searches the pattern "^ABC.*".
            string articleNumber = protectionOption.Device.ArticleNumber.Split("/").FirstOrDefault()?.Trim();

            string firstPartOfArticleNumber = articleNumber?.Split(" ")?.FirstOrDefault();
            if (firstPartOfArticleNumber == null)
            {
                return null;
            }

            var circuitBreakerProvider = new CircuitBreakerProvider($"^{firstPartOfArticleNumber}.*", m_ServiceContainer.Backend);

            var controlSupplyVoltageType = feeder.ControlSupplyVoltage.VoltageType == VoltageType.Ac ? ControlSupplyVoltageType.AC : ControlSupplyVoltageType.DC;

            // A UL infeed gets UL arguments with the full-load amperes and the main circuit
            // nominal voltage. Any other infeed gets IEC arguments with the load current.
            IDeviceSelectorInputArgs inputArgs = cpdInfeed is IInfeedUl cpdInfeedUl
                ? new UlDeviceSelectorInputArgs { CurrentFla = feeder.AssociatedLoad.Current.GetDouble(Unit.Ampere), UlMainCircuitVoltage = cpdInfeedUl.ElectricalNet.NominalVoltage }
                : new IecDeviceSelectorInputArgs { Current = feeder.AssociatedLoad.Current.AsDouble() };
            inputArgs.ConnectionType = feeder.ConnectionType;
            inputArgs.CoordinationType = feeder.CoordinationType;
            inputArgs.ControlCircuitVoltage = feeder.ControlSupplyVoltage.Maximum.AsDouble();
            inputArgs.ControlCircuitVoltageType = controlSupplyVoltageType;
            inputArgs.Power = feeder.AssociatedLoad.Power.AsDouble();
            inputArgs.Frequency = feeder.AssociatedLoad.ElectricalNet.Frequency.AsInt();

            // Sorts the candidates by rated current in ascending order and takes the first that
            // passes both the rated current check and the breaking capacity check, which is the
            // lowest-rated device that qualifies.
            var devices = circuitBreakerProvider.ComplementMlfb(inputArgs).OrderBy(a => RatedCurrentOfProtectionDevice(a.ArticleMlfb, feeder)).FirstOrDefault(a => IsRatedCurrentValid(a.ArticleMlfb, protectionOption, feeder) && GetMspShortCircuitBreakingCapacityFromPmdDataValueWithUnit(cpdInfeed, a.ArticleMlfb, protectionOption.Iq));

            if (devices == null)
            {
                // When no candidate qualifies, a 3VA article number is still offered as it is
                // (matched case-insensitively). Any other number becomes empty, so the caller's
                // filter removes it.
                return articleNumber.StartsWith(CircuitBreaker3VaSeries, StringComparison.InvariantCultureIgnoreCase)
                    ? articleNumber
                    : string.Empty;
            }

            // Records the matched device's main circuit connection type for the caller to read
            // after enumeration.
            UsedConnectionType = devices.ConnectionTypeMainCircuit;
            return devices.ArticleMlfb;
        }

        private IEnumerable<UlSoftStarterFeederProtection> UlProtectionOptions(ICpdFeeder feeder, ISoftStarterSelection softStarterSelection, ICpdInfeed cpdInfeed)
        {
            var options = softStarterSelection.GetUlProtectionOptions(STS_3RW.Model.SCCRType.SCCR);
            var filteredUlProtectionOptions = feeder.ProtectionType == ProtectionType.Fused
                ? options.Options.Where(IsValidFuseProtectionOption).ToList()
                : options.Options.Where(IsValidCircuitBreakerProtectionOption).ToList();

            var fuses = new List<UlProtectionOption>();

            if (feeder.ProtectionType == ProtectionType.Fused)
            {
                // Each fused option lists several fuses after its first six characters, separated
                // by commas, and each one becomes its own option that copies the count, max
                // current, Iq and SCCR type. For example, "PREFIX F1, F2" gives "F1" and "F2".
                // Article numbers shorter than six characters make the range slice throw.
                fuses.AddRange(filteredUlProtectionOptions.Select(filteredUlProtectionOption => (filteredUlProtectionOption, fuses: filteredUlProtectionOption.Device.ArticleNumber[6..].Split(',')))
                    .SelectMany(a => a.fuses, (a, fuse) => new UlProtectionOption
                    {
                        Device = new ProtectionDevice
                        {
                            ArticleNumber = fuse.Trim(),
                            ProtectionDeviceType = a.filteredUlProtectionOption.Device.ProtectionDeviceType
                        },
                        Count = a.filteredUlProtectionOption.Count,
                        MaxCurrent = a.filteredUlProtectionOption.MaxCurrent,
                        Iq = a.filteredUlProtectionOption.Iq,
                        SccrType = a.filteredUlProtectionOption.SccrType
                    }));
            }
            else
            {
                fuses = filteredUlProtectionOptions;
            }

            return fuses.Select(protectionOption => new UlSoftStarterFeederProtection()
            {
                ProtectionDevice = new SoftStarterFeederComponent()
                {
                    ArticleNumber = protectionOption.Device.ProtectionDeviceType == ProtectionDeviceType.FullMotorProtector ? GetFullMotorStarterProtectorArticleNumber(protectionOption, feeder, cpdInfeed) : protectionOption.Device.ArticleNumber,
                    DeviceType = m_SoftStarterFeederComponentsHelper.GetShortCircuitProtectionDeviceType(protectionOption.Device.ProtectionDeviceType, protectionOption.Device.ArticleNumber),
                    Description = SoftStarterFeederComponentsHelper.GetFeederComponentDescription(protectionOption.Device.ProtectionDeviceType),
                    OrderCount = protectionOption.Device.ProtectionDeviceType == ProtectionDeviceType.FullMotorProtector ? protectionOption.Count : 3 * protectionOption.Count
                },
                MaxCurrent = protectionOption.MaxCurrent,
                ShortCircuitCapacity = protectionOption.Iq
            }).Where(o => !o.ProtectionDevice.ArticleNumber.Equals(string.Empty)).Distinct(new SoftStarterFeederProtectionEqualityComparer());
        }

        /// <summary>
        /// Only full motor protectors count as circuit breaker options.
        /// </summary>
        private static bool IsValidCircuitBreakerProtectionOption(IProtectionOption arg)
        {
            return IsProtectionDeviceArticleNumberValid(arg) &&
                   arg.Device.ProtectionDeviceType == ProtectionDeviceType.FullMotorProtector;
        }

        private static bool IsValidFuseProtectionOption(IProtectionOption arg)
        {
            return IsProtectionDeviceArticleNumberValid(arg) &&
                   arg.Device.ProtectionDeviceType is ProtectionDeviceType.Fuse or ProtectionDeviceType.Fuse;
        }

        private static bool IsProtectionDeviceArticleNumberValid(IProtectionOption arg)
        {
            // Rejects the contact-technical-notice placeholder and any null or empty article
            // number.
            return !arg.Device.ArticleNumber.Equals(m_StrContactTechnicalNotice) &&
                   !string.IsNullOrEmpty(arg.Device.ArticleNumber);
        }

        private bool IsRatedCurrentValid(string articleNumber, IProtectionOption protectionOption, ICpdFeeder cpdFeeder)
        {
            // IEC feeders skip the rated current check.
            if (cpdFeeder is IFeederIec)
            {
                return true;
            }

            // Options that are not UL options give a ceiling of 0, which fails every positive
            // rating.
            var maxCurrent = (protectionOption as UlProtectionOption)?.MaxCurrent ?? 0;

            double ratedCurrent = RatedCurrentOfProtectionDevice(articleNumber, cpdFeeder);

            if (cpdFeeder?.AssociatedLoad is not ElectricalLoadUlModel loadModel)
            {
                return false;
            }

            // The load current is the larger of FLC and FLA, and the rating must lie between it
            // and the option's max current. For example, with FLC 10, FLA 12 and max 20, a 16 A
            // rating passes and a 25 A rating fails.
            var loadCurrent = Math.Max(loadModel.CurrentFlc.GetDouble(Unit.Ampere), loadModel.CurrentFla.GetDouble(Unit.Ampere));
            return ratedCurrent <= maxCurrent && ratedCurrent >= loadCurrent;
        }

        private static double RatedCurrentOfProtectionDevice(string articleNumber, ICpdFeeder cpdFeeder)
        {
            var deviceData = GetBaseDeviceData(articleNumber);
            // This prefix check is case-sensitive, and every article number not starting with 3VA
            // is treated as the 3RV group.
            var productGroup = articleNumber.StartsWith(CircuitBreaker3VaSeries) ? PmdProductGroup.Pmd3VA : PmdProductGroup.Pmd3RV;
            // The rating is looked up at the cabinet's internal air temperature in whole degrees
            // Celsius.
            var temperature = cpdFeeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);

            return deviceData.GetRatedCurrent(productGroup, articleNumber, temperature, false);
        }

        private static bool GetMspShortCircuitBreakingCapacityFromPmdDataValueWithUnit(ICpdInfeed cpdInfeed, string articleNumber, double softStarterCombinationBreakingCapacity)
        {
            // IEC infeeds skip the breaking capacity check. Any other infeed is cast to the UL
            // interface.
            if (cpdInfeed is IInfeedIec)
            {
                return true;
            }

            var cpdInfeedUl = (IInfeedUl)cpdInfeed;
            // Compares the device's UL breaking capacity at the net's nominal voltage with the
            // combination's Iq scaled by 1000, so an Iq of 65 requires at least 65000. A device
            // without catalogue data counts as 0.
            return (GetBaseDeviceData(articleNumber)?.GetBreakingCapacityUl(articleNumber, cpdInfeedUl.ElectricalNet.NominalVoltage) ?? 0) >= (softStarterCombinationBreakingCapacity * 1000);
        }

        private static BaseDeviceData GetBaseDeviceData(string articleNumber)
        {
            // Prefix matching is case-sensitive, and an article number of any other series yields
            // null.
            if (articleNumber.StartsWith(CircuitBreaker3VaSeries))
            {
                return new DeviceData3VA();
            }
            else if (articleNumber.StartsWith(CircuitBreaker3RvSeries))
            {
                return new DeviceData3RV();
            }

            return null;
        }
    }
}
