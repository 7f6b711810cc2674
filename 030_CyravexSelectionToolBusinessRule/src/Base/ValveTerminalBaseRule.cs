/*
 * Base for device rules about valve terminals, offering checks whether a module, or any module in
 * a sequence, belongs to the ValveTerminal article group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public abstract class ValveTerminalBaseRule : BaseDeviceRule
    {
        protected bool HasValveTerminal(IEnumerable<Module> modules)
        {
            return modules.Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "ValveTerminal"));
        }

        protected bool IsValveTerminal(IArticle module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "ValveTerminal");
    }
}
