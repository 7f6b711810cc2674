// Rest of RampUpGroupPropertiesProvider: the data source that CreateResults fetches per axis group (missing from the first commit).
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using RenderHelper = Desktop.Common.Infrastructure.Commons.Printing.Helpers.IFormatHelper;

namespace Desktop.Motor.UI.Printing.RampUp;

public partial class RampUpGroupPropertiesProvider
{
	/// <summary>
	/// A new ramp-up strategy over the services of the container that the print provider configured.
	/// </summary>
	private RampUpDataCollectorStrategy GetDataSource()
	{
		var renderHelper = Resolver.Resolve<RenderHelper>();
		return new RampUpDataCollectorStrategyFactory(
			Project ?? Resolver.Resolve<IReadOnlyProject>(),
			Resolver.Resolve<ISS_CalculateRampUp>(),
			Resolver.Resolve<IRampUpCalculatorFactory>(),
			Resolver.Resolve<IStatusCalculationService>(),
			Resolver.Resolve<Desktop.Common.UI.Printing.Helpers.IFormatHelper>(),
			(content, resolution) => renderHelper.RenderToByteArray(content, resolution),
			Resolver.Resolve<ISizerLogging>(),
			Resolver.Resolve<ISizerGlobalization>(),
			Resolver.Resolve<IUnitGlobalization>(),
			Resolver.Resolve<IFeatureToggleState>()).Create();
	}
}
