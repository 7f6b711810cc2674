/*
 * Builds a load cycle data source for a single axis. It looks the axis up in the project, takes
 * its load group's load cycle and its load distribution, and combines them with a discretizer, the
 * axis's mechanical system data source and the injected helper services. Those services are held
 * unchanged and handed on to every data source it creates, so each one shares the same formatting,
 * status and logging services.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Load.Infrastructure;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.UI.PrintingNewGen
{
  public class LoadCycleDataSourceFactory : ILoadCycleDataSourceFactory
  {
    private readonly IProject _project;
    private readonly IMechanicalSystemsDataSourceFactory _mechanicalSystemsDataSourceFactory;
    private readonly ILoadCycleCurveCreator _loadCycleCurveCreator;
    private readonly ILoadDiscretizerFactory _loadDiscretizerFactory;
    private readonly IFormatHelper _formatHelper;
    private readonly ISizerStatusCalculationService _statusCalculationService;
    private readonly ISizerLogging _sizerLogging;

    public LoadCycleDataSourceFactory(
      IProject project,
      IMechanicalSystemsDataSourceFactory mechanicalSystemsDataSourceFactory,
      ILoadCycleCurveCreator loadCycleCurveCreator,
      ILoadDiscretizerFactory loadDiscretizerFactory,
      IFormatHelper formatHelper,
      ISizerStatusCalculationService statusCalculationService,
      ISizerLogging sizerLogging)
    {
      this._project = project;
      this._mechanicalSystemsDataSourceFactory = mechanicalSystemsDataSourceFactory;
      this._loadCycleCurveCreator = loadCycleCurveCreator;
      this._loadDiscretizerFactory = loadDiscretizerFactory;
      this._formatHelper = formatHelper;
      this._statusCalculationService = statusCalculationService;
      this._sizerLogging = sizerLogging;
    }

    /// <summary>
    /// The axis is looked up twice, once for the load cycle and once for the distribution settings.
    /// The discretizer is built from the same axis id and that distribution. Only the load group is
    /// null-checked; when it is absent, a null load cycle is passed on rather than stopping
    /// creation.
    /// </summary>
    public ILoadCycleDataSource GetLoadCycleDataSource(string axisId) => (ILoadCycleDataSource) new LoadCycleDataSource(this._project.GetAxis(axisId).GetLoadAdapter().GetLoadGroup()?.GetLoadCycle(), this._loadDiscretizerFactory.Create(axisId, ((IReadOnlyLoadDistributionSettings) this._project.GetAxis(axisId).GetLoadDistributionSettings()).GetLoadDistribution()), this._loadCycleCurveCreator, this._mechanicalSystemsDataSourceFactory.GetMechanicalSystemDataSource(axisId), this._formatHelper, this._statusCalculationService, this._sizerLogging);
  }
}
