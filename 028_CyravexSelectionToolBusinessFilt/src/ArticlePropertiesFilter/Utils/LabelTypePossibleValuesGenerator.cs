/*
 * Chooses the label-type options for an article from its group names. Groups are checked in a
 * fixed priority order and the first match decides the list, which always starts with
 * LabelType.None. Each option uses the same constant as key and display text.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter.Utils
{
    internal class LabelTypePossibleValuesGenerator : ILabelTypePossibleValuesGenerator
    {
        private const string LabelTypeNone = "LabelType.None";
        private const string LabelTypeSlideLabel = "LabelType.SlideLabel";
        private const string LabelTypeTagHolder = "LabelType.TagHolder";
        private const string LabelTypeButton = "LabelType.Button";
        private const string LabelTypeTagHolderAndButton = "LabelType.TagHolderAndButton";

        /// <summary>
        /// Result by first matching rule: no relevant group gives an empty list;
        /// EmergencyStopSwitch or Reader gives None; KpModule adds SlideLabel; KeyOperatedSwitch or
        /// SelectorSwitch adds TagHolder; ControlElement adds TagHolder, Button and
        /// TagHolderAndButton. Example: {ControlElement, Reader} yields only None, because Reader
        /// is checked first.
        /// </summary>
        public IEnumerable<PossibleValueItem> GetPossibleValuesFor(ICollection<string> articleGroups)
        {
            if (!ContainsRelevantArticleGroup(articleGroups))
            {
                return Enumerable.Empty<PossibleValueItem>();
            }

            var possibleValues = new List<PossibleValueItem>
            {
                new(LabelTypeNone, LabelTypeNone)
            };

            if (articleGroups.Contains("EmergencyStopSwitch") || articleGroups.Contains("Reader"))
            {
                return possibleValues;
            }

            if (articleGroups.Contains("KpModule"))
            {
                possibleValues.Add(new PossibleValueItem(LabelTypeSlideLabel, LabelTypeSlideLabel));

                return possibleValues;
            }

            if (articleGroups.Contains("KeyOperatedSwitch") || articleGroups.Contains("SelectorSwitch"))
            {
                possibleValues.Add(new PossibleValueItem(LabelTypeTagHolder, LabelTypeTagHolder));

                return possibleValues;
            }

            // Reaching here means ControlElement is the matching group; an article also in
            // ControlElementsAccessory gets only None.
            if (!articleGroups.Contains("ControlElement") || articleGroups.Contains("ControlElementsAccessory"))
            {
                return possibleValues;
            }

            possibleValues.Add(new PossibleValueItem(LabelTypeTagHolder, LabelTypeTagHolder));
            possibleValues.Add(new PossibleValueItem(LabelTypeButton, LabelTypeButton));
            possibleValues.Add(new PossibleValueItem(LabelTypeTagHolderAndButton, LabelTypeTagHolderAndButton));

            return possibleValues;
        }

        private bool ContainsRelevantArticleGroup(ICollection<string> articleGroups)
        {
            return articleGroups.Contains("EmergencyStopSwitch") || articleGroups.Contains("Reader") || articleGroups.Contains("KpModule") ||
                   articleGroups.Contains("KeyOperatedSwitch") || articleGroups.Contains("SelectorSwitch") || articleGroups.Contains("ControlElement");
        }
    }
}
