/*
 * Shows an info message for S1500 controllers whose plugged modules include a CPU and at least one
 * module outside the CompatibleModules list. The constructor registers the checks in
 * _violationConditions. IsRuleViolated reports a violation only when every check is true for the
 * device's module list. Before the compatibility test, it excludes all CPUs and the modules in
 * slots 0 and 100 of the first unplugged rack. The rule marks itself done for each device it
 * handles.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class Mode247Rule : BaseDeviceRuleS71500, IAcknowledgeableRule
{
    /// <summary>
    /// Mlfb values accepted alongside a CPU; matching is exact and case-sensitive.
    /// </summary>
    internal static readonly string[] CompatibleModules =
    [
        "6GK7542-5DX00-0XE0",
        "6GK7542-1AX00-0XE0",
        "6GK7543-1AX00-0XE0",
        "6GK7543-1AX10-0XE0",
        "6AG1543-1AX00-2XE0",
        "6GK7542-5FX00-0XE0",
        "6GK7545-1GX00-0XE0",
        "6GK7545-1GX10-0XE0",
        "6GK7543-1MX00-0XE0",
    ];

    /// <summary>
    /// The checks are combined with logical AND in IsRuleViolated, so the order they are added in
    /// is the order they run.
    /// </summary>
    private readonly List<Func<List<Module>, bool>> _violationConditions = new();

    public Mode247Rule()
    {
        RuleType = RuleTypes.Info;
        InitViolationConditions();
    }

    private void InitViolationConditions()
    {
        _violationConditions.Add(IsCpuPlugged);
        _violationConditions.Add(ContainsNotCompatibleModules);
    }

    protected override void OnDeviceSelected(Device device)
    {
        // The rule is marked done before evaluation, so the marker is set whether or not a
        // violation is found.
        MarkAsDone<Mode247Rule>();

        if (IsRuleViolated(device))
        {
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }
    }

    private bool IsRuleViolated(Device device)
    {
        var modules = device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
            .ToList();
        // All stops at the first false check, so without a CPU the compatibility scan never runs.
        return _violationConditions.All(c => c(modules));
    }

    private bool IsCpuPlugged(IEnumerable<Module> pluggedModules)
    {
        return pluggedModules.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CPU))
               != null;
    }

    private bool ContainsNotCompatibleModules(List<Module> modules)
    {
        // The device is read again from SolutionGraph here, because the condition delegates
        // receive only the module list.
        var device = GetDevice(SolutionGraph);
        var cpus = modules.Where(
            module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CPU));

        // A missing rack, slot or module gives null here; Except then has no matching element to
        // remove.
        var ignoredModules = new List<Module> { GetModuleInSlot(device, "0"), GetModuleInSlot(device, "100") };
        ignoredModules.AddRange(cpus);

        // Except also collapses duplicate modules, which does not change the Any result.
        var otherModules = modules.Except(ignoredModules);
        return otherModules.Any(IsNotCompatible);
    }

    private static bool IsNotCompatible(Module module)
    {
        return !CompatibleModules.Contains(module.Mlfb);
    }

    private Module GetModuleInSlot(Device device, string slotName)
    {
        // The null-conditional chain returns null instead of throwing when there is no rack or no
        // slot with that name.
        var slot = device.GetArticlesUnplugged<Rack>(SolutionGraph)
            ?.FirstOrDefault()
            ?.GetSlot(SolutionGraph, s => s.Name == slotName);

        return slot?.PluggedModule(SolutionGraph);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
    }
}
