/*
 * Builds and maintains the partially optimized migration options for ET200_S source devices,
 * inside the general option group. When collects the ET200_S devices from every
 * MigrationSourceFact and hands them to a RuleConstraint. Then reads that sequence back, finds
 * General_Group in the OptionGroupsFact and builds or reuses the header group that holds the
 * options. The group offers a yes/no question only while the ET200SP migration target is selected;
 * a yes answer adds a load group list, an analog temperature flag and connection type lists that
 * depend on the article groups found among the devices' modules. Each option is added only when no
 * option with its id exists, so options already present, and their values, stay as they are.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Rule;
using BooleanOption = Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model.BooleanOption;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Global;

public class PartiallyOptimizedRestrictionOptionRule : BaseOptionsPhaseRule
{
    /// <summary>
    /// Fills an AI or AO connection type list with two values, "without aux" first and preselected,
    /// then "with aux". A null list is ignored.
    /// </summary>
    private void AddAuxOptions(ValuesOption<ISelectionOption> connectionType)
    {
        if (connectionType is null)
        {
            return;
        }

        var withoutAux = MigrationFactory.CreateSelectionOption(Ids.MigrationOption_PartiallyOptimized_WithoutAux, "Migration.PartiallyOptimized_WithoutAux");
        withoutAux.IsSelected = true;
        connectionType.AddValues(withoutAux);

        var withAux = MigrationFactory.CreateSelectionOption(Ids.MigrationOption_PartiallyOptimized_WithAux, "Migration.PartiallyOptimized_WithAux");
        connectionType.AddValues(withAux);
    }

    private void AddConnectionTypeAi(OptionGroup restrictionOptions, IEnumerable<Module> modules)
    {
        if (restrictionOptions is null)
        {
            return;
        }

        if (modules is null || !modules.Any())
        {
            return;
        }

        var allowedArticleGroups = new List<string>
        {
            "AnalogInput"
        };

        // Looks up the article group names of each module by its Mlfb and adds the list only when
        // some module has "AnalogInput" among them. Example: modules with groups ["DigitalInput"]
        // and ["AnalogInput", "X"] pass, because the second module matches.
        if (!modules.Select(module => ProductService.GetArticleGroupNames(module.Mlfb)).Any(moduleGroups => moduleGroups.Any(allowedArticleGroups.Contains)))
        {
            return;
        }

        var connectionType = MigrationFactory.CreateSingleSelectionListOption(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAi, "Migration.PartiallyOptimized_ConnectionTypeAi");
        restrictionOptions.AddIdentifiable(connectionType);

        AddAuxOptions(connectionType);
    }

    private void AddConnectionTypeAo(OptionGroup restrictionOptions, IEnumerable<Module> modules)
    {
        if (restrictionOptions is null)
        {
            return;
        }

        if (modules is null || !modules.Any())
        {
            return;
        }

        var allowedArticleGroups = new List<string>
        {
            "AnalogOutput"
        };

        // Same check as for analog inputs, but against "AnalogOutput"; the resulting list gets the
        // aux values, not the three connection types.
        if (!modules.Select(module => ProductService.GetArticleGroupNames(module.Mlfb)).Any(moduleGroups => moduleGroups.Any(allowedArticleGroups.Contains)))
        {
            return;
        }

        var connectionType = MigrationFactory.CreateSingleSelectionListOption(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAo, "Migration.PartiallyOptimized_ConnectionTypeAo");
        restrictionOptions.AddIdentifiable(connectionType);

        AddAuxOptions(connectionType);
    }

    private void AddConnectionTypeDi(OptionGroup restrictionOptions, IEnumerable<Module> modules)
    {
        if (restrictionOptions is null)
        {
            return;
        }

        if (modules is null || !modules.Any())
        {
            return;
        }

        var allowedArticleGroups = new List<string>
        {
            "DigitalInput"
        };

        // Digital inputs need a module in the "DigitalInput" group, and their list gets the three
        // connection types from AddConnectionTypes.
        if (!modules.Select(module => ProductService.GetArticleGroupNames(module.Mlfb)).Any(moduleGroups => moduleGroups.Any(allowedArticleGroups.Contains)))
        {
            return;
        }

        var connectionType = MigrationFactory.CreateSingleSelectionListOption(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDi, "Migration.PartiallyOptimized_ConnectionTypeDi");
        restrictionOptions.AddIdentifiable(connectionType);

        AddConnectionTypes(connectionType);
    }

    private void AddConnectionTypeDo(OptionGroup restrictionOptions, IEnumerable<Module> modules)
    {
        if (restrictionOptions is null)
        {
            return;
        }

        if (modules is null || !modules.Any())
        {
            return;
        }

        var allowedArticleGroups = new List<string>
        {
            "DigitalOutput"
        };

        // Digital outputs need a module in the "DigitalOutput" group, and their list also gets the
        // three connection types.
        if (!modules.Select(module => ProductService.GetArticleGroupNames(module.Mlfb)).Any(moduleGroups => moduleGroups.Any(allowedArticleGroups.Contains)))
        {
            return;
        }

        var connectionType = MigrationFactory.CreateSingleSelectionListOption(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDo, "Migration.PartiallyOptimized_ConnectionTypeDo");
        restrictionOptions.AddIdentifiable(connectionType);

        AddConnectionTypes(connectionType);
    }

    /// <summary>
    /// Adds three values to a DI or DO list, with the first one preselected so the single-selection
    /// list starts with a choice.
    /// </summary>
    private void AddConnectionTypes(ValuesOption<ISelectionOption> connectionType)
    {
        if (connectionType is null)
        {
            return;
        }

        var simple = MigrationFactory.CreateSelectionOption(Ids.MigrationOption_PartiallyOptimized_ConnectionType1, "Migration.PartiallyOptimized_ConnectionType1");
        simple.IsSelected = true;
        connectionType.AddValues(simple);

        var twofolds = MigrationFactory.CreateSelectionOption(Ids.MigrationOption_PartiallyOptimized_ConnectionType2, "Migration.PartiallyOptimized_ConnectionType2");
        connectionType.AddValues(twofolds);

        var switches = MigrationFactory.CreateSelectionOption(Ids.MigrationOption_PartiallyOptimized_ConnectionType3, "Migration.PartiallyOptimized_ConnectionType3");
        connectionType.AddValues(switches);
    }

    private void AddLoadGroupOption(HeaderOptionGroup restrictionOptions)
    {
        if (restrictionOptions is null)
        {
            return;
        }

        var loadGroup = MigrationFactory.CreateSingleSelectionListOption(Ids.MigrationOption_PartiallyOptimized_LoadGroup, "Migration.PartiallyOptimized_LoadGroup");
        restrictionOptions.AddIdentifiable(loadGroup);

        // Runs for index 1 to 5, so exactly five load group values are created.
        for (var index = 1; index < 6; index++)
        {
            // Derives each id by casting 13 + index to Ids, giving the Ids members with numeric
            // values 14 to 18; the text keys end in 1 to 5 to match.
            var loadGroupValue = MigrationFactory.CreateSelectionOption((Ids)(13 + index), "Migration.PartiallyOptimized_LoadGroup" + index);

            // Only the first value is preselected, so the list has one selection by default.
            if (index == 1)
            {
                loadGroupValue.IsSelected = true;
            }

            loadGroup.AddValues(loadGroupValue);
        }
    }

    private void AddPartiallyOptimizedQuestion(HeaderOptionGroup restrictionOptions, OptionGroup generalGroup)
    {
        if (restrictionOptions is null)
        {
            return;
        }

        if (generalGroup is null)
        {
            return;
        }

        // Without a value list for ET200S_MigrationTargetChoice in the general group, nothing is
        // added or removed.
        if (ModelQueryHelper.GetIdentifiable(generalGroup.Identifiables, Ids.ET200S_MigrationTargetChoice) is not ValuesOption<ISelectionOption> et200SMigrationTargetChoice)
        {
            return;
        }

        var et200SP = et200SMigrationTargetChoice.Values.FirstOrDefault(value => value.Id == Ids.ET200S_MigrationTarget_ET200SP);

        // A missing or unselected ET200SP target removes the question from the restriction group
        // and removes the restriction group from the general group, so nothing partially optimized
        // is left offered.
        if (et200SP is not { IsSelected: true })
        {
            TryToRemoveOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized);
            TryToRemoveOption(generalGroup, Ids.MigrationOption_PartiallyOptimized_Group);
            return;
        }

        // An existing question is kept, so its current answer is not reset to the default.
        if (restrictionOptions.Identifiables.FirstOrDefault(item => item.Id == Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized) is not null)
        {
            return;
        }

        // A newly created question starts as true.
        var constelOption = MigrationFactory.CreateBooleanOption(Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized, "Migration.PartiallyOptimized_WithPartiallyOptimized", true);
        restrictionOptions.AddIdentifiable(constelOption);
    }

    private void AddTemperatureSensorOption(HeaderOptionGroup restrictionOptions, IEnumerable<Module> modules)
    {
        if (restrictionOptions is null)
        {
            return;
        }

        if (modules is null || !modules.Any())
        {
            return;
        }

        // Any analog article group listed in ArticleProperties qualifies here, rather than a
        // single group as in the connection type checks.
        var allowedArticleGroups = ArticleProperties.Values.ArticleGroup.AnalogModules.ToList();

        if (!modules.Select(module => ProductService.GetArticleGroupNames(module.Mlfb)).Any(moduleGroups => moduleGroups.Any(allowedArticleGroups.Contains)))
        {
            return;
        }

        // The temperature flag starts as false.
        var temp = MigrationFactory.CreateBooleanOption(Ids.MigrationOption_PartiallyOptimized_AnalogWithTemp, "Migration.PartiallyOptimized_AnalogWithTemp", false);
        restrictionOptions.AddIdentifiable(temp);
    }

    private OptionGroup CreateRestrictionOptions(OptionGroup generalGroup, IEnumerable<Device> et200SDevices)
    {
        // Returns null without touching the general group when there are no devices.
        if (et200SDevices is null || !et200SDevices.Any())
        {
            return null;
        }

        // The query is deferred, so each Any in the Add methods runs it again against
        // SourceSolutionGraph.
        var modules = et200SDevices.SelectMany(device => device.GetArticlesAllWithOrderOnly<Module>(SourceSolutionGraph));

        // Reuses the group already in the general group only if it is a HeaderOptionGroup;
        // otherwise a new group is created that is not yet attached to anything.
        var restrictionOptions = generalGroup.Identifiables.FirstOrDefault(item => item.Id == Ids.MigrationOption_PartiallyOptimized_Group) as HeaderOptionGroup;
        if (restrictionOptions is null)
        {
            restrictionOptions = MigrationFactory.CreateHeaderOptionGroup(Ids.MigrationOption_PartiallyOptimized_Group, "Migration.PartiallyOptimized");
        }

        // This call decides whether the question exists, which the next check relies on.
        AddPartiallyOptimizedQuestion(restrictionOptions, generalGroup);

        // No question means ET200SP is not the target: the dependent options are stripped and null
        // is returned, so Then attaches nothing.
        if (ModelQueryHelper.GetIdentifiable(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized) is not BooleanOption constel)
        {
            TryToRemoveOptions(restrictionOptions);

            return null;
        }

        // A false answer keeps the group with only its question; a true answer adds whatever
        // options are still missing.
        if (!constel.Value)
        {
            TryToRemoveOptions(restrictionOptions);
        }
        else
        {
            TryToAddOptions(restrictionOptions, modules);
        }

        return restrictionOptions;
    }

    /// <summary>
    /// Reads the answer stored in the general group; false when the group is missing. Then calls
    /// this before CreateRestrictionOptions, so the value reflects the state before this run.
    /// </summary>
    private static bool GetPartiallyOptimizedOptionValue(OptionGroup generalGroup)
    {
        if (generalGroup.Identifiables.FirstOrDefault(item => item.Id == Ids.MigrationOption_PartiallyOptimized_Group) is not OptionGroup restrictionOptions)
        {
            return false;
        }

        return ModelQueryHelper.GetBoolValue(restrictionOptions.Yield(), Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized);
    }

    private void ReplacePartiallyOptimizedGroup(OptionGroup basisGroup, OptionGroup newSubGroup)
    {
        // Matches by the new group's id, so a stale group with the same id is swapped out.
        var group = basisGroup.Identifiables.FirstOrDefault((item) => item.Id == newSubGroup.Id);

        if (group is not null)
        {
            basisGroup.RemoveIdentifiable(group);
            // Both branches pass 70 as the second argument to AddIdentifiable, so replacing and
            // first adding place the group the same way.
            basisGroup.AddIdentifiable(newSubGroup, 70);
        }
        else
        {
            basisGroup.AddIdentifiable(newSubGroup, 70);
        }
    }

    public override void Then()
    {
        base.Then();

        var facts = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
        if (facts is null)
        {
            // A missing OptionGroupsFact is treated as a broken migration state, not as a reason
            // to skip the rule.
            throw new MigrationException("No OptionGroupsFact");
        }

        // No ET200_S devices ends the rule early, and no OptionRulePassedFact is inserted.
        if (GetWhenResultObjects<IEnumerable<Device>>().FirstOrDefault() is not { } et200SDevices || !et200SDevices.Any())
        {
            return;
        }

        if (ModelQueryHelper.GetIdentifiable(facts.OptionGroups, Ids.General_Group) is not OptionGroup generalGroup)
        {
            throw new MigrationException("No General_Group in OptionGroupsFact");
        }

        var partiallyOptimizedOptionValue = GetPartiallyOptimizedOptionValue(generalGroup);

        var restrictionOptions = CreateRestrictionOptions(generalGroup, et200SDevices);
        // The group is attached only when the stored answer was not true; when it was true, the
        // group reused from the general group has already been edited in place.
        if (restrictionOptions is not null && !partiallyOptimizedOptionValue)
        {
            ReplacePartiallyOptimizedGroup(generalGroup, restrictionOptions);
        }

        // The passed fact is inserted even when CreateRestrictionOptions returned null.
        FactLocator.Insert(new OptionRulePassedFact<PartiallyOptimizedRestrictionOptionRule>(), this);
    }

    private void TryToAddOption(OptionGroup optionGroup, Ids migrationsId, Action addAction)
    {
        if (optionGroup is null || addAction is null)
        {
            return;
        }

        // Any identifiable with the same id blocks the add, so an option created on an earlier run
        // keeps the user's selection.
        var migrationOption = optionGroup.Identifiables.FirstOrDefault(item => item.Id == migrationsId);
        if (migrationOption is null)
        {
            addAction();
        }
    }

    private void TryToAddOptions(HeaderOptionGroup restrictionOptions, IEnumerable<Module> modules)
    {
        // Each option is guarded by its own id, so a partially filled group only gets the options
        // it lacks.
        TryToAddOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_LoadGroup, () => AddLoadGroupOption(restrictionOptions));
        TryToAddOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_AnalogWithTemp, () => AddTemperatureSensorOption(restrictionOptions, modules));
        TryToAddOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDi, () => AddConnectionTypeDi(restrictionOptions, modules));
        TryToAddOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDo, () => AddConnectionTypeDo(restrictionOptions, modules));
        TryToAddOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAi, () => AddConnectionTypeAi(restrictionOptions, modules));
        TryToAddOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAo, () => AddConnectionTypeAo(restrictionOptions, modules));
    }

    private void TryToRemoveOption(OptionGroup optionGroup, Ids migrationsId)
    {
        if (optionGroup is null)
        {
            return;
        }

        // Removes only the first item with the id; a missing item is not an error.
        if (optionGroup.Identifiables.FirstOrDefault(item => item.Id == migrationsId) is { } migrationOption)
        {
            optionGroup.RemoveIdentifiable(migrationOption);
        }
    }

    /// <summary>
    /// Removes the same six options that TryToAddOptions can add, but leaves the yes/no question in
    /// place.
    /// </summary>
    private void TryToRemoveOptions(OptionGroup restrictionOptions)
    {
        TryToRemoveOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_LoadGroup);
        TryToRemoveOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_AnalogWithTemp);
        TryToRemoveOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDi);
        TryToRemoveOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDo);
        TryToRemoveOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAi);
        TryToRemoveOption(restrictionOptions, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAo);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The rule fires only when at least one MigrationSourceFact exists.
        var migrationSourceFacts = FactLocator.Resolve<MigrationSourceFact>(this).ToList();
        if (!migrationSourceFacts.Any())
        {
            return false;
        }

        // Devices from all source facts are merged; only those whose DeviceTypeId is exactly
        // "ET200_S" are kept.
        var devices = migrationSourceFacts.SelectMany(fact => fact.Devices)
                                          .Where(device => device.DeviceTypeId == "ET200_S");
        if (devices.Any())
        {
            // Then retrieves this device sequence through
            // GetWhenResultObjects<IEnumerable<Device>>.
            WhenResults.Add(new RuleConstraint(devices, this));

            return true;
        }

        return false;
    }
}
