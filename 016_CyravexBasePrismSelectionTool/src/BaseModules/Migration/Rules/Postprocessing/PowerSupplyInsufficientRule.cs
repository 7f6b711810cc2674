/*
 * Checks whether migrated ET200_MP and S7_1500 devices have enough power supply and swaps in
 * larger supplies when they do not. When uses the same fact gates as HasNoModulesRule and queues
 * one (device, graph, source) tuple per matching device. For each tuple, Then gets a calculation
 * service for the device type and compares used against available power in each row of a
 * calculated table. It tries the Small article and then the Big one, re-checking after each
 * replacement. If power is still short, it records the error Migration.PowerSupplyNotEnough. The
 * first successful replacement for a device also records the info Migration.AddPowerSupply.
 */
using System.Data;
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

[DebuggerDisplay("Postprocessing Rule to check if the power supply fits to seleced modules")]
public class PowerSupplyInsufficientRule : BaseCreateMigrationRule
{
    /// <summary>
    /// Text ids used as the info and error keys that this rule writes to MigrationInfoManager.
    /// </summary>
    public struct PowerSupplyTextId
    {
        public const string AddPowerSupply = "Migration.AddPowerSupply";
        public const string PowerSupplyNotEnough = "Migration.PowerSupplyNotEnough";
    }

    /// <summary>
    /// Article numbers tried in order: Small first, then Big.
    /// </summary>
    public struct PowerSupplyTypes
    {
        public const string Big = "6ES7505-0RA00-0AB0";
        public const string Small = "6ES7505-0KA00-0AB0";
    }

    public PowerSupplyInsufficientRule()
    {
        RuleType = "Auto";
    }

    /// <summary>
    /// Returns true when the calculation service returns no table. Otherwise it reads each row with
    /// at least three values, taking column 1 as used power and column 2 as available power, parsed
    /// with the invariant culture; a value that does not parse stays 0. The first row where used
    /// exceeds available returns false; for example, used 12.5 and available 10 gives false.
    /// </summary>
    private bool IsPowerSupplyEnough(ICalculationService calcService, ISolutionGraph deviceGraph, Device device)
    {
        ArgumentNullException.ThrowIfNull(calcService, "calcService");
        ArgumentNullException.ThrowIfNull(device, "device");
        ArgumentNullException.ThrowIfNull(deviceGraph, "deviceGraph");

        DataTable? result = calcService.CalculateDataTable("Limist.PowerSegments", device, deviceGraph);
        if (result == null)
        {
            return true;
        }

        IEnumerable<object[]> rows = result
            .Rows.Cast<DataRow>()
            .Select(row => row.ItemArray)
            .Where(values => values.Length >= 3);

        foreach (object[]? row in rows)
        {
            double.TryParse((row[1] as CalculationResult)!.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double usedPower);
            double.TryParse((row[2] as CalculationResult)!.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double availablePower);
            if (usedPower > availablePower)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Removes the first article in the graph that belongs to the PowerSupply group and reuses its
    /// incoming slot. If there is no such slot, it uses the slot named "0" of the device's first
    /// unplugged rack. It returns quietly when no rack or slot is found, or when ProductService
    /// refuses the slot for the new article number.
    /// </summary>
    private void ReplacePowerSupply(Device device, ISolutionGraph deviceGraph, string powerSupplyMlfb, Identifiable source)
    {
        ArgumentNullException.ThrowIfNull(device, "device");
        ArgumentNullException.ThrowIfNull(deviceGraph, "deviceGraph");

        if (string.IsNullOrEmpty(powerSupplyMlfb))
        {
            throw new ArgumentNullException("powerSupplyMlfb");
        }

        Slot? slot = null;

        // Replace exisiting power supply
        Article? oldPowerSupply = deviceGraph
            .GetIdentifiables<Article>()
            .FirstOrDefault(item => ProductService.IsMemberOfArticleGroup(item.Mlfb, "PowerSupply"));

        if (oldPowerSupply is not null)
        {
            slot = oldPowerSupply.GetSlotIncoming(deviceGraph);
            deviceGraph.Remove(oldPowerSupply);
        }

        // If currently no power supply is present, add it to slot 0 of the first rack
        if (slot is null)
        {
            Rack? rack = device
                .GetArticlesUnplugged<Rack>(deviceGraph)
                .FirstOrDefault();

            if (rack is null)
            {
                return;
            }

            slot = rack.GetSlot(deviceGraph, slt => slt.Name == "0");

            if (slot is null)
            {
                return;
            }
        }

        // The new module takes over the device's IsOrder flag.
        var powerSupply = SolutionFactory.CreateModule(powerSupplyMlfb);
        powerSupply.IsOrder = device.IsOrder;
        if (!ProductService.AllowToSelectSlot(slot, powerSupply.Mlfb, true, device.DeviceTypeId, deviceGraph))
        {
            return;
        }

        slot.Add(powerSupply, deviceGraph);

        // When Then calls this twice for one device, Small and then Big, the second call finds the
        // existing AddPowerSupply entry and adds no duplicate info.
        if (MigrationInfoManager
            .InfoEntriesForIdentifiable(device, device)
            .Any(item => item.TextId == PowerSupplyTextId.AddPowerSupply))
        {
            return;
        }

        MigrationInfoManager.AddInfo(device, PowerSupplyTextId.AddPowerSupply, source);
    }

    public override void Then()
    {
        base.Then();
        foreach ((Device? device, ISolutionGraph? graph, Identifiable? source) in GetWhenResultObjects<Tuple<Device, ISolutionGraph, Identifiable>>())
        {
            if (device is null)
            {
                throw new Exception("device is not set.");
            }

            if (graph is null)
            {
                throw new Exception("graph from device is not set.");
            }

            if (source is null)
            {
                throw new Exception("source of migration is not set.");
            }

            // The target stays set across iterations and is cleared only after the loop.
            MigrationInfoManager.CurrentMigrationTarget = device;

            var deviceType = new DeviceType(device.DeviceTypeId, ProductService.GetDeviceFamily(device.DeviceTypeId));
            // A null service reaches IsPowerSupplyEnough, which throws ArgumentNullException.
            ICalculationService? calcService = CalculationServiceLocator.GetCalculationService(deviceType, ProductService);
            if (!IsPowerSupplyEnough(calcService, graph, device))
            {
                // Escalation: the check runs up to three times, with a replacement between checks,
                // so a device that is already sufficient is left unchanged.
                ReplacePowerSupply(device, graph, PowerSupplyTypes.Small, source);
                if (!IsPowerSupplyEnough(calcService, graph, device))
                {
                    // Try a larger power supply
                    ReplacePowerSupply(device, graph, PowerSupplyTypes.Big, source);
                    if (!IsPowerSupplyEnough(calcService, graph, device))
                    {
                        MigrationInfoManager.AddError(device, PowerSupplyTextId.PowerSupplyNotEnough);
                    }
                }
            }
        }

        MigrationInfoManager.CurrentMigrationTarget = null;

        FactLocator.Insert(new RulePassedFact<PowerSupplyInsufficientRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Alle Geraete migriert
        if (!FactLocator.Exists<AllDevicesMigratedFact>(this))
        {
            return false;
        }

        // Eingabeprüfung ergab keine Probleme
        if (!FactLocator.Exists<RulePassedFact<WithoutCPURule>>(this))
        {
            return false;
        }

        IEnumerable<MigrationCandidate> devices = FactLocator
            .Resolve<MigratedSolutionGraphFact>(this)
            .SelectMany(item => item.MigrationCandidates);

        foreach (MigrationCandidate? migratedAndGraph in devices)
        {
            Device? migratedDevice = migratedAndGraph
                .SolutionGraph
                .GetIdentifiables<Device>().FirstOrDefault();

            if (migratedDevice is null)
            {
                throw new MigrationException("No migrated device.");
            }

            // Skips every device whose type id is not exactly ET200_MP or S7_1500.
            if (migratedDevice.DeviceTypeId is not ("ET200_MP" or "S7_1500"))
            {
                continue;
            }

            var constraint = new RuleConstraint(new Tuple<Device, ISolutionGraph, Identifiable>(migratedDevice, migratedAndGraph.SolutionGraph, migratedAndGraph.Source), this);
            WhenResults.Add(constraint);
        }

        // With no matching device Then does not run, so the passed fact is inserted here.
        if (!WhenResults
                .Any())
        {
            FactLocator.Insert(new RulePassedFact<PowerSupplyInsufficientRule>(), this);
        }

        return WhenResults.Any();
    }
}
