/*
 * Controls the text-reading options and which text software articles are offered. The text size,
 * code quality text, special text and software list share one visibility flag. That flag is true
 * only when the identify text option is visible and set to true. When the flag is false, the
 * method returns without touching the software list's contents. When it is true, the special text
 * value picks the TextGeniusPlus or the TextGenius article group for the ordered list.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class TextOptionsVisibility : IdentTriggeredActionBase
    {
        public TextOptionsVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string?> Triggers
        {
            get
            {
                yield return "IdentifyText";
                yield return "SpecialText";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
        {
            UserSelectionConfiguratorOptionalBool identifyTextOption = CodeReaderStructureHelper.GetIdentifyTextOption(model);
            // ValueIsEqualTo(true) is used, so an unset option counts the same as false and hides
            // all the dependent options.
            bool visible = identifyTextOption.Visible && identifyTextOption.ValueIsEqualTo(true);
            CodeReaderStructureHelper.GetTextSizeOption(model).Visible = visible;
            CodeReaderStructureHelper.GetCodeQualityTextOption(model).Visible = visible;

            UserSelectionConfiguratorOptionalBool specialTextOption = CodeReaderStructureHelper.GetSpecialTextOption(model);
            specialTextOption.Visible = visible;
            UserSelectionConfiguratorList softwareTextList = CodeReaderStructureHelper.GetSoftwareTextList(model);
            softwareTextList.Visible = visible;

            // When the flag is false, the software list is only hidden; its previous articles stay
            // in place.
            if (!visible)
            {
                return;
            }

            IEnumerable<string?> availableValues;

            // Visible was just set to true on the line above, so here only the special text value
            // decides. Example: special text true gives TextGeniusPlus; false or unset gives
            // TextGenius.
            if (specialTextOption.Visible && specialTextOption.ValueIsEqualTo(true))
            {
                availableValues = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "TextGeniusPlus");
                UpdateOrderedArticleList(model, softwareTextList, availableValues);
            }
            else
            {
                availableValues = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "TextGenius");
                UpdateOrderedArticleList(model, softwareTextList, availableValues);
            }
        }
    }
}
