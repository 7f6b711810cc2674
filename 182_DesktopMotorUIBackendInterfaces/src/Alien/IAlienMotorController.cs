/*
 * Declares what the alien motor controller offers beyond the generic controller and
 * selected-features contracts: motor data and application requirement providers, the product
 * articles controller, and a strategy for the alien motor details.
 */
using Desktop.Common.UI.Backend.Controller;

using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.Interfaces.Common;

using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.Alien;

public interface IAlienMotorController : IController, ISelectedFeaturesController
{
	IMotorDataProvider MotorDataProvider { get; }
	IApplicationRequirementsProvider ApplicationRequirementsProvider { get; }
	IProductArticlesController ProductArticlesController { get; }

	IControllerStrategyResult<GetAlienMotorDetailsResult> GetDetailsControllerStrategy { get; }
}
