/*
 * Keeps product-article information for the motor module of an axis. Initialize subscribes to that
 * module's device events when one exists and then rebuilds all product-article data. Deinitialize
 * runs the base teardown before unsubscribing from device events.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    public class MotorModuleProductArticlesController : BaseProductArticlesController
    {
        public MotorModuleProductArticlesController(IChangeObserver changeObserver, IReadOnlyAxis axis)
            : base(changeObserver, axis)
        {
        }

        public override void Deinitialize()
        {
            base.Deinitialize();
            UnRegisterFromDeviceEvents();
        }

        public override void Initialize()
        {
            var motorModule = Axis.GetMotorModule();
            if (motorModule != null)
            {
                RegisterForDeviceEvents(motorModule);
            }

            UpdateCompleteProductArticlesInformations();
        }
    }
}
