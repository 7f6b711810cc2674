/*
 * Shows the minimum structure size and software pattern elements only when pattern identification
 * is switched on. While they are shown, the software pattern list is refilled from the PatGenius
 * group of the CodeReadingSystems catalog.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class PatternOptionsVisibility : IdentTriggeredActionBase
    {
        public PatternOptionsVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) 
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "IdentifyPattern";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalBool identifyPatternOption = CodeReaderStructureHelper.GetIdentifyPatternOption(model);
            // A hidden identify-pattern option hides both dependent elements, even when its value
            // is true.
            bool optionsVisible = identifyPatternOption.Visible && identifyPatternOption.ValueIsEqualTo(true);

            CodeReaderStructureHelper.GetMinStructureSizePatternMatchingOption(model).Visible = optionsVisible;

            UserSelectionConfiguratorList softwarePatternList = CodeReaderStructureHelper.GetSoftwarePatternList(model);
            softwarePatternList.Visible = optionsVisible;
            // The software pattern list is refilled only while shown, and hiding it keeps its
            // previous content.
            if (optionsVisible)
            {
                IEnumerable<string> patGeniusMembers = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "PatGenius");
                UpdateOrderedArticleList(model, softwarePatternList, patGeniusMembers);
            }
        }
    }
}
