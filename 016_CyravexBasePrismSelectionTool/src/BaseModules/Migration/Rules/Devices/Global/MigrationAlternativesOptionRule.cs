/*
 * Adds an "alternatives" page when a migration mapping offers more than one target choice. The
 * page holds a header and a single-choice list for each such mapping. Mappings are read for the
 * first source device only, against the target taken from the current option groups. The rule runs
 * once per fact base: it is marked done whether or not a page was added, and an existing page is
 * never replaced.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7400;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7300;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Option = Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model.Option;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Global;
public class MigrationAlternativesOptionRule : BaseOptionsPhaseRule
{
    private const string AlternativesListTextId = "Migration.PickAlternative";

    public override bool When()
    {
        if(!base.When())
            return false;

        return !IsDone<MigrationAlternativesOptionRule>();
    }

    public override void Then()
    {
        base.Then();
        var opGroupsFacts = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault() ?? throw new MigrationException("No OptionGroupsFact");
        var sourceFact = FactLocator.Resolve<MigrationSourceFact>(this).FirstOrDefault() ?? throw new MigrationException("No MigrationSourceFact");
        var migrationTarget = GetMigrationTarget(opGroupsFacts.OptionGroups.ToList());

        var mappings = MigrationMapper.GetMappings(ProductService, sourceFact.Devices.First(), migrationTarget, SourceSolutionGraph).Values;
        // Without any mapping that has alternatives, no page is made, but the rule is still marked
        // done below.
        if(mappings.Any(mapping => mapping.HasAlternatives))
        {
            var alternativesPage = GetPage(opGroupsFacts, Ids.MigrationAlternatives_Group);
            // An existing alternatives page is kept as it is, so a second run adds no duplicate.
            if(alternativesPage is null)
            {
                var newPage = CreatePage(mappings);
                opGroupsFacts.AddOptionGroup(newPage);
            }
        }
        MarkAsDone<MigrationAlternativesOptionRule>();
    }

    private OptionGroup CreatePage(IEnumerable<MigrationTargetInfo> mappings)
    {

        var migrationInfoWithAlternatives = mappings.Where(mapping => mapping.HasAlternatives);

        var pageOptionGroup = MigrationFactory.CreateOptionGroup(Ids.MigrationAlternatives_Group, "Migration.AlternativesGroup");
        pageOptionGroup.Sort = 1;

        // A single index is shared across all headers, lists and values via ref. For a first
        // mapping with two alternatives, the header gets 1000, the list 1001 and the values 1002
        // and 1003; the next header gets 1004.
        var optionIndex = 0;
        foreach(var migrationInfo in migrationInfoWithAlternatives)
        {
            var headerOption = AddHeaderOption(ref optionIndex, migrationInfo.SourceMlfb);
            pageOptionGroup.AddIdentifiable(headerOption);

            var listOption = CreateListOption(migrationInfo, ref optionIndex);
            pageOptionGroup.AddIdentifiable(listOption);
        }

        return pageOptionGroup;
    }

    private static HeaderOptionGroup AddHeaderOption(ref int optionIndex, string sourceMlfb)
    {
        var optionId = (Ids)(1000 + optionIndex);
        optionIndex++;
        var question = MigrationFactory.CreateHeaderOptionGroup(optionId, "Migration.ChooseBetweenArticleAlternatives");
        question.InvolvedObjects = [new Article(sourceMlfb)];
        return question;
    }

    private static Option CreateListOption(MigrationTargetInfo mapping, ref int optionIndex)
    {
        var listOption = MigrationFactory.CreateSingleSelectionListOption((Ids)(1000 + optionIndex), AlternativesListTextId);
        listOption.ShowExpanded = true;
        listOption.InvolvedObjects = [new Article(mapping.SourceMlfb), mapping];
        optionIndex++;
        foreach(var alternative in mapping.MigrationAlternatives.Values.Where(x => x.Mlfbs.Any()))
        {
            // An alternative made of several MLFBs becomes one comma-joined string, for example
            // "A, B", used as both the article and the text.
            var migrationAlternativeMlfb = alternative.Mlfbs.Aggregate((a, b) => a + ", " + b);
            var selectionOption = MigrationFactory.CreateSelectionOption((Ids)(1000 + optionIndex), "Migration.AlternativeOption");
            selectionOption.IsArticleOption = true;
            selectionOption.InvolvedObjects = [new Article(migrationAlternativeMlfb), migrationAlternativeMlfb, alternative];
            listOption.AddValues(selectionOption);
            optionIndex++;
        }
        // The first alternative is preselected, so the list always has a default answer.
        listOption.Values.First().IsSelected = true;

        return listOption;
    }
}
