using System;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.ChangeListener;

/// <summary>
/// Receives the notifications that occurred for the changes it asked for.
/// </summary>
public interface IChangeNotifiable
{
    /// records the changes, which are causing the request
    void Notify(IReadOnlySet<OccurredNotifications> notifications);

    /// <summary>
    /// Restates object.GetType so it can be called through the interface.
    /// </summary>
    Type GetType();
}
