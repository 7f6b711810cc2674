/*
 * Drives a rules-engine migration: registers rules, asserts and retracts facts, and starts phases.
 * AddRulesForDevices registers global rules, constraint-violation rules and per-device-type rules.
 * AddDevicesToMigrationEngine and CreateOptionGroupsFact assert the two facts that
 * RemoveDevicesFromMigration later retracts. FireAllRules selects phases by asserting phase marker
 * facts before firing, and GetMigrationCandidates reads the MigratedSolutionGraphFact if the
 * engine holds one.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Et200M;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Et200S;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Global;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7300;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7400;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public static class MigrationRuleHelper
{
    private static IEnumerable<IRule> AddConstraintViolationRules()
    {
        yield return new MigrationInfoToConstraintViolationsRule();
        yield return new MigrationErrorToConstraintViolationsRule();
        yield return new MigrationWarningToConstraintViolationsRule();
    }

    /// <summary>
    /// Adds the rules of a migration: the global and constraint-violation rules, and the rules of each device type among
    /// the devices (S7-300, S7-400, ET 200S, ET 200M; another type is not supported and throws).
    /// </summary>
    public static void AddRulesForDevices(IEnumerable<Device> devices, IRulesEngine migrationEngine)
    {
        ArgumentNullException.ThrowIfNull(migrationEngine);

        // Rules are added in order: global, then constraint-violation, then per device type;
        // Distinct adds each type's rules once, however many devices share it. The sequence is
        // lazy, so for types "S7_300" then "X" the global, constraint and S7-300 rules are already
        // added when the unsupported "X" throws.
        var rules = GlobalRules().Concat(AddConstraintViolationRules())
                                 .Concat(devices.Select(device => device.DeviceTypeId).Distinct().SelectMany(GetRulesForDeviceType));
        foreach (var rule in rules)
        {
            migrationEngine.AddRule(rule);
        }
    }

    public static MigrationSourceFact AddDevicesToMigrationEngine(this IRulesEngine migrationEngine, IEnumerable<Device> devices)
    {
        ArgumentNullException.ThrowIfNull(migrationEngine);

        // An existing list is reused so that devices is enumerated only once; an empty set returns
        // null and asserts nothing, so callers must handle a null fact.
        IList<Device> migratableDevices = (devices) as IList<Device> ?? devices.ToList();

        if (!migratableDevices.Any())
        {
            return null;
        }

        var sourceFact = new MigrationSourceFact(migratableDevices);
        migrationEngine.Assert(sourceFact);
        return sourceFact;
    }

    private static IEnumerable<IRule> AddEt200MRules()
    {
        yield return new Et200MMigrationTargetRule();
        yield return new Et200SDeviceRestrictionOptionsRule();
        yield return new Et200MCreateDeviceRule();
    }

    private static IEnumerable<IRule> AddEt200SRules()
    {
        yield return new Et200SMigrationTargetRule();
        yield return new Et200SDeviceRestrictionOptionsRule();
        yield return new Et200SCreateDeviceRule();
        yield return new PartiallyOptimizedRestrictionOptionRule();
    }

    private static IEnumerable<IRule> AddS7S300Rules()
    {
        yield return new S7300MigrationTargetRule();
        yield return new S7300DeviceRestrictionOptionsRule();
        yield return new S7300CreateDeviceRule();
    }

    private static IEnumerable<IRule> AddS7S400Rules()
    {
        yield return new S7400MigrationTargetRule();
        yield return new S7400DeviceRestrictionOptionsRule();
        yield return new S7400CreateDeviceRule();
    }

    /// <summary>
    /// Asserts an OptionGroupsFact holding one selected general group, then retracts every
    /// OptionRulePassedFact&lt;T&gt; whose T, as text, equals a global rule's Name.
    /// </summary>
    public static OptionGroupsFact CreateOptionGroupsFact(this IRulesEngine migrationEngine)
    {
        ArgumentNullException.ThrowIfNull(migrationEngine);

        var optionsGroupsFact = new OptionGroupsFact();

        OptionGroup generalGroup = MigrationFactory.CreateOptionGroup(Ids.General_Group, "Migration.GeneralGroup");

        optionsGroupsFact.AddOptionGroup(generalGroup);
        optionsGroupsFact.SelectOptionGroup(generalGroup);

        migrationEngine.Assert(optionsGroupsFact);

        // This sequence is lazy, so each Any call below enumerates GlobalRules again and creates
        // new rule instances only to read their names.
        IEnumerable<string> globalRules = GlobalRules().Select(rule => rule.Name);

        migrationEngine.Facts
                       .Where(
                            fact => fact.GetType().IsGenericType && fact.GetType().GetGenericTypeDefinition() == typeof(OptionRulePassedFact<>) &&
                                    globalRules.Any(ruleName => ruleName == fact.GetType().GetGenericArguments().First().ToString()))
                       .ToList()
                       .ForEach(migrationEngine.Retract);

        return optionsGroupsFact;
    }

    public static void DumpFactsAndGlobals(IRulesEngine rulesEngine, bool dumpGlobals = false)
    {
    }

    public static void FireAllRules(IRulesEngine migrationEngine, FireRulesTypes fireRulesType = FireRulesTypes.All)
    {
        ArgumentNullException.ThrowIfNull(migrationEngine);

        // All asserts both the options-only and the migrate-devices phase facts; an enum value not
        // listed asserts nothing, yet rules still fire.
        switch (fireRulesType)
        {
            case FireRulesTypes.All:
                migrationEngine.Assert(new MigrationPhaseOptionsOnlyFact());
                migrationEngine.Assert(new MigrationPhaseMigrateDevicesFact());
                break;

            case FireRulesTypes.OptionsOnly:
                migrationEngine.Assert(new MigrationPhaseOptionsOnlyFact());
                break;

            case FireRulesTypes.MigrationAlternatives:
                migrationEngine.Assert(new MigrationPhaseSelectAlternativesFact());
                break;

            case FireRulesTypes.MigrateDevices:
                migrationEngine.Assert(new MigrationPhaseMigrateDevicesFact());
                break;
        }

        migrationEngine.FireAllRules();
    }

    public static IEnumerable<MigrationCandidate> GetMigrationCandidates(this IRulesEngine migrationEngine)
    {
        ArgumentNullException.ThrowIfNull(migrationEngine);

        // Takes the first such fact; with none, the method returns null rather than an empty
        // sequence.
        MigratedSolutionGraphFact? solutionGraph = (MigratedSolutionGraphFact)(migrationEngine.Facts.FirstOrDefault(f => f is MigratedSolutionGraphFact));

        return solutionGraph?.MigrationCandidates;
    }

    private static IEnumerable<IRule> GetRulesForDeviceType(string deviceType)
    {
        // Device type ids are compared as exact, case-sensitive strings.
        switch (deviceType)
        {
            case "S7_300":
                return AddS7S300Rules();

            case "S7_400":
                return AddS7S400Rules();

            case "ET200_S":
                return AddEt200SRules();

            case "ET200_M":
                return AddEt200MRules();

            default:
                throw new MigrationException("Device type not supported " + deviceType);
        }
    }

    private static IEnumerable<IRule> GlobalRules()
    {
        yield return new MigratedDeviceNameRule();
        yield return new CpuUserAlternativeRule();
        yield return new AllDevicesMigratedRule();
        yield return new PowerSupplyInsufficientRule();
        yield return new ProfibusToProfinetImRule();
        yield return new CpuWithoutProfibusRule();
        yield return new WithoutCPURule();
        yield return new HasNoModulesRule();
        yield return new WidthLimitRule();
        yield return new TemperatureLimitRule();
        yield return new MigrationUpgradesOptionRule();
        yield return new MigrationAlternativesOptionRule();
        yield return new ReplaceStandardWith25MmModulesRule();
        yield return new ReplaceTargetCpuWithUserChoiceRule();
        yield return new AllMigrationPostprocessingCompletedRule();
    }

    /// <summary>
    /// Replaces by exact runtime type: every fact of the same type (subtypes do not match) is
    /// retracted before the new fact is asserted, so at most one fact of that type remains from
    /// this call.
    /// </summary>
    public static void InsertFactIntoRulesEngine(this IRulesEngine migrationEngine, IFact fact)
    {
        migrationEngine.Facts
                       .Where(engineFact => engineFact.GetType() == fact.GetType())
                       .ToList()
                       .ForEach(migrationEngine.Retract);

        migrationEngine.Assert(fact);
    }

    /// <summary>
    /// Only these two facts are retracted; the registered rules and every other fact stay in the
    /// engine.
    /// </summary>
    public static void RemoveDevicesFromMigration(IRulesEngine migrationEngine, MigrationSourceFact migrationSourceFact, OptionGroupsFact optionGroupsFact)
    {
        ArgumentNullException.ThrowIfNull(migrationEngine);

        migrationEngine.Retract(migrationSourceFact);
        migrationEngine.Retract(optionGroupsFact);
    }

    /// <summary>
    /// Empties the violation list of each registered MigrationStatusToConstraintViolationsRule; the
    /// rules themselves stay registered.
    /// </summary>
    public static void ResetMigrationStatusConstraintViolations(this IRulesEngine rulesEngine)
    {
        rulesEngine.Rules.OfType<MigrationStatusToConstraintViolationsRule>()
                   .ForEach(mr => mr.ConstraintViolations.Clear());
    }
}
