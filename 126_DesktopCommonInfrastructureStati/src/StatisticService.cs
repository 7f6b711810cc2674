/*
 * Forwards each recorded event to the IStatistics held in one field, casting the enum to its
 * integer code.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Statistics;

public class StatisticService : IStatisticService
{
    /// <summary>
    /// Null until SetTstService runs, so SetTstService has to be called before any Record call.
    /// </summary>
    private IStatistics _tstStatisticsService = null!;

    public void SetTstService(IStatistics tstServices)
    {
        _tstStatisticsService = tstServices;
    }

    public void Record(StatisticEventId statisticEventId, IReadOnlyDictionary<string, string> parameters)
    {
        _tstStatisticsService.Record((int)statisticEventId, parameters);
    }

    public void Record(StatisticEventId statisticEventId)
    {
        _tstStatisticsService.Record((int)statisticEventId);
    }
}
