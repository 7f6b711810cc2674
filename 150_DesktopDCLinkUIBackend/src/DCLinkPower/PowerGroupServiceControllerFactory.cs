/*
 * Holds the shared dependencies for power group service controllers and builds one
 * PowerGroupServiceController for each DC link on request.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Factories;
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower;

public class PowerGroupServiceControllerFactory(
    IChangeObserver changeObserver,
    IProject project,
    IUnitConverter unitConverter,
    ISS_GetPowerGroupData service,
    IAxisDataForDcLinkFactory axisDataFactory,
    IConverterForDcLinkFactory converterDataForDcLinkFactory,
    ISizerLogger logger) : IPowerControllerFactory<PowerGroupServiceController>
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IProject _project = project;
    public IUnitConverter UnitConverter { get; } = unitConverter;
    public ISS_GetPowerGroupData Service { get; } = service;
    public IAxisDataForDcLinkFactory AxisDataFactory { get; } = axisDataFactory;
    public IConverterForDcLinkFactory ConverterDataForDcLinkFactory { get; } = converterDataForDcLinkFactory;
    /// <summary>
    /// Private, unlike the other dependencies, and reaches the outside only through
    /// CreateController.
    /// </summary>
    private ISizerLogger Logger { get; } = logger;

    /// <summary>
    /// Each call creates a new controller. Every controller gets the same observer, project, unit
    /// converter, service, factories and logger instances, so only the DC link differs between
    /// them.
    /// </summary>
    public PowerGroupServiceController CreateController(IDCLink dcLink) =>
        new(this._changeObserver, this._project, dcLink, this.UnitConverter, this.Service, this.AxisDataFactory, this.ConverterDataForDcLinkFactory, this.Logger);
}
