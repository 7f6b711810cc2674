/*
 * Supplies breaking news items and keeps a hide flag, with an event for show-status changes.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.ValueObjects;

namespace Cyravex.Base.Services;

public interface IBreakingNewsService
{
    event Action<bool> ShowNewsStatusChanged; 

    IEnumerable<BreakingNews> GetBreakingNews();

    void SetHideStatus(bool status);

    bool GetHideStatus();
}
