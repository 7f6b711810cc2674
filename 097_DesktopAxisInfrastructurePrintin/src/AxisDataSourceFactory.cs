/*
 * Creates an AxisDataSource for a given axis id, passing on the project and the shared formatting,
 * status, logging and portfolio-database services it received. The project serves both as the data
 * source's project adapter and as the source of the axis adapter.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
namespace Desktop.Axis.Infrastructure.Printing;

public class AxisDataSourceFactory : IAxisDataSourceFactory
{
	private readonly IProject _project;

	private readonly IFormatHelper _formatHelper;

	private readonly ISizerStatusCalculationService _statusCalculationService;

	private readonly ISizerLogging _sizerLogging;

	private readonly IDBAdapterForPortfolioSelection _dBAdapterForPortfolioSelection;

	public AxisDataSourceFactory(IProject project, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging, IDBAdapterForPortfolioSelection dBAdapterForPortfolioSelection)
	{
		_project = project;
		_formatHelper = formatHelper;
		_statusCalculationService = statusCalculationService;
		_sizerLogging = sizerLogging;
		_dBAdapterForPortfolioSelection = dBAdapterForPortfolioSelection;
	}

	/// <summary>
	/// The id is not checked here; whatever the project returns for it becomes the data source's
	/// axis adapter, and a new instance is built on every call.
	/// </summary>
	public IAxisDataSource GetAxisDataSource(string axisId)
	{
		return new AxisDataSource(_project, _project.GetAxis(axisId), _formatHelper, _statusCalculationService, _sizerLogging, _dBAdapterForPortfolioSelection);
	}
}
