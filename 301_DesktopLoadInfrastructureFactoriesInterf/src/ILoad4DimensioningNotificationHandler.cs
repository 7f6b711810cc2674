using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Load.Infrastructure.Factories.Interfaces
{
    /// <summary>
    /// Registers a notifiable for the load changes of one axis that matter for dimensioning and
    /// follows the parts of the load (mechanical system, load cycle, motion profile) as they come and go.
    /// </summary>
    public interface ILoad4DimensioningNotificationHandler
    {
        void Register();

        void UnRegister();

        void Notify(IReadOnlySet<OccurredNotifications> notifications);
    }

    public interface ILoad4DimensioningNotificationHandlerFactory
    {
        ILoad4DimensioningNotificationHandler Create(string axisId, IChangeNotifiable notifiable);
    }
}
