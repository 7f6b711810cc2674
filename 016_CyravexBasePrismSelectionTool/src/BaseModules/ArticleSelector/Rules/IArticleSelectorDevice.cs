// IArticleSelectorDevice: the interface that ArticleSelectorDevice implements and its callers use (missing from the first commit).
using Accessory = Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Accessory;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules;

public interface IArticleSelectorDevice : Cyravex.Business.SelectionTool.RulePrototype.IBusinessObject
{
    IEnumerable<Accessory> Accessories { get; }
    IEnumerable<string> GetAvailableMlfbs();
}
