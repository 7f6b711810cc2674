/*
 * Sets article counts through count associations while keeping each option value's selection and
 * count consistent. A count set for an option fans out over its associations. Each association
 * goes to the option-value path when its source is an article option value; otherwise only the
 * association's count is written. The option-value path clears the counts of sibling values for
 * single-selection options, updates the selected flag, and writes the count only if the value ends
 * up selected.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Collections;

namespace Cyravex.Business.ProductDefinition.Helper
{
    public class ArticleCountHelper
    {
        public static void SetCountByArticleOption(IProductDefinitionGraph graph, ArticleOption artOption, int value, bool changedByUser, bool setSelected = true)
        {
            if (artOption == null)
                return;
            IEnumerable<CountAssociation> articleAssociations = graph.GetArticleAssociations(artOption);
            foreach (CountAssociation association in articleAssociations)
            {
                SetCountByCountAssociation(graph, association, value, changedByUser, setSelected);
            }
        }

        public static void SetCountByCountAssociation(IProductDefinitionGraph graph, CountAssociation countAssociation, int value, bool changedByUser, bool setSelected = true)
        {
            ArticleOptionValue optionValue = countAssociation.Source as ArticleOptionValue;
            if (optionValue != null)
                SetCountByOptionValue(graph, optionValue, value, changedByUser, setSelected);
            else
                countAssociation.Count = value;
        }

        public static void SetCountByOptionValue(IProductDefinitionGraph graph, ArticleOptionValue artOptionValue, int articleCount, bool changedByUser, bool setSelected = true)
        {
            if (artOptionValue == null)
                return;

            ListOptionBase option = graph.GetOption(artOptionValue);
            // For Single and SingleCount, every value of the option is reset to 0 first, so only
            // the target can keep a count afterwards. This reset is skipped when setSelected is
            // false.
            if ((option.SelectionMode == SelectionModes.Single || option.SelectionMode == SelectionModes.SingleCount) && setSelected)
            {
                graph.GetOptionValues(option).ForEach(artOptVal => graph.GetArticleAssociation(artOptVal as ArticleOptionValue).Count = 0);
            }

            // A negative count matches neither branch and leaves the selection as it was. A
            // positive count with setSelected false also leaves it unchanged.
            if (articleCount > 0 && setSelected)
            {
                ProcessorValueHelper.SetSelectedByListValue(graph, artOptionValue, true, changedByUser);
            }
            else if (articleCount == 0)
            {
                ProcessorValueHelper.SetSelectedByListValue(graph, artOptionValue, false, changedByUser);
            }

            CountAssociation countAssociation = graph.GetArticleAssociation(artOptionValue);
            // The count follows the final selected flag. For example, count 3 with setSelected
            // false on an unselected value stores 0, and any deselected value ends at 0.
            if (artOptionValue.Selected)
                countAssociation.Count = articleCount;
            else
                countAssociation.Count = 0;
        }
    }
}
