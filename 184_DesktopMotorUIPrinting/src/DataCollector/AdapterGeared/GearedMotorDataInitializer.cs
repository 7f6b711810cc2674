/*
 * Collects the details of an adapter geared motor for printing and serves as the base for the more
 * specific initializers. Initialize builds a details request from the axis's selected motor, its
 * load data, its portfolio and dimensioning settings and the results provider. It sends that
 * request to the details service synchronously and keeps the answer in GearedMotorDetailsResult.
 * Derived classes read that result through HasMotorDetails and HasDataId, so Initialize must run
 * before them, and Deinitialize clears the result again.
 */
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using System.Globalization;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Printing.DataCollector.AdapterGeared;
/// <summary>
/// This DataInitializer serves as a base class for all initializers for adapter geared motors.
/// </summary>
public class GearedMotorDataInitializer : IDataInitialize
{
	protected const double DefaultResolution = 96d;

	/// <summary>
	/// Initializes a new instance of the <see cref="GearedMotorDataInitializer"/> class.
	/// </summary>
	protected GearedMotorDataInitializer(IConfigurationResultsProviderFactory configResultsProviderFactory, IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> detailsService, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IFormatHelper formatHelper, ISizerLogging logger, IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
	{
		// None of the dependencies is null-checked here, so a missing service or factory only
		// fails later, inside Initialize.
		GetGearedMotorDetails = detailsService;
		FormatHelper = formatHelper;
		Logging = logger;
		Axis = axis;
		ConfigInputBuilderFactory = configInputBuilderFactory;
		AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
		ConfigResultsProviderFactory = configResultsProviderFactory;
		LoadDataProviderFactory = loadDataProviderFactory;
	}

	private IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> GetGearedMotorDetails { get; }

	/// <summary>
	/// Gets the format helper.
	/// </summary>
	protected IFormatHelper FormatHelper { get; }

	private ISizerLogging Logging { get; }

	/// <summary>
	/// Gets the sizer logger.
	/// </summary>
	protected ISizerLogger Logger => Logging?.GetLogger("Sizer4Printing");

	/// <summary>
	/// Gets the motor.
	/// </summary>
	protected IReadOnlyMotor Motor => Axis?.GetMotor();

	/// <summary>
	/// Gets the axis.
	/// </summary>
	protected IReadOnlyAxis Axis { get; }

	/// <summary>
	/// Both factories are used only while the request is built, and each is keyed by the axis Id.
	/// </summary>
	private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; set; }
	private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; set; }
	protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
	public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

	/// <summary>
	/// Gets the motor details result.
	/// </summary>
	protected GetAdapterGearedMotorDetailsResult GearedMotorDetailsResult { get; private set; }

	/// <summary>
	/// Gets a value indicating whether the motor details data is available.
	/// </summary>
	protected bool HasMotorDetails => GearedMotorDetailsResult != null;

	/// <summary>
	/// Gets a value indicating whether data ID is available.
	/// </summary>
	protected bool HasDataId => GearedMotorDetailsResult?.DataId != null;

	/// <summary>
	/// Gets a value indicating whether motion profile
	/// and mechanics of axis are available.
	/// </summary>
	protected bool AreMotionProfileAndMechanicsAvailable => Axis?.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() ?? false;

	/// <summary>
	/// Replaces GearedMotorDetailsResult with a fresh service answer, unless the axis has no motor
	/// selected.
	/// </summary>
	public void Initialize()
	{
		// Axis must be non-null here, because the input builder calls axis.GetMotor() without a
		// null-conditional.
		var inputData = CreateGetGearedMotorDetailsInputData(Axis, FormatHelper.GetCurrentCulture());
		if (inputData is null)
		{
			// With no motor there is no request, and GearedMotorDetailsResult keeps its previous
			// value (null after Deinitialize).
			return;
		}
		// RequestSync blocks until the service returns, so the result is ready as soon as
		// Initialize ends.
		GearedMotorDetailsResult = GetGearedMotorDetails.RequestSync(inputData);
	}

	/// <summary>
	/// Wraps a nullable double so that the report code can work only with SZDouble; for example,
	/// 2.5 becomes SZDouble(2.5), and null stays null.
	/// </summary>
	protected SZDouble? CheckValue(double? value)
	{
		return value is null ? null : new SZDouble(value.Value);
	}

	/// <summary>
	/// This overload lets callers pass either type to CheckValue, and it hands an SZDouble? back
	/// unchanged.
	/// </summary>
	protected SZDouble? CheckValue(SZDouble? value)
	{
		return value;
	}

	/// <summary>
	/// After this call HasMotorDetails and HasDataId both return false until Initialize succeeds
	/// again.
	/// </summary>
	public void Deinitialize()
	{
		GearedMotorDetailsResult = null;
	}

	/// <summary>
	/// Returns null only when no motor is selected on the axis; otherwise every part of the request
	/// is read from the axis at the moment of the call.
	/// </summary>
	private GetAdapterGearedMotorDetailsInput CreateGetGearedMotorDetailsInputData(IReadOnlyAxis axis, CultureInfo culture)
	{
		IReadOnlyMotor motor = axis.GetMotor();
		if (motor is null)
		{
			return null;
		}
		MotorProductDataId dataId = motor.GetSelectedBaseTypeDataId();
		ILoadDataProviderForRotaryMotors loadData = LoadDataProviderFactory.Create(axis.Id);
		// The standard supply system and the permanently divergent voltage are combined further
		// down into the data used to determine the motor voltages.
		StandardSupplySystem standardSupplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem();

		// One adapter reader supplies the dimensioning specifications, the portfolio settings and
		// the load-distribution data for the same axis and motor.
		var readFromAdapter = new ServiceInputReaderFromAdapter(axis, motor);
		var dimSpecs = readFromAdapter.ReadGearedDimensioningSpecifications();
		var customerSelectionSettings = readFromAdapter.ReadMotorPortfolioSettings();
		var permanentlyDivergentVoltageVal = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
		var dataToDetermineMotorVoltages = new DataToDetermineMotorVoltages(standardSupplySystem, permanentlyDivergentVoltageVal);
		var resultsProvider = ConfigResultsProviderFactory.CreateForAdapterGearedMotor(axis.Id);

		var distributionMotorOrderNumbers = readFromAdapter.LoadDistributionMotorOrderNumbers();
		var loadDistributionType = readFromAdapter.GetLoadDistributionType();

		// Argument order must match the input's constructor; the dimensioning specifications are
		// split into their motor part and their geared-specific part.
		return new GetAdapterGearedMotorDetailsInput(
			dataId,
			new LoadRelatedData(loadData),
			new PortfolioAndDimSpecSettings(customerSelectionSettings, dimSpecs.MotorDimSpecs, dimSpecs.GearedSpecificDimSpecs,dataToDetermineMotorVoltages),
			AuxiliaryInterfacesFactory.Create(axis),
			resultsProvider,
			true,
			distributionMotorOrderNumbers,
			loadDistributionType);

	}
}
