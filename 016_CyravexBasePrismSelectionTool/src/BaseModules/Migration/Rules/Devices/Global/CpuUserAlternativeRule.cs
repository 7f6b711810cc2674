/*
 * Adds, for each distinct source CPU in an S7-300 or S7-400 migration, a group of options under
 * the general option group. Each group shows the suggested target CPU read-only. It also offers a
 * single-choice list that is preset to keep that suggestion and offers every other non-Siplus
 * S7-1500 CPU in sorted order. The suggestion depends on the migration target the user already
 * picked, so When holds the rule back until the S7-300 and S7-400 target rules have passed. Then
 * runs once per fact base and records a passed fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7300;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7400;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Global;
public class CpuUserAlternativeRule : BaseOptionsPhaseRule
{
    /// <summary>
    /// Devices sharing a CPU MLFB get a single group, so a project with two identical CPUs shows
    /// one chooser. Group ids step by 100 per CPU, so the first group is 3000, the second 3100 and
    /// the third 3200.
    /// </summary>
    private void AddAlternativeCpuGroupForSourceDevices(MigrationSourceFact sourceFact, OptionGroup generalGroup)
    {
        var currentOptionOffset = 0;
        foreach (var sourceDevice in sourceFact.Devices.Where(HasCpu).DistinctBy(dev => GetCpuArticle(dev).Mlfb))
        {
            var alternativeCpuGroup = AddAlternativeCpuUserOptions(sourceDevice, generalGroup, currentOptionOffset);
            generalGroup.AddIdentifiable(alternativeCpuGroup, 98);
            currentOptionOffset += 100;
        }
    }

    /// <summary>
    /// The order matters: the suggestion is computed before the list, because its MLFB is passed on
    /// and left out of the S7-1500 choices.
    /// </summary>
    private HeaderOptionGroup AddAlternativeCpuUserOptions(Device sourceDevice, OptionGroup generalGroup, int currentOptionOffset)
    {
        var alternativeCpuGroup = AddCpuGroup(sourceDevice, currentOptionOffset);
        var cpuMlfb = AddMigrationSuggestion(alternativeCpuGroup, sourceDevice, generalGroup);
        AddCpuUserChoiceOption(alternativeCpuGroup, cpuMlfb);
        return alternativeCpuGroup;
    }

    /// <summary>
    /// The header reads as the localized caption, a space, then the CPU's article text, which is
    /// empty when no CPU article is found.
    /// </summary>
    private HeaderOptionGroup AddCpuGroup(Device sourceDevice, int currentOptionOffset)
    {
        var sourceDeviceCpuName = GetSourceDeviceCpuName(sourceDevice);
        var header = LocalizedText("Migration.OptionsForCpu.Header") + " " + sourceDeviceCpuName;
        var alternativeCpuGroup = MigrationFactory.CreateHeaderOptionGroup((Ids)(3000 + currentOptionOffset), header);

        // The source CPU article is attached so the group can be tied back to the device it
        // describes.
        alternativeCpuGroup.InvolvedObjects = [GetCpuArticle(sourceDevice)];
        return alternativeCpuGroup;
    }

    /// <summary>
    /// The list is created and attached first, then filled: "keep" goes in as the first,
    /// preselected value, followed by the S7-1500 candidates.
    /// </summary>
    private void AddCpuUserChoiceOption(HeaderOptionGroup alternativeCpuGroup, string cpuMlfb)
    {
        var listOption = MigrationFactory.CreateSingleSelectionListOption(Ids.MigrationOption_CpuUserAlternativeChoice, "Migration.OptionsForCpu.UserChoice");
        listOption.ShowTechnicalCompare = true;
        alternativeCpuGroup.AddIdentifiable(listOption);

        var keepValuesOption = MigrationFactory.CreateSelectionOption(Ids.MigrationOption_CpuUserAlternative_Keep, "Migration.OptionsForCpu.Keep");
        keepValuesOption.IsSelected = true;
        listOption.AddValues(keepValuesOption);

        CreateS7_1500CpuListOption(listOption, cpuMlfb);
    }

    /// <summary>
    /// With no suggestion the read-only field shows the localized "None" text. Otherwise it shows
    /// the article text, two spaces and the MLFB in parentheses. The MLFB is returned, empty or
    /// not, for the list that follows.
    /// </summary>
    private string AddMigrationSuggestion(HeaderOptionGroup alternativeCpuGroup, Device sourceDevice, OptionGroup generalOptionGroup)
    {
        var migrationCpuMlfb = GetMigrationCpuSuggestion(sourceDevice, generalOptionGroup);

        string migrationText;

        if (string.IsNullOrEmpty(migrationCpuMlfb))
            migrationText = LocalizedText("Migration.OptionsForCpu.None");
        else
            migrationText = ProductService.GetArticleText(migrationCpuMlfb, CurrentCultureInfo) + "  (" + migrationCpuMlfb + ")";

        var readOnlyText = MigrationFactory.CreateReadOnlyTextOption(Ids.MigrationOption_CpuMigrationSuggestion, "Migration.OptionsForCpu.Suggestion", migrationText);
        alternativeCpuGroup.AddIdentifiable(readOnlyText);
        return migrationCpuMlfb;
    }

    /// <summary>
    /// Candidates are every S7-1500 article in the "Cpu" group but not in "Siplus", sorted by MLFB
    /// string.
    /// </summary>
    private void CreateS7_1500CpuListOption(SingleSelectionListOption listOption, string targetCpuMlfb)
    {
        var mlfbs = ProductService.GetArticlesForDeviceType("S7_1500")
                                  .Where(mlfb => ProductService.IsMemberOfArticleGroup(mlfb, "Cpu"))
                                  .Where(mlfb => !ProductService.IsMemberOfArticleGroup(mlfb, "Siplus"))
                                  .Where(mlfb => mlfb != targetCpuMlfb) // The cpu that would have been the suggestion is not for selection, because it is the one that is not wanted
                                  .OrderBy(mlfb => mlfb);

        // The counter restarts at 1 on every call, so in each CPU group the first candidate gets
        // id 2004, the second 2005, and so on; the same ids recur across groups.
        var numberOfCpuMlfb = 1;
        foreach (var cpuMlfb in mlfbs)
        {
            var cpuText = ProductService.GetArticleText(cpuMlfb, CurrentCultureInfo) + "  (" + cpuMlfb + ")";
            var selectorOption = MigrationFactory.CreateSelectionOption((Ids)(2003 + numberOfCpuMlfb), cpuText);
            // The article and its display text are both attached, so a chosen value carries the
            // MLFB it stands for.
            selectorOption.InvolvedObjects = [new Article(cpuMlfb), cpuText];
            listOption.AddValues(selectorOption);
            numberOfCpuMlfb++;
        }
    }

    /// <summary>
    /// Returns the first ordered article of the device that is in the "Cpu" group, or null when
    /// there is none.
    /// </summary>
    private Article GetCpuArticle(Device sourceDevice)
    {
        return sourceDevice.GetArticlesAllWithOrderOnly(SourceSolutionGraph).FirstOrDefault(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Cpu"));
    }

    private string GetMigrationCpuSuggestion(Device sourceDevice, OptionGroup generalOptionGroup)
    {
        // S7-400 devices read only the S7-400 target choice, while all other devices take the
        // S7-300 choice first and fall back to the S7-400 one.
        var migrationTargetId = sourceDevice.DeviceTypeId == "S7_400"
                                    ? GetSelectedTarget(generalOptionGroup, Ids.S7400_MigrationTargetChoice)
                                    : GetMigrationTarget(generalOptionGroup);
        // Only mappings whose first target MLFB is in the "Cpu" group count. The suggestion is the
        // first MLFB of the first such mapping, or an empty string when none qualifies.
        var migrationMappings = MigrationMapper.GetMappings(ProductService, sourceDevice, migrationTargetId, SourceSolutionGraph)
                                               .Where(mm => mm.Value.MigrationTargetMlfbs.Mlfbs.Any()
                                               && ProductService.GetArticleGroupNames(mm.Value.MigrationTargetMlfbs.Mlfbs.First()).Contains("Cpu"))
                                               .ToList();

        if (migrationMappings.Count == 0)
            return string.Empty;

        return migrationMappings.First().Value.MigrationTargetMlfbs.Mlfbs.First();
    }

    private static Ids GetMigrationTarget(OptionGroup generalOptionGroup)
    {
        // Throws a MigrationException when neither target choice exists. First throws when no
        // value of the found choice is selected.
        var migrationTargetChoice = ModelQueryHelper.GetIdentifiable(generalOptionGroup, Ids.S7300_MigrationTargetChoice) as ValuesOption<ISelectionOption>
                                     ?? ModelQueryHelper.GetIdentifiable(generalOptionGroup, Ids.S7400_MigrationTargetChoice) as ValuesOption<ISelectionOption>
                                     ?? throw new MigrationException("No target choice found");
        return migrationTargetChoice.Values.First(choice => choice.IsSelected).Id;
    }

    private static Ids GetSelectedTarget(OptionGroup generalOptionGroup, Ids choiceId)
    {
        var targetChoice = ModelQueryHelper.GetIdentifiable(generalOptionGroup, choiceId) as ValuesOption<ISelectionOption>
                           ?? throw new MigrationException("No target choice found");
        return targetChoice.Values.First(choice => choice.IsSelected).Id;
    }

    private string GetSourceDeviceCpuName(Device sourceDevice)
    {
        var cpuArticle = GetCpuArticle(sourceDevice);
        if (cpuArticle == null)
            return string.Empty;

        return ProductService.GetArticleText(cpuArticle.Mlfb, CurrentCultureInfo);
    }

    /// <summary>
    /// A device counts as having a CPU only when a "Cpu" module is plugged into one of its racks.
    /// </summary>
    private bool HasCpu(Device device)
    {
        return device.GetPluggedModulesInRacksByArticleGroups(["Cpu"], SourceSolutionGraph, ProductService).Any();
    }

    private static string LocalizedText(string textId)
    {
        var textText = string.Empty;
        // Yields an empty string when the service locator returns no text component.
        var textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
        if (textAppComponent != null)
            textText = textAppComponent.GetText(textId);
        return textText;
    }

    public override void Then()
    {
        base.Then();
        // Every OptionGroupsFact gets choosers, and each one must hold a General_Group.
        var opGroupsFacts = FactLocator.Resolve<OptionGroupsFact>(this) ?? throw new MigrationException("No OptionGroupsFact");
        foreach (var optionGroups in opGroupsFacts)
            AddCpuChooserToGroup(optionGroups.OptionGroups);
        // This passed fact is what stops When from firing the rule a second time.
        FactLocator.Insert(new OptionRulePassedFact<CpuUserAlternativeRule>(), this);
    }

    private void AddCpuChooserToGroup(IEnumerable<OptionGroup> optionGroups)
    {
        var generalOptionGroup = ModelQueryHelper.GetIdentifiable(optionGroups, Ids.General_Group) as OptionGroup ?? throw new MigrationException("No General_Group in OptionGroupsFact");
        var sourceFact = FactLocator.Resolve<MigrationSourceFact>(this).FirstOrDefault() ?? throw new MigrationException("No MigrationSourceFact");

        AddAlternativeCpuGroupForSourceDevices(sourceFact, generalOptionGroup);
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        // Only the first MigrationSourceFact is inspected; First throws if there is none.
        var hasS7_300 = FactLocator.Resolve<MigrationSourceFact>(this).First().Devices.Any(device => device.DeviceTypeId == "S7_300");
        var hasS7_400 = FactLocator.Resolve<MigrationSourceFact>(this).First().Devices.Any(device => device.DeviceTypeId == "S7_400");

        if (!hasS7_300 && !hasS7_400)
        {
            // Without S7-300 or S7-400 devices the rule counts as passed at once, so rules waiting
            // on it are not blocked.
            FactLocator.Insert(new OptionRulePassedFact<CpuUserAlternativeRule>(), this);
            return false;
        }

        // The target rules must have run first, because GetMigrationCpuSuggestion reads the target
        // choices they create.
        if (hasS7_300 && !FactLocator.Exists<OptionRulePassedFact<S7300MigrationTargetRule>>(this))
            return false;

        if (hasS7_400 && !FactLocator.Exists<OptionRulePassedFact<S7400MigrationTargetRule>>(this))
            return false;

        if (FactLocator.Exists<OptionRulePassedFact<CpuUserAlternativeRule>>(this))
            return false;

        return true;
    }
}
