/*
 * Exposes a line module's transformer-winding count, parallel-connection count and
 * dimensioning-specification result, raising DimSpecsChanged whenever one of the three actually
 * changes. The constructor builds a dimensioning-spec strategy and a state machine that drives the
 * injected service through it. Initialize starts the machine, listens to the strategy's
 * ResultChanged, registers for transformer-winding notifications on the line module's id and takes
 * an initial snapshot. Strategy results, observer notifications and the two setter methods all end
 * in RefreshDimSpecs, which re-reads the line module and the strategy result.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;
using Shared.Converter.DomainServices.LineModuleUpdateArticles.ConfigInputBuilder;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers;

public class LineModuleDimSpecsController : IController, IChangeNotifiable
{
    private readonly ISizerPluginPopUpService _pluginPopupService;
    private readonly IRepairLineModuleConfigControllerFactory _repairLineModuleConfigControllerFactory;
    private readonly ControllerStateMachine<IServiceBase<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>, GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult> _getDimensioningSpecificationsStateMachine;

    private readonly GetDimensioningSpecificationsControllerStrategy _getDimensioningSpecificationsControllerStrategy;

    private int _numberOfTransformerWinding;
    private int _numberOfParallelLineModules;

    private GetDimensioningSpecificationsResult _getDimensioningSpecificationsResult;

    public event EventHandler DimSpecsChanged;
    protected IChangeObserver ChangeObserver { get; }
    protected ILineModule LineModule { get; set; }

    /// <summary>
    /// The setter raises DimSpecsChanged only when the value differs, so a refresh with unchanged
    /// data stays silent; setting 2 when the count is already 2 does nothing.
    /// </summary>
    public int NumberOfTransformerWinding
    {
        get => _numberOfTransformerWinding;
        set
        {
            if (!value.Equals(_numberOfTransformerWinding))
            {
                _numberOfTransformerWinding = value;
                OnDimSpecsChanged();
            }
        }
    }

    /// <summary>
    /// Same change check as the winding count: only a different value is stored and announced.
    /// </summary>
    public int NumberOfParallelLineModules
    {
        get => _numberOfParallelLineModules;
        set
        {
            if (!value.Equals(_numberOfParallelLineModules))
            {
                _numberOfParallelLineModules = value;
                OnDimSpecsChanged();
            }
        }
    }

    /// <summary>
    /// Compared with ObjectsEqual before storing, so a result that ObjectsEqual treats as equal
    /// raises no event. The private setter leaves RefreshDimSpecs as the only writer.
    /// </summary>
    public GetDimensioningSpecificationsResult GetDimensioningSpecificationsResult
    {
        get => _getDimensioningSpecificationsResult;
        private set
        {
            if (!value.ObjectsEqual(_getDimensioningSpecificationsResult))
            {
                _getDimensioningSpecificationsResult = value;
                OnDimSpecsChanged();
            }
        }
    }

    /// <summary>
    /// Only transformer-winding changes are subscribed here, under the line module's id at
    /// Initialize.
    /// </summary>
    private readonly HashSet<int> _converterNotifications = [(int)LineModuleNotifications.LineModuleTransformerWindingChanged];

    public LineModuleDimSpecsController(
        IChangeObserver changeObserver,
        IDCLink dcLink,
        ILineModule lineModule,
        ISizerPluginPopUpService pluginPopUpService,
        IRepairLineModuleConfigControllerFactory repairLineModuleConfigControllerFactory,
        IServiceBase<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult> getDimensioningSpecifications, IDCLinkForLineModuleFactory dcLinkForLineModuleFactory, ISizerLogger logger)
    {
        _pluginPopupService = pluginPopUpService;
        _repairLineModuleConfigControllerFactory = repairLineModuleConfigControllerFactory;

        LineModule = lineModule;

        ChangeObserver = changeObserver;

        // The strategy is created here rather than injected, and receives this controller's change
        // observer and line module. The state machine below pairs it with the injected
        // dimensioning-spec service.
        _getDimensioningSpecificationsControllerStrategy = new GetDimensioningSpecificationsControllerStrategy(changeObserver,
            dcLink,
            lineModule,
            dcLinkForLineModuleFactory);

        _getDimensioningSpecificationsStateMachine = new ControllerStateMachine<IServiceBase<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>, GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>(getDimensioningSpecifications,
            _getDimensioningSpecificationsControllerStrategy,
            logger);
    }

    public virtual void Initialize()
    {
        _getDimensioningSpecificationsStateMachine.Initialize();
        _getDimensioningSpecificationsControllerStrategy.ResultChanged += OnResultChanged;

        // Both the strategy event and the observer registration are active before the initial
        // RefreshDimSpecs reads current values.
        ChangeObserver.Register(this, LineModule.Id, _converterNotifications);

        RefreshDimSpecs();
    }

    public void Deinitialize()
    {
        // Teardown reverses Initialize: observer first, then the strategy event, then the state
        // machine.
        ChangeObserver.UnRegisterAll(this);
        _getDimensioningSpecificationsControllerStrategy.ResultChanged -= OnResultChanged;
        _getDimensioningSpecificationsStateMachine.Deinitialize();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The notification contents are ignored; any notification leads to a full refresh through
        // the overridable UpdateDimSpecs.
        UpdateDimSpecs();
    }

    public void SetNumberOfTransformerWinding(int transformerWinding)
    {
        // The line module is updated first, and the refresh then reads the new count back from it.
        // The property setter raises DimSpecsChanged if the count differs.
        LineModule.SetNumberOfTransformerWinding(transformerWinding);
        RefreshDimSpecs();
    }

    public void SetNumberOfParallelConnections(int numberOfParallelConnections)
    {
        // Builds a repair controller for the requested parallel count. If it yields an
        // update-article controller, a modal popup is shown for it, and its UpdatedArticles (null
        // when the popup returns null) are applied together with the new count. When no
        // update-article controller is created, nothing is applied or refreshed.
        var configInput = new ConfigInput4NumberOfParallel(numberOfParallelConnections);
        var lineModuleConfigController = _repairLineModuleConfigControllerFactory.Create(LineModule, configInput);
        INewUpdateArticleController updateArticleController = lineModuleConfigController.CreateUpdateArticleController();

        if (updateArticleController != null)
        {
            var popUpViewModelResult = NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, _pluginPopupService, true, false);
            lineModuleConfigController.SetUpdatedArticlesOnParallelChange(popUpViewModelResult?.UpdatedArticles, numberOfParallelConnections);
            RefreshDimSpecs();
        }
    }

    /// <summary>
    /// Virtual hook for what a notification does; the base version just refreshes.
    /// </summary>
    protected virtual void UpdateDimSpecs()
    {
        RefreshDimSpecs();
    }

    private void RefreshDimSpecs()
    {
        // Each assignment goes through a change-checking setter, so one refresh can raise
        // DimSpecsChanged up to three times, once per changed value.
        NumberOfTransformerWinding = LineModule.GetNumberOfTransformerWinding();
        NumberOfParallelLineModules = LineModule.GetNumberOfParallelConnections();
        GetDimensioningSpecificationsResult = _getDimensioningSpecificationsControllerStrategy.Result;
    }

    private void OnResultChanged(object sender, EventArgs e)
    {
        RefreshDimSpecs();
    }

    protected void OnDimSpecsChanged()
    {
        DimSpecsChanged?.Invoke(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
