using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Rule;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	/// <summary>
	/// Writes the names of rules not among the possible old rule ids to a temporary text file and
	/// opens it.
	/// </summary>
	public class ShowNotConvertedRulesCommand : ApplicationCommand
	{
		private readonly IRuleEngineService _ruleEngineService;
		private readonly IRulesEngine _rulesEngine;
		public ShowNotConvertedRulesCommand(IRuleEngineService ruleEngineService, IRulesEngine rulesEngine)
		{
			_ruleEngineService = ruleEngineService;
			_rulesEngine = rulesEngine;
		}
		public override void Execute(object parameter)
		{
			IEnumerable<string> possibleOldRuleIds = _ruleEngineService.PossibleOldRuleIds;
			IEnumerable<string> collection = _rulesEngine.Rules.Select((IRule r) => r.Name).Except(possibleOldRuleIds);
			// The temp file is renamed to .txt so it opens with the text handler; the file is left
			// behind afterwards.
			string text = Path.GetTempFileName();
			string text2 = Path.ChangeExtension(text, "txt");
			File.Move(text, text2);
			// An empty set still produces an empty file that is opened.
			File.WriteAllLines(text2, collection);
			ProcessHelper.StartProcess(text2);
		}
	}
}
