/*
 * Supplies input for the linear-motor details service and receives its state and result. Axis,
 * motor, load and flag access come from DetailsControllerStrategyBase, and registration listens
 * for five load-distribution notification ids on the axis. GetInputData builds a fresh
 * LinearMotorDetailsInputFactory from the current flags and injected providers on each call and
 * picks the motor id. SetMotorToShowDetails changes the id and flags and raises InputChanged.
 * SetSearchServiceState and SetSearchServiceResult store their values and raise ResultChanged,
 * which LinearMotorDetailsController handles.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.LinearMotor.LinearMotorServiceInputFactory;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
  public class LinearMotorDetailsControllerStrategy : DetailsControllerStrategyBase, ILinearMotorDetailsControllerStrategy, IControllerStrategy<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>, IControllerStrategyResult<GetLinearMotorDetailsResult>
  {
    /// <summary>
    /// Ids registered for this axis, the range 60603 to 60607.
    /// </summary>
    private readonly HashSet<int> _loadDistributionNotifications = new HashSet<int>()
    {
      60603,
      60604,
      60605,
      60606,
      60607
    };

    private IConverterDataProviderFactory ConverterDataProviderFactory { get; }

    private IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

    public ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; }

    public IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> GetDefaultFactorsForSimpleSelection { get; }

    private LinearMotorProductDataId LinearMotorProductDataId { get; set; }

    private int FreqConvSeriesId { get; set; }

    public LinearMotorDetailsControllerStrategy(
      IReadOnlyAxis axis,
      IChangeObserver changeObserver,
      bool considerOptions,
      bool useSelectedBaseTypeFromPersistence,
      IConverterDataProviderFactory converterDataProviderFactory,
      IConfigurationResultsProviderFactory configurationResultsProviderFactory,
      ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
      IAxisDataForMotorFactory axisDataForMotorFactory,
      IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelection)
      : base(axis, changeObserver, considerOptions, useSelectedBaseTypeFromPersistence)
    {
      this.ConverterDataProviderFactory = converterDataProviderFactory;
      this.ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
      this.LoadProviderFactory = loadProviderFactory;
      this.GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
      this.AxisDataForMotorFactory = axisDataForMotorFactory;
    }

    /// <summary>
    /// Registration is keyed by the read-only axis's Id.
    /// </summary>
    protected override void RegisterForLoadDistributionEvents() => this.ChangeObserver.Register((IChangeNotifiable) this, this.ReadOnlyAxis.Id, this._loadDistributionNotifications);

    protected override void UnRegisterFromLoadDistributionEvents()
    {
    }

    protected override void NotifyInputChanged()
    {
      // Copying the handler to a local means a subscriber removed after the null check cannot
      // cause a null invocation.
      EventHandler inputChanged = this.InputChanged;
      if (inputChanged == null)
        return;
      inputChanged((object) this, EventArgs.Empty);
    }

    protected void NotifyResultChanged()
    {
      EventHandler resultChanged = this.ResultChanged;
      if (resultChanged == null)
        return;
      resultChanged((object) this, EventArgs.Empty);
    }

    public event EventHandler InputChanged;

    public GetLinearMotorDetailsInput GetInputData()
    {
      LinearMotorDetailsInputFactory detailsInputFactory = new LinearMotorDetailsInputFactory(this.ReadOnlyAxis, this.ReadOnlyLoad4Dimensioning, this.ConsiderOptions, this.UseSelectedBaseTypeFromPersistence, this.ConverterDataProviderFactory, this.ConfigurationResultsProviderFactory, this.LoadProviderFactory, this.AxisDataForMotorFactory, this.GetDefaultFactorsForSimpleSelection);
      // By default the id comes from SetMotorToShowDetails; when a motor exists and the
      // persistence flag is set, it is replaced by the selected base type's order number, and a
      // null base type id yields an id built from a null order number.
      LinearMotorProductDataId motorDataId = this.LinearMotorProductDataId;
      _ = this.FreqConvSeriesId;
      if (this.ReadOnlyMotor != null && this.UseSelectedBaseTypeFromPersistence)
        motorDataId = new LinearMotorProductDataId(this.ReadOnlyMotor.GetSelectedLinearBaseTypeDataId()?.OrderNumber);
      return detailsInputFactory.CreateGetLinearMotorDetailsInput(motorDataId);
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
      // A state change also raises ResultChanged, so subscribers read ServiceState on that one
      // event.
      this.ServiceState = state;
      this.NotifyResultChanged();
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(GetLinearMotorDetailsResult result)
    {
      this.ServiceResult = result;
      this.NotifyResultChanged();
    }

    public event EventHandler ResultChanged;

    public SearchServiceState ServiceState { get; private set; }

    public GetLinearMotorDetailsResult ServiceResult { get; private set; }

    public int Progress { get; }

    public void SetMotorToShowDetails(
      LinearMotorProductDataId dataId,
      int freqConvSeriesId,
      bool useSelectedBaseTypeFromPersistence,
      bool considerOptions)
    {
      // All four values are stored before InputChanged fires, so a listener reading input sees
      // them together.
      this.LinearMotorProductDataId = dataId;
      this.FreqConvSeriesId = freqConvSeriesId;
      this.UseSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
      this.ConsiderOptions = considerOptions;
      this.NotifyInputChanged();
    }
  }
}
