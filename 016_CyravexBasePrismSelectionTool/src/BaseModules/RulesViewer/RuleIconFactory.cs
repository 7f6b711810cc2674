/*
 * Builds a RuleIconControl for an Identifiable at a given icon size, setting both properties in an
 * object initializer and nothing else.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Controls.Icons;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer
{
    public class RuleIconFactory
    {
        public static RuleIconControl Create(Identifiable identifiable, IconSizes size)
        {
            return new RuleIconControl()
            {
                Identifiable = identifiable,
                IconSize = size,
            };
        }
    }
}
