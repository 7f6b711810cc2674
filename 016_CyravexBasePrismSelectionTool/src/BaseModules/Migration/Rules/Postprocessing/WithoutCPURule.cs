/*
 * Post-processes migrated devices from S7_300 or S7_400 sources. It runs only after all devices
 * are migrated and after the rule that replaces the target CPU with the user's choice has passed.
 * Any migrated graph without a CPU in its racks is retyped to ET200_MP and gets a standard
 * interface module plugged into rack slot "1". Info messages are attached to the device through
 * MigrationInfoManager.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Logging;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;

/// <summary>
/// This rule will look into all migrated devices and check, if the device still has a cpu after the migration.
/// If not the device type will be set to ET200 MP and an IM will be provided.
/// </summary>
public class WithoutCPURule : BaseCreateMigrationRule
{
    /// <summary>
    /// The rack slot name where the interface module is plugged.
    /// </summary>
    private const string InterfaceModuleSlotName = "1";

    /// <summary>
    /// Ordering: the CPU-replacement rule must have passed, and all devices must be migrated, so
    /// the check sees each graph in its final state.
    /// </summary>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        if (!FactLocator.Exists<RulePassedFact<ReplaceTargetCpuWithUserChoiceRule>>(this))
        {
            return false;
        }

        return FactLocator.Exists<AllDevicesMigratedFact>(this);
    }

    /// <summary>
    /// The passed fact is inserted whatever the source type, so dependent rules proceed even when
    /// no check ran.
    /// </summary>
    public override void Then()
    {
        base.Then();

        MigrationSourceFact sourceFact = FactLocator.Resolve<MigrationSourceFact>(this).First();
        if (null == sourceFact)
        {
            throw new MigrationException("No MigrationSourceFact");
        }

        // We only want to check for cpu, if now S7-300 or S7-400 is the source. These are the only possible CPU devices.
        if (sourceFact.Devices.Any(device => device.DeviceTypeId == "S7_300" || device.DeviceTypeId == "S7_400"))
        {
            CheckAllSolutionGraphs();
        }

        FactLocator.Insert(new RulePassedFact<WithoutCPURule>(), this);
    }

    /// <summary>
    /// Quietly does nothing without a MigratedSolutionGraphFact, but a candidate graph with no
    /// device throws.
    /// </summary>
    private void CheckAllSolutionGraphs()
    {
        MigratedSolutionGraphFact migratedSolutionGraphFact = FactLocator.Resolve<MigratedSolutionGraphFact>(this).FirstOrDefault();
        if (null == migratedSolutionGraphFact)
        {
            return;
        }

        foreach (MigrationCandidate migrationCandidate in migratedSolutionGraphFact.MigrationCandidates)
        {
            Device migratedDevice = migrationCandidate.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();

            if (null == migratedDevice)
            {
                throw new MigrationException("No migrated device?");
            }

            // CurrentMigrationTarget is set for each device's check and cleared after the loop.
            MigrationInfoManager.CurrentMigrationTarget = migratedDevice;

            CheckForAndAddCpu(migrationCandidate.SolutionGraph, migratedDevice);
        }

        MigrationInfoManager.CurrentMigrationTarget = null;
    }

    /// <summary>
    /// Graphs that already contain a CPU are left untouched; otherwise the device is retyped first
    /// and then the module is added.
    /// </summary>
    private void CheckForAndAddCpu(ISolutionGraph migratedSolutionGraph, Device migratedDevice)
    {
        if (HasCpu(migratedSolutionGraph))
        {
            return;
        }

        GLog.Info(this, $"CPU missing for device: Changing type from {migratedDevice.DeviceTypeId} to ET 200MP");
        // The type changes even if no suitable slot is found below, in which case only a warning
        // is logged.
        migratedDevice.DeviceTypeId = "ET200_MP";

        string et200mpInterfaceModule = GetEt200MpInterfaceModule();

        Module module = SolutionFactory.CreateModule(et200mpInterfaceModule);
        // The module goes into the slot named "1" whose target is a rack, taken from the device's
        // first unplugged rack.
        Slot slot = migratedSolutionGraph.GetArticlesUnplugged<Rack>(migratedDevice)
                                         .FirstOrDefault()
                                         .GetSlot(migratedSolutionGraph, slot => slot.Target is Rack && slot.Name == InterfaceModuleSlotName);
        if (null == slot)
        {
            GLog.Warning($"No slot found for adding IM {et200mpInterfaceModule}", this);
            return;
        }

        slot.Add(module, migratedSolutionGraph);

        // Network interfaces and ports are set only after the module is in the slot.
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module, migratedSolutionGraph, ProductService);

        GLog.Info(this, $"IM added to ET 200MP - {et200mpInterfaceModule}");
        MigrationInfoManager.AddInfo(migratedDevice, "Migration.CpuWasAddedForMissingTargetCpu");
    }

    /// <summary>
    /// Excludes members of the "Siplus" group. Example: candidates [X, Y], where Y is in that
    /// group, gives [X]. No candidates at all, or only excluded ones, throws.
    /// </summary>
    private string GetEt200MpInterfaceModule()
    {
        IEnumerable<string> interfaceModules = ProductService.GetArticleGroupMembers("ET200_MP", EditionsFilterMode.None, "Interfacemodule");
        if (null == interfaceModules)
        {
            throw new MigrationException("No IM available for ET200_MP");
        }

        List<string> validInterfaceModules = interfaceModules.Where(mlfb => !ProductService.IsMemberOfArticleGroup(mlfb, "Siplus")).ToList();
        if (!validInterfaceModules.Any())
        {
            throw new MigrationException("No standard IM available for ET200_MP");
        }

        // With several standard modules a warning lists them, and the first one is used.
        if (validInterfaceModules.Count > 1)
        {
            GLog.Warning($"More than 1 IM found for ET200_MP:\n{validInterfaceModules.Aggregate((a, b) => $"{a}, {b}")}", this);
        }

        return validInterfaceModules.FirstOrDefault();
    }

    /// <summary>
    /// Counts as having a CPU when any article plugged into the device's racks belongs to the "Cpu"
    /// article group.
    /// </summary>
    private bool HasCpu(ISolutionGraph migratedSolutionGraph)
    {
        Device device = migratedSolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
        return device.GetArticlesAllPluggedInRacks<Article>(migratedSolutionGraph)
                     .Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu"));
    }
}
