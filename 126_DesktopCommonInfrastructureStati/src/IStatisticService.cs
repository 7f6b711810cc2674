/*
 * Declares reporting of usage events by enum id, optionally with string parameters, to an
 * IStatistics backend given through SetTstService.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Statistics;

public interface IStatisticService
{
    void SetTstService(IStatistics tstServices);
    void Record(StatisticEventId statisticEventId, IReadOnlyDictionary<string, string> parameters);
    void Record(StatisticEventId statisticEventId);
}
