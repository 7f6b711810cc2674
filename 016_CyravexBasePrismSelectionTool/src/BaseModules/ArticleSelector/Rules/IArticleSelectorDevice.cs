// IArticleSelectorDevice: the interface that ArticleSelectorDevice implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Accessory = Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Accessory;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules;

public interface IArticleSelectorDevice : Cyravex.Business.SelectionTool.RulePrototype.IBusinessObject
{
    IEnumerable<Accessory> Accessories { get; }
    IEnumerable<string> GetAvailableMlfbs();
}
