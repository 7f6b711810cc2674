/*
 * Builds soft starter feeder configurations from a user's soft starter selection. SelectDevices
 * filters and matches the chosen soft starter, checks the control supply voltage, then gathers and
 * resolves the needed contactors. It then asks the protection selector for protection options and
 * turns each option into one result. A failure at any stage comes back as a single result that
 * carries only a ReasonNoResult. The connection type is copied from the protection selector into a
 * field after options are prepared, and each result reads that field when it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Interfaces;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;
using DeviceType = Cyravex.Plugin.DeviceType;
using VoltageType = Cyravex.Plugin.Product.LoadFeeder.VoltageType;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Models;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation;

public class SoftStarterDeviceSelector
{
    /// <summary>
    /// Key fragment used to tell inside-delta contactor entries apart from the others.
    /// </summary>
    private const string m_StrInsideDelta = "InsideTheDelta";
    private readonly ICpdServiceContainer m_ServiceContainer;
    /// <summary>
    /// Copied from the protection selector after each PrepareProtectionOptionsList call. Results
    /// read it lazily, so they carry the value current when they are enumerated.
    /// </summary>
    private Cyravex.Plugin.Product.LoadFeeder.ConnectionType m_UsedConnectionType;
    private readonly SoftStarterProtectionDeviceSelector m_SoftStarterProtectionDeviceSelector;

    public SoftStarterDeviceSelector(ICpdServiceContainer serviceContainer)
    {
        m_ServiceContainer = serviceContainer;
        m_SoftStarterProtectionDeviceSelector = new SoftStarterProtectionDeviceSelector(m_ServiceContainer);
    }

    public IEnumerable<SoftStarterDeviceSelectionResult> SelectDevices(ICpdFeeder feeder,
        ICpdInfeed infeed,
        ISoftStarterSelection softStarterSelection,
        ISoftStarter softStarter)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => softStarterSelection);
        ArgumentValidator.AssertNotNull(() => softStarter);

        // When the load requests safety functionality, only soft starters of family "_3RW5F" stay
        // candidates; otherwise the whole collection is used.
        var filteredSoftStarters = feeder?.AssociatedLoad?.StsSimulationState.AdditionalFunctions.SafetyFunctionality == true
            ? softStarterSelection.SoftStarters.Collection.Where(s => s.Family.Equals("_3RW5F")) : softStarterSelection.SoftStarters.Collection;
        if (filteredSoftStarters.IsEmpty())
            return Enumerable.Empty<SoftStarterDeviceSelectionResult>();

        var selectedSoftStarterId = softStarter.Id.Value;
        // The user's soft starter must be among the filtered candidates. For example, choosing a
        // soft starter from another family while safety functionality is on gives an empty result
        // set, and so does an empty final article number.
        var softStarterItem = filteredSoftStarters.FirstOrDefault(s => s.Id.Value == selectedSoftStarterId);
        if (softStarterItem is null || selectedSoftStarterId is null || string.IsNullOrEmpty(softStarterSelection.FinalArticleNumber.Value))
            return Enumerable.Empty<SoftStarterDeviceSelectionResult>();

        //Control Supply Voltage Check - Making sure if there is a valid match!
        if (!IsControlSupplyVoltageSupported(feeder, softStarterSelection))
            return new List<SoftStarterDeviceSelectionResult> { new() { NoResultFailureReason = ReasonNoResult.ControlSupplyVoltageNotSupported } };

        // On success, the voltage check above also writes the matching supported voltage string
        // into the selection's ControlSupplyVoltage. The "_InsideDelta" suffix here follows the
        // feeder config, while the result's IsSoftStarterInsideDelta flag comes from the
        // selection.
        var softStarterComponent = new SoftStarterFeederComponent
        {
            DeviceType = SoftStarterFeederComponentsHelper.GetSoftStarterDeviceType(softStarterItem),
            ArticleNumber = softStarterSelection.FinalArticleNumber.Value,
            Description = softStarterItem.Description + (feeder.SoftStarterConfig.IsSoftStarterInsideDelta ? "_InsideDelta" : string.Empty),
        };

        // AreContactorsRequired repeats this line contactor check and adds the external bypass or
        // failsafe flag; contactors are gathered only if either of them holds.
        var isLineContactorRequired = IsLineContactorRequired(softStarterSelection, feeder);
        var areContactorsRequired = AreContactorsRequired(softStarterSelection, feeder);
        IEnumerable<ISoftStarterFeederComponent> supportedContactors = Enumerable.Empty<ISoftStarterFeederComponent>();
        if (areContactorsRequired)
        {
            // The list is materialised so that the emptiness check and every result use one
            // evaluation. An empty list, including one emptied because a "3TS" entry was present,
            // ends selection with ContactorsNotFound.
            supportedContactors = GetContactors(softStarterSelection.Contactors, feeder, infeed).ToList();
            if (supportedContactors.IsEmpty())
                return new List<SoftStarterDeviceSelectionResult> { new SoftStarterDeviceSelectionResult { NoResultFailureReason = ReasonNoResult.ContactorsNotFound } };
        }
        var protectorsList = m_SoftStarterProtectionDeviceSelector.PrepareProtectionOptionsList(feeder, softStarterSelection, infeed).ToList();
        // This read must follow PrepareProtectionOptionsList, because the protection selector sets
        // its connection type while preparing the options.
        m_UsedConnectionType = m_SoftStarterProtectionDeviceSelector.UsedConnectionType;
        if (!protectorsList.Any())
            return new List<SoftStarterDeviceSelectionResult>
            {
                new() { NoResultFailureReason = ReasonNoResult.ProtectorsNotAvailable }
            };

        // Produces one result per protection option, built lazily. Each enumeration creates new
        // result objects that share the same soft starter component and contactor instances, and
        // each reads m_UsedConnectionType at that moment, so enumerate before calling
        // SelectDevices again.
        return protectorsList.Select(i => GetSoftStarterDeviceSelectionResult(softStarterSelection, softStarterComponent, i, supportedContactors, isLineContactorRequired));
    }

    private SoftStarterDeviceSelectionResult GetSoftStarterDeviceSelectionResult(ISoftStarterSelection softStarterSelection,
        ISoftStarterFeederComponent softStarterComponent,
        ISoftStarterFeederProtection softStarterFeederProtection,
        IEnumerable<ISoftStarterFeederComponent> supportedContactors,
        bool isLineContactorRequired)
    {
        // ShortCircuitProtectors always holds exactly the single device of this one option.
        return new SoftStarterDeviceSelectionResult
        {
            SoftStarter = softStarterComponent,
            SoftStarterAccessories = softStarterSelection.Accessories.Items.Skip(1).Where(IsSoftStarterAccessories).ToArray(),
            ShortCircuitProtectors = new[] { softStarterFeederProtection.ProtectionDevice },
            SemiconductorFuse = softStarterFeederProtection.SemiConductorFuse,
            Contactors = supportedContactors.ToArray(),
            IsLineContactorRequired = isLineContactorRequired,
            IsSoftStarterInsideDelta = softStarterSelection.IsSelectedSoftStarterInsideDelta.Value,
            UsedConnectionType = m_UsedConnectionType,
            ShortCircuitCapacityInKa = softStarterFeederProtection.ShortCircuitCapacity,
            MaxCurrent = softStarterFeederProtection.MaxCurrent
        };
    }

    /// <summary>
    /// Returns true unless the trimmed text starts with 3RT, 3TF, 3RA, 3TS, IEC or ISO, compared
    /// case-insensitively. For example, " 3ra..." is rejected and "3RW..." is kept.
    /// </summary>
    private static bool IsSoftStarterAccessories(string arg)
    {
        var normalisedString = arg.Trim().Replace("\n", string.Empty).ToString();
        return !((arg.Trim().StartsWith("3RT", StringComparison.OrdinalIgnoreCase)) ||
                 (normalisedString.StartsWith("3TF", StringComparison.OrdinalIgnoreCase)) ||
                 (normalisedString.StartsWith("3RA", StringComparison.OrdinalIgnoreCase)) ||
                 (normalisedString.StartsWith("3TS", StringComparison.OrdinalIgnoreCase)) ||
                 (normalisedString.StartsWith("IEC", StringComparison.OrdinalIgnoreCase)) ||
                 (normalisedString.StartsWith("ISO", StringComparison.OrdinalIgnoreCase)));
    }

    private bool AreContactorsRequired(ISoftStarterSelection softStarterSelection, ICpdFeeder feeder)
    {
        var isLineContactorRequired = IsLineContactorRequired(softStarterSelection, feeder);
        // Throws if no ExternalBypassOrFailsafeOperation entry exists (First) or if its value is a
        // string that bool.Parse rejects; "True" and "false" are both accepted.
        var failSaveOperationOrExternalBypass = bool.Parse(softStarterSelection.Contactors.ItemsWithDetails
            .First(i => i.Key.Equals("ExternalBypassOrFailsafeOperation", StringComparison.Ordinal)).Value);
        return isLineContactorRequired || failSaveOperationOrExternalBypass;
    }

    /// <summary>
    /// Accepts the first supported voltage whose range contains, or whose single value equals, the
    /// control supply voltage.
    /// </summary>
    private static bool IsControlSupplyVoltageSupported(ICpdFeeder feeder, ISoftStarterSelection softStarterSelection)
    {
        // The voltage type's enum name is matched as a case-insensitive substring of each item
        // key, so only items keyed for that type are tried. The feeder's maximum control voltage
        // is the value tested.
        var vType = feeder.ControlSupplyVoltage.VoltageType.ToString();
        var controlSupply = feeder.ControlSupplyVoltage.Maximum.AsDouble();
        var supportedCtrlVoltage = GetSupportedVoltages(softStarterSelection, vType);
        foreach (var voltage in supportedCtrlVoltage)
        {
            // Runs of digits become the limits. For example, "110-230V" splits into 110 and 230,
            // so a maximum of 120 lies in range and is accepted. "24V" gives a single number,
            // which must equal the maximum exactly.
            var controlSupplyType = Regex.Split(voltage, @"\D+").Where(voltage => !string.IsNullOrEmpty(voltage)).ToList();
            if (controlSupplyType.Any())
            {
                double.TryParse(controlSupplyType[0], System.Globalization.CultureInfo.InvariantCulture, out var lowerLimit);
                // Only exactly two numbers form a range; with three or more, only the first number
                // is compared for equality.
                if (controlSupplyType.Count == 2)
                {
                    double.TryParse(controlSupplyType[1], System.Globalization.CultureInfo.InvariantCulture, out var upperLimit);
                    if (controlSupply >= lowerLimit && controlSupply <= upperLimit)
                    {
                        softStarterSelection.ControlSupplyVoltage.Value = voltage;
                        return true;
                    }
                }
                else if (lowerLimit.Equals(controlSupply))
                {
                    // Written only when the single value matches.
                    softStarterSelection.ControlSupplyVoltage.Value = voltage;
                    return true;
                }
            }
        }

        return false;
    }

    private static IEnumerable<string> GetSupportedVoltages(ISoftStarterSelection softStarterSelection, string voltageType)
    {
        return softStarterSelection.ControlSupplyVoltage.Items
            .Where(x => softStarterSelection.ControlSupplyVoltage.GetKey(x).Contains(voltageType, StringComparison.OrdinalIgnoreCase));
    }

    private IEnumerable<ISoftStarterFeederComponent> GetContactors(CpdListInputElement contactors, ICpdFeeder feeder, ICpdInfeed infeed)
    {
        // Only items whose text before " /" holds a 3RT or 3TF article in the expected position
        // survive. Keys containing "BypassOrFailsafe_Contactor" form the bypass or failsafe set,
        // and all other keys form the line set.
        var supportedContactors = contactors.ItemsWithDetails.Where(IsSupportedContactor);

        var failSaveOperationOrExternalBypass = bool.Parse(contactors.ItemsWithDetails
            .First(i => i.Key.Equals("ExternalBypassOrFailsafeOperation", StringComparison.Ordinal)).Value);

        var failSaveOperationOrExternalBypassContactors = supportedContactors.Where(c => c.Key.Contains("BypassOrFailsafe_Contactor", StringComparison.Ordinal));

        var lineContactors = supportedContactors.Where(c => !c.Key.Contains("BypassOrFailsafe_Contactor", StringComparison.Ordinal));
        var mainContactors = new List<KeyValuePair<string, string>>();
        if (failSaveOperationOrExternalBypass)
        {
            // Picks the bypass or failsafe contactors. Outside delta, or for a "_3RW5F" soft
            // starter, the whole set is used. Inside delta with external bypass operation, only
            // the inside-delta keys are used. Otherwise the line contactor's delta placement
            // decides which half is used.
            if (!feeder.SoftStarterConfig.IsSoftStarterInsideDelta ||
                feeder.SoftStarterConfig.SoftStarterIdentifier.Contains("_3RW5F", StringComparison.OrdinalIgnoreCase))
                mainContactors.AddRange(failSaveOperationOrExternalBypassContactors
                    .Where(c => c.Key.Contains("BypassOrFailsafe_Contactor", StringComparison.OrdinalIgnoreCase)));
            else if (feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions
                .ExternalBypassOperation)
                mainContactors.AddRange(failSaveOperationOrExternalBypassContactors
                    .Where(c => c.Key.Contains(m_StrInsideDelta, StringComparison.OrdinalIgnoreCase)));
            else
                mainContactors.AddRange(feeder.SoftStarterConfig.IsLineContactorInsideDelta
                    ? failSaveOperationOrExternalBypassContactors.Where(c => c.Key.Contains(m_StrInsideDelta, StringComparison.OrdinalIgnoreCase))
                    : failSaveOperationOrExternalBypassContactors.Where(c => !c.Key.Contains(m_StrInsideDelta, StringComparison.OrdinalIgnoreCase)));

            // The helper's output replaces the chosen bypass or failsafe list before any line
            // contactors are appended.
            mainContactors = SoftStarterFeederComponentsHelper
                .HandleFailsafeContctorsForVoltageAbove480(mainContactors, feeder).ToList();
        }

        // Line contactors are added in full speed reverse mode, or when the config asks for one
        // and the helper reports that no failsafe contactor is needed. Reverse mode always takes
        // the entries that are not inside-delta.
        if (feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode ||
            (feeder.SoftStarterConfig.IsLineContactorRequired &&
             !SoftStarterFeederComponentsHelper.IsFailsafeContactorRequired(feeder.AssociatedLoad, feeder)))
            mainContactors.AddRange(feeder.SoftStarterConfig.IsLineContactorInsideDelta &&
                                    !feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions
                                        .FullSpeedReverseMode
                ? lineContactors.Where(c => c.Key.Contains(m_StrInsideDelta, StringComparison.OrdinalIgnoreCase))
                : lineContactors.Where(c => !c.Key.Contains(m_StrInsideDelta, StringComparison.OrdinalIgnoreCase)));

        // A single value containing "3TS" discards every contactor, and SelectDevices then reports
        // ContactorsNotFound.
        if (!AreAllContactors3RtOr3TF(mainContactors))
            return Enumerable.Empty<ISoftStarterFeederComponent>();

        // Entries whose full article number the provider cannot complete come back null and are
        // dropped, so they do not fail the selection.
        return mainContactors
            .SelectMany(c => GetContactorMlfbs(feeder, c))
            .Where(c => c.Item1 != null)
            .Select(c => GetContactorComponent(c.Item1, c.Item2.Key, c.Item2.Value)).ToArray();
    }

    private IEnumerable<(string, KeyValuePair<string, string>)> GetContactorMlfbs(ICpdFeeder feeder, KeyValuePair<string, string> c)
    {
        // Keeps the text before " /" and strips multiplier prefixes. For example, "2 x 3RT1234 /
        // text" becomes "2 x 3RT1234", then "3RT1234". Longer leftovers keep only their last seven
        // characters for lookup. The original pair travels along to supply the description and the
        // order count.
        var rawValue = c.Value.Split(" /").FirstOrDefault();
        if (rawValue!.Contains("2 x "))
            rawValue = rawValue.Replace("2 x ", string.Empty);
        if (rawValue!.Contains("x "))
            rawValue = rawValue.Replace("x ", string.Empty);
        return new[]
        {
            (GetFullContactorMlfb(feeder,
                rawValue.Length <= 7 ? rawValue : rawValue[^7..]), c)
        };
    }

    private static ISoftStarterFeederComponent GetContactorComponent(string mlfb, string description, string rawValue)
    {
        // The order count comes from the raw text before " /". "2 x 3RT1234" has 11 characters,
        // which is more than seven, so the count is two; a bare "3RT1234" gives one.
        var realValue = rawValue.Split(" /").FirstOrDefault();
        return new SoftStarterFeederComponent
        {
            DeviceType = mlfb.StartsWith("3TF") ? DeviceType.VacuumContactor_3TF6 : DeviceType.DalrilinContactor,
            ArticleNumber = mlfb,
            OrderCount = realValue!.Length > 7 ? 2 : 1,
            Description = description
        };
    }

    private static bool AreAllContactors3RtOr3TF(List<KeyValuePair<string, string>> contactors)
    {
        return !contactors.Any(c =>
            c.Value.Contains("3TS", StringComparison.OrdinalIgnoreCase));
    }

    private static bool IsSupportedContactor(KeyValuePair<string, string> contactorItem)
    {
        // Only the text before " /" is inspected, and 3RT is tested first. A 3RT article passes
        // when its last seven characters start with "3RT", and a 3TF article passes when its last
        // five do. For example, "2 x 3RT1234" passes.
        var rawItems = contactorItem.Value.Split(" /").FirstOrDefault();
        var is3RT = rawItems!.Contains("3RT", StringComparison.OrdinalIgnoreCase);
        var is3Tf = rawItems.Contains("3TF", StringComparison.OrdinalIgnoreCase);

        if (is3RT)
        {
            return rawItems[^7..]?.StartsWith("3RT", StringComparison.OrdinalIgnoreCase) ?? false;
        }
        else if (is3Tf)
        {
            return rawItems[^5..]?.StartsWith("3TF", StringComparison.OrdinalIgnoreCase) ?? false;
        }

        return false;
    }

    private string GetFullContactorMlfb(ICpdFeeder feeder, string contactorArticleNumber)
    {
        // Pads the short article to seven characters with '.' wildcards, so "3RT12" becomes
        // "^3RT12..-....(|.|.-....)$". This matches any full number with that stem, a
        // four-character block and an optional tail. Only the first completed article number is
        // returned, or null when none matches.
        var provider = new ContactorProvider($"^{contactorArticleNumber.PadRight(7, '.')}-....(|.|.-....)$",
            m_ServiceContainer.Backend);
        // The lookup inputs come from the feeder: connection and coordination type, control
        // voltage, a DC type only for Dc and AC otherwise, load current and power, net frequency
        // and cabinet air temperature.
        IDeviceSelectorInputArgs args = new IecDeviceSelectorInputArgs
        {
            ConnectionType = feeder.ConnectionType,
            CoordinationType = feeder.CoordinationType,
            ControlCircuitVoltage = feeder.ControlSupplyVoltage.Maximum.GetDouble(Unit.Volt),
            ControlCircuitVoltageType = feeder.ControlSupplyVoltage.VoltageType == VoltageType.Dc
                ? ControlSupplyVoltageType.DC
                : ControlSupplyVoltageType.AC,
            Current = feeder.AssociatedLoad.Current.GetDouble(Unit.Ampere),
            Power = feeder.AssociatedLoad.Power.AsDouble(),
            Frequency = feeder.AssociatedLoad.ElectricalNet.Frequency.GetInt(Unit.Hertz),
            TemperatureInsidePanel = feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade)
        };
        return provider.ComplementMlfb(args).FirstOrDefault()?.ArticleMlfb;
    }

    private bool IsLineContactorRequired(ISoftStarterSelection softStarterSelection, ICpdFeeder feeder)
    {
        // True when the helper marks a line contactor as mandatory for this selection or when the
        // feeder config requests one.
        return SoftStarterFeederComponentsHelper.IsLineContactorMandatory(softStarterSelection) ||
               feeder.SoftStarterConfig.IsLineContactorRequired;
    }
}
