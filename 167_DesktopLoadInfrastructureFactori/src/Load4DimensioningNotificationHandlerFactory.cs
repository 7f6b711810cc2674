/*
 * Creates a notification handler for one axis, looking the axis up in the project and sharing the
 * factory's change observer with every handler it creates.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class Load4DimensioningNotificationHandlerFactory : ILoad4DimensioningNotificationHandlerFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IChangeObserver _changeObserver;

        public Load4DimensioningNotificationHandlerFactory(IReadOnlyProject project, IChangeObserver changeObserver)
        {
            _project = project;
            _changeObserver = changeObserver;
        }

        /// <inheritdoc/>
        public ILoad4DimensioningNotificationHandler Create(string axisId, IChangeNotifiable notifiable)
        {
            var axis = _project.GetAxis(axisId);
            // The handler is returned unregistered, so the caller must call Register. If no axis
            // was found, Register subscribes nothing.
            var changeNotificationHandler = new Load4DimensioningNotificationHandler(_changeObserver, axis, notifiable);
            return changeNotificationHandler;
        }
    }
}
