// Stand-in for the upload of rule-engine differences to the program's cloud log (a server not in the tree): they go to the program's log.
using Cyravex.Base.Services;
using Cyravex.Logging;

namespace Cyravex.SelectionTool.MainUIModule
{
    public class RuleEngineLogService : IRuleEngineLogService
    {
        public Task RecordLogAsync(IEnumerable<RuleDifference> differences)
        {
            foreach (var difference in differences ?? [])
            {
                GLog.Info(this, "Rule difference {rule} {version} {deviceType} {solution}",
                          difference.RuleName, difference.Version, difference.DeviceType, difference.SolutionId);
            }

            return Task.CompletedTask;
        }

        public Task RecordErrorAsync(RuleDifferenceError error)
        {
            GLog.Warning(this, "Rule difference error {version}: {message}", error?.Version, error?.Message);
            return Task.CompletedTask;
        }
    }
}
