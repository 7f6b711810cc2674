/*
 * Requirements controller for motor modules that adds no behaviour of its own: it passes the
 * change observer, read-only axis, converter data factory and motor data factory straight to the
 * base requirements controller.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    public class RequirementsForMotorModuleController : BaseRequirementsController
    {
        public RequirementsForMotorModuleController(IChangeObserver changeObserver, IReadOnlyAxis readOnlyAxis, IConverterDataFactory converterDataFactory, IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory)
        : base(changeObserver, readOnlyAxis, converterDataFactory, motorData4ConverterDimensioningFactory)
        {
        }
    }
}
