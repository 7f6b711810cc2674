/*
 * Lists the rule names known to the rules engine that are not among the service's possible old
 * rule ids, writes them to a temporary text file and opens it through the process helper.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Rule;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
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
			// Except is a set difference, so duplicate rule names also appear only once in the
			// output.
			IEnumerable<string> unconvertedRuleNames = _rulesEngine.Rules.Select((IRule r) => r.Name).Except(possibleOldRuleIds);
			// GetTempFileName creates an empty .tmp file; it is moved to a .txt name so the opened
			// file carries a text extension, and the move throws if that .txt name already exists.
			string tempFileName = Path.GetTempFileName();
			string textFileName = Path.ChangeExtension(tempFileName, "txt");
			File.Move(tempFileName, textFileName);
			File.WriteAllLines(textFileName, unconvertedRuleNames);
			ProcessHelper.StartProcess(textFileName);
		}
	}
}
