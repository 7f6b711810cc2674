/*
 * Records rule differences and errors asynchronously; awaiting the returned Task surfaces any
 * failure.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cyravex.Base.Services;

public interface IRuleEngineLogService
{
    Task RecordLogAsync(IEnumerable<RuleDifference> differences);
    Task RecordErrorAsync(RuleDifferenceError error);
}
