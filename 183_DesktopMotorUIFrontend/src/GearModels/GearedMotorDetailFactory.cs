/*
 * Turns one geared-motor dimensioning result into display rows: SuitabilityDetailModel rows for
 * suitability, product-detail and brake tables, and DetailModel rows for operating values. Private
 * expression-bodied properties walk into the stored result with null-conditional chains. The
 * public Get... methods put private Create... methods together in a fixed display order, and each
 * Create... method formats a current value, a limit, a unit and a status icon. Most Create...
 * methods go through CreateModel, which runs their lambda only when IsSuitabilityDataAvailable
 * holds; otherwise the row keeps "not available" placeholder values. The planetary flag picks
 * which gearbox rows appear, and creators that return null drop their row, because the lists
 * filter nulls out.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Helpers;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Frontend.Common.Models;
using Cyravex.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Type = Shared.Motor.DomainModel.Enums.Type;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Frontend.GearModels;

/// <summary>
/// Every input is held in readonly fields or get-only properties and no model is cached, so each
/// public call builds fresh models from the same constructor data.
/// </summary>
public sealed class GearedMotorDetailFactory : DetailFactory, IGearedDetailFactory
{
	/// <summary>
	/// Percentage limit used for the gearbox mechanical utilization rows. It is passed as the
	/// second value to GetSuitabilityDetailModelWithOptimal, so it is converted in the same unit
	/// group as the utilization itself.
	/// </summary>
	private const int UtilizationLimit = 100;
	private readonly GetGearedMotorDetailsResult _getMotorDetailsResult;
	private readonly AmbientConditionsMotor _motorAmbientConditions;
	private readonly GearedDimensioningSpecifications _dimensioningSpecifications;
	/// <summary>
	/// Chooses between the planetary row set and the standard gearbox row set in every gearbox list
	/// below.
	/// </summary>
	private readonly bool _isPlanetaryGearbox;
	/// <summary>
	/// Nullable; only MotorSolution.ConverterDutyMotor lets CreateSpeedUtilization produce a row,
	/// and null counts as any other solution.
	/// </summary>
	private readonly MotorSolution? _motorSolution;
	/// <summary>
	/// When true, the speed utilization, insulation strength, combination and selected converter
	/// rows are dropped, and the terminal voltage row is relabelled as supply voltage.
	/// </summary>
	private readonly bool _isConverterIntegrated;

	private IFeatureToggleState FeatureToggleState { get; }

	/// <summary>
	/// Every unit conversion and unit text in this class goes through this instance, which the
	/// factory creates once per factory object.
	/// </summary>
	private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

	/// <summary>
	/// Yields null if any link of the chain is missing. Code inside CreateModel lambdas
	/// dereferences its members directly, because those lambdas only run when
	/// IsSuitabilityDataAvailable holds.
	/// </summary>
	private MotorDimensioningStatus DimensioningStatus => _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningStatus;

	private GearedMotorCatalogData MotorCatalogData => _getMotorDetailsResult?.GearedMotorCatalogData;

	private MotorVoltageData MotorVoltageData => _getMotorDetailsResult?.MotorVoltageData;

	private GearedMotorOrDriveSystemData GearedMotorOrDriveSystemData => _getMotorDetailsResult?.GearedMotorData;

	/// <summary>
	/// The motor's part of the result. ConnectedMotorDimResults and ElectricalBrakingChecksResult
	/// below are read from it.
	/// </summary>
	private MotorCompleteDimensioningData MotorDimensioningDetailResults => GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;

	private RotaryMotorDimensioningResults ConnectedMotorDimResults => MotorDimensioningDetailResults?.DimensioningResults;

	private ElectricalBrakingChecksResult ElectricalBrakingChecksResult => MotorDimensioningDetailResults?.ElectricalBrakingChecksResult;

	/// <summary>
	/// Gearbox check statuses, kept apart from the motor DimensioningStatus. Gearbox rows take
	/// their icons from here.
	/// </summary>
	private GearBoxDimensioningStatus GearBoxDimensioningStatus => _getMotorDetailsResult?.GearedMotorData?.GearBoxDimensioningStatus;

	private GearBoxData GearBoxData => GearedMotorOrDriveSystemData?.GearBoxData;

	private GearBoxDimensioningResults GearBoxDimensioningResults => GearedMotorOrDriveSystemData?.GearBoxDimensioningResults;

	/// <summary>
	/// True only when the factory is neither pending nor in error and the result says the product
	/// exists in the database. A null result or a null flag counts as false. It decides whether the
	/// real gearbox rows or the placeholder rows are built, and whether CreateModel runs its
	/// lambda.
	/// </summary>
	private bool IsSuitabilityDataAvailable => !_isPending && !_errorOccurred && (_getMotorDetailsResult?.ProductAvailableInDatabase ?? false);

	/// <summary>
	/// No null-conditional operators here, so this throws when the dimensioning or product data is
	/// absent. In GetSuitabilityData it is checked after a GearedMotorData null test, so &amp;&amp;
	/// short-circuits before it is read; elsewhere it is read inside gated lambdas or availability
	/// branches.
	/// </summary>
	private Type Type => MotorDimensioningDetailResults.ProductData.BasicData.Type;

	/// <summary>
	/// isPending, errorOccurred and globalization go to the base class; the _isPending,
	/// _errorOccurred and _globalization members used throughout come from there.
	/// </summary>
	public GearedMotorDetailFactory(bool isPending,
		bool errorOccurred,
		GetGearedMotorDetailsResult getMotorDetailsResult,
		AmbientConditionsMotor motorAmbientConditions,
		GearedDimensioningSpecifications dimensioningSpecifications,
		bool isPlanetaryGearbox,
		MotorSolution? motorSolution,
		bool isConverterIntegrated,
		ISizerGlobalization globalization,
		IFeatureToggleState featureToggleState) : base(isPending, errorOccurred, globalization)
	{
		_getMotorDetailsResult = getMotorDetailsResult;
		_motorAmbientConditions = motorAmbientConditions;
		_dimensioningSpecifications = dimensioningSpecifications;
		_motorSolution = motorSolution;
		_isPlanetaryGearbox = isPlanetaryGearbox;
		_isConverterIntegrated = isConverterIntegrated;
		FeatureToggleState = featureToggleState;
	}


	/// <summary>
	/// Result models for the enum <see cref="GearedMotorProductDetailOrCombinationSuitabilityData"/> -> <see cref="GearedMotorProductDetailOrCombinationSuitabilityData.MotorGearboxCombination"/>
	/// </summary>
	/// <returns>The models</returns>
	public IEnumerable<SuitabilityDetailModel> GetMotorGearboxCombinationSuitability(bool showDetails)
	{
		// Thermal and max-utilization rows appear here only when the thermal model is used.
		// GetSuitabilityData builds them in the opposite case, so each of the two rows belongs to
		// exactly one of the two lists. A null UseThermalModel compares unequal to true, so both
		// stay null here.
		var thermalUtilization = _getMotorDetailsResult?.UseThermalModel == true ? CreateThermalUtilization() : null;
		var maxUtilization = _getMotorDetailsResult?.UseThermalModel == true ? CreateMaxUtilization() : null;

		// Drops the rows left null above. With the thermal model off, the result is an empty
		// sequence.
		return new List<SuitabilityDetailModel>() { thermalUtilization, maxUtilization, }.Where(x => x != null);
	}

	public override IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails)
	{
		// Mirror of GetMotorGearboxCombinationSuitability: these rows are built only when the
		// thermal model is off, and stay null otherwise.
		var thermalUtilization = _getMotorDetailsResult?.UseThermalModel == true ? null : CreateThermalUtilization();
		var maxUtilization = _getMotorDetailsResult?.UseThermalModel == true ? null : CreateMaxUtilization();

		// With the thermal model, the max load torque row is forced visible whatever showDetails
		// says, because the thermal check needs it on view.
		var maxLoadTorque = _getMotorDetailsResult?.UseThermalModel == true ? CreateMaxLoadTorque(true) : CreateMaxLoadTorque(showDetails); // special case as part of query for thermal check have to be shown
		var speedUtilization = CreateSpeedUtilization(showDetails);

		// A missing status anywhere in the chain becomes Unknown before the helper builds the
		// overload rows, so the helper always receives a concrete status.
		var overload = Helper.GetOverloadModels(DimensioningStatus?.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Unknown, ConnectedMotorDimResults?.OverloadResults);
		var staticLoadTorque = Helper.GetDetailThermalStaticTorque(
			MotorDimensioningDetailResults?.AdjustedData?.ThermalStaticTorqueDerated,
			DimensioningStatus?.LoadMotor?.Ok_Mot_Static_WorkLoad_Thermal,
			ConnectedMotorDimResults?.MaxStaticLoadTorqueAtLowSpeed,
			ConnectedMotorDimResults?.DimensionedByEffectiveTorque,
			showDetails);
		// Every row is created up front even if a later condition leaves it out. Several creators
		// return null (speed utilization, insulation strength, optimized for, combination,
		// selected converter) to remove their row.
		var speedUtilizationWithoutVpm = CreateLoadSpeedSpeedWithoutVpm(showDetails);
		var maxLoadSpeed = CreateMaxLoadSpeed(showDetails);
		var terminalVoltage = CreateTerminalVoltage(showDetails);
		var insulationStrength = CreateInsulationStrength(showDetails);
		var gearboxInstallationAltitude = CreateInstallationAltitude(showDetails);
		var gearboxAmbientTemperature = CreateAmbientTemperature(showDetails);
		var energyEfficiency = CreateEnergyEfficiency(showDetails);
		var optimizedFor = CreateOptimizedFor(showDetails);
		var motorFrequency = CreateMotorFrequency(showDetails);
		var combination = CreateCombination(showDetails);
		var dimensioningSpecs = CreateDimensioningSpecs(showDetails);
		var portfolioSelection = CreatePortfolioSelection(showDetails);
		var motorEncoderSafety = CreateMotorEncoderSafety(showDetails);
		var operatingConditions = CreateMotorOperatingConditions(showDetails);
		var selectedFreqConv = CreateSelectedFreqConv(showDetails);
		var currentComputable = CreateCurrentComputable(showDetails);
		var loadDistributionMotorOrderNumberWarningModel = CreateLoadDistributionMotorOrderNumberWarning();

		// The order of additions is the display order: motor utilization first, then overload,
		// speed and torque rows, environment rows, then the specification and status-only rows.
		var models = new ObservableCollection<SuitabilityDetailModel>
		{
			// Motor situation
			thermalUtilization,
			maxUtilization,
		};

		// The overload helper can return several rows, so they are appended as a range right after
		// the two utilization rows.
		models.AddRange(overload);

		models.Add(speedUtilization);
		models.Add(maxLoadTorque);
		models.Add(staticLoadTorque);
		models.Add(speedUtilizationWithoutVpm);
		models.Add(maxLoadSpeed);
		models.Add(terminalVoltage);
		models.Add(insulationStrength);
		models.Add(gearboxInstallationAltitude);
		models.Add(gearboxAmbientTemperature);
		// The base helper receives the collection itself and decides from the product data and
		// ambient conditions whether to add a coolant temperature row.
		AddCoolantTemperature(showDetails, models, MotorDimensioningDetailResults?.ProductData?.BasicData, _motorAmbientConditions);

		// Energy efficiency and motor frequency apply only to products whose Type flags include
		// MainsMotorAtConverter. HasFlag tests one bit of a combined flags value.
		if (_getMotorDetailsResult?.GearedMotorData != null && Type.HasFlag(Type.MainsMotorAtConverter))
		{
			models.Add(energyEfficiency);
		}

		if (_getMotorDetailsResult?.GearedMotorData != null && Type.HasFlag(Type.MainsMotorAtConverter))
		{
			models.Add(motorFrequency);
		}

		// CreateOptimizedFor returns null when the catalog data lacks an optimized-for value, so
		// that null case is checked in addition to the Servo flag.
		if (_getMotorDetailsResult?.GearedMotorData != null && Type.HasFlag(Type.Servo) && optimizedFor != null)
		{
			models.Add(optimizedFor);
		}

		models.Add(combination);
		models.Add(dimensioningSpecs);
		models.Add(portfolioSelection);
		models.Add(motorEncoderSafety);
		models.Add(currentComputable);

		models.Add(operatingConditions);
		models.Add(selectedFreqConv);
		models.Add(loadDistributionMotorOrderNumberWarningModel);

		// Removes every null row, including those from creators that opted out, so callers never
		// receive null entries.
		return models.Where(x => x != null);
	}

	/// <summary>
	/// Lazy iterator: nothing is built until the caller enumerates. The availability test picks
	/// between calculated rows and placeholder rows with the same ids.
	/// </summary>
	public IEnumerable<SuitabilityDetailModel> GetGearBoxSuitabilityData(bool showDetails)
	{
		if (IsSuitabilityDataAvailable)
		{
			foreach (var singleModel in GetSubstantialGearboxSuitability(showDetails))
			{
				yield return singleModel;
			}
		}
		else
		{
			foreach (var singleModel in GetEmptyGearboxSuitability(showDetails))
			{
				yield return singleModel;
			}
		}
	}

	/// <summary>
	/// Standard-only rows (oil temperature, mechanical utilization) come first, then rows shared by
	/// both gearbox kinds, then the bearing lifetime rows, and planetary-only rows last.
	/// </summary>
	private IEnumerable<SuitabilityDetailModel> GetSubstantialGearboxSuitability(bool showDetails)
	{
		if (!_isPlanetaryGearbox)
		{
			// Oil temperature is always visible; the true passed inside CreateOilTemperature
			// ignores showDetails.
			yield return CreateOilTemperature();

			// When an output shaft utilization exists, utilization is split into a torque row with
			// its own tooltip plus a radial force row. Otherwise a single row with the generic id
			// is shown.
			if (GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft != null)
			{
				yield return CreateMechanicalUtilizationTorque("ID_Mechanical_Utilization_Tooltip");
				yield return CreateMechanicalUtilizationRadialForce();
			}
			else
			{
				yield return CreateMechanicalUtilizationTorque();
			}
		}

		yield return CreateOutputTorque(showDetails);

		// Null means no emergency-off torque could be determined for this gearbox kind, so no row
		// is shown.
		var emergencyOffModel = CreateOutputTorqueEmergencyOff(showDetails);
		if (emergencyOffModel != null)
		{
			yield return emergencyOffModel;
		}

		var inputSpeedModel = CreateInputSpeed(showDetails);

		yield return inputSpeedModel;

		// Present only when electrical braking produced a motor braking load point.
		var maxGearboxInputSpeed4ElectricalBraking = CreateInputSpeed4ElectricalBraking(showDetails);
		if (maxGearboxInputSpeed4ElectricalBraking != null)
		{
			yield return maxGearboxInputSpeed4ElectricalBraking;
		}

		yield return CreateGearboxInstallationAltitude(showDetails);

		yield return CreateGearboxAmbientTemperature(showDetails);

		// Bearing lifetime rows need both a standard gearbox and the BearingLifetimeExpert feature
		// toggle. The output shaft variant is split off the same way as the mechanical utilization
		// rows above.
		if (_isPlanetaryGearbox == false && FeatureToggleState.BearingLifetimeExpert)
		{
            if (GearBoxDimensioningResults?.BearingLifetimeOutputShaft != null)
            {
                yield return CreateBearingLifetime(showDetails, "ID_Bearing_Lifetime_Tooltip");
                yield return CreateBearingLifetimeOutputShaft(showDetails);
            }
            else
            {
                yield return CreateBearingLifetime(showDetails);   
            }
        }

		// Yields nothing for standard gearboxes, because the helper checks the planetary flag
		// itself.
		foreach (var singleModel in GetPlanetarySuitabilityDetailSpecialModels(showDetails))
		{
			yield return singleModel;
		}
    }

	/// <summary>
	/// The four range-checked rows are always produced for planetary gearboxes. Each lifetime row
	/// appears only when its own lifetime field is non-null, so any subset of those five can
	/// appear.
	/// </summary>
	private IEnumerable<SuitabilityDetailModel> GetPlanetarySuitabilityDetailSpecialModels(bool showDetails)
	{
		if (_isPlanetaryGearbox)
		{
			yield return CreateInputSpeedThermal(showDetails);
			yield return CreateLeverArmSuitability(showDetails);
			yield return CreateMaxRadialForceSuitability(showDetails);
			yield return CreateMaxTiltingTorqueSuitability(showDetails);

	        if (GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.GearboxLifetime != null)
	        {
	            yield return CreateServiceLifeOfGearbox(showDetails);
	        }

	        if (GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.OutputBearingLifetime != null)
	        {
	            yield return CreateServiceLifeOfOutputBearing();
	        }

	        if (GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.InnerSlidingBearingStatus != null)
	        {
	            yield return CreateSlidingBearingSuitability(showDetails);
	        }

	        if (GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.CrownWheelStatus != null)
	        {
	            yield return CreateCrownWheelSuitability(showDetails);
	        }

	        if (GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.OutputSlidingBearingStatus != null)
	        {
	            yield return CreateSecondOutputBearingSuitability(showDetails);
	        }
		}
	}

	/// <summary>
	/// Placeholder rows for when no calculated data is available. Each has empty value and limit,
	/// "ID_NotAvailable" in the unit slot and the Unknown icon, so the table keeps its layout while
	/// pending or failed.
	/// </summary>
	private IEnumerable<SuitabilityDetailModel> GetEmptyGearboxSuitability(bool showDetails)
	{
		var iconPath4UnknownModel = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		if (!_isPlanetaryGearbox)
		{
			// Only an explicit false adds the oil temperature placeholder; a null UseThermalModel
			// skips it, like true does.
			if (_getMotorDetailsResult?.UseThermalModel == false)
			{
				yield return new SuitabilityDetailModel("ID_OilTemperature", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, true);
			}

			yield return new SuitabilityDetailModel("ID_MechanicalUtilization_Torque", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, true);

			// Even without usable data, an existing output shaft utilization value decides whether
			// the radial force placeholder row is added, matching the split made in
			// GetSubstantialGearboxSuitability.
			if (_getMotorDetailsResult?.GearedMotorData?.GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft != null)
			{
				yield return new SuitabilityDetailModel("ID_MechanicalUtilization_RadialForce", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, true);
			}
		}

		// These placeholders are visible for planetary gearboxes, or when details are requested,
		// matching the visibility of the calculated rows.
		yield return new SuitabilityDetailModel("ID_OutputTorque", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, showDetails || _isPlanetaryGearbox);
		yield return new SuitabilityDetailModel("ID_OutputTorqueEmergencyOff", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, showDetails || _isPlanetaryGearbox);
		yield return new SuitabilityDetailModel("ID_InputSpeed", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, showDetails || _isPlanetaryGearbox);

		// Added whenever the toggle is on, whatever the gearbox kind.
		if (FeatureToggleState.BearingLifetimeExpert)
		{
			yield return new SuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, showDetails);
			yield return new SuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Radial_Force", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, showDetails);
		}

		// The showDetails || _isPlanetaryGearbox arguments inside this branch are always true.
		if (_isPlanetaryGearbox)
		{
			yield return new SuitabilityDetailModel("ID_MaxRadialForce", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, showDetails || _isPlanetaryGearbox);   
			yield return new SuitabilityDetailModel("ID_InputSpeedMaxThermal", string.Empty, string.Empty, "ID_NotAvailable", iconPath4UnknownModel, _isPending, showDetails || _isPlanetaryGearbox);
		}
	}

	/// <summary>
	/// Standard gearboxes get lever arm, shaft length and shaft diameter. Planetary gearboxes get
	/// bending moment and reduced backlash, then shaft length and diameter, then standard backlash,
	/// tilting torque and torsional stiffness. Without data, the same three placeholders are
	/// returned for either kind.
	/// </summary>
	public IEnumerable<SuitabilityDetailModel> GetGearBoxProductDetailsData(bool showDetails)
	{
		if (IsSuitabilityDataAvailable)
		{
			if (!_isPlanetaryGearbox)
			{
				yield return CreateLeverArm(showDetails);
			}

			if (_isPlanetaryGearbox)
			{
				yield return CreateMaxBendingMoment(showDetails);
				yield return CreateReducedBacklash(showDetails);  
			}

			yield return CreateShaftLength(showDetails);
			yield return CreateShaftDiameter(showDetails);

			if (_isPlanetaryGearbox)
			{
				yield return CreateStandardBacklash(showDetails);
				yield return CreateTiltingTorque(showDetails);
				yield return CreateTorsionalStiffness(showDetails);
			}
		}
		else
		{
			var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
			yield return new SuitabilityDetailModel("ID_MechanicalUtilization_LeverArm", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails);
			yield return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftLength", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails);
			yield return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftDiameter", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails);
		}
	}

	/// <summary>
	/// All texts start empty or "not available" with an Unknown icon. They are filled only when the
	/// factory is ready and the order number, brake catalog data, geared motor data and brake check
	/// result are all present. With show set, only the motor safety factor row is returned;
	/// otherwise gravitational torque and both safety factor rows are returned.
	/// </summary>
	public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeSuitabilityData(bool show, bool withEmergencyStopCheck)
	{
		string gravitationalTorque2 = string.Empty;
		string gravitationalTorqueUnit = "ID_NotAvailable";
		string gravitationalTorqueTooltip = string.Empty;
		string safetyFactorMotorText2 = string.Empty;
		ImageSource gravitationalTorqueIconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
		string gravitationalTorqueText = string.Empty;
		string safetyFactorMotorUnit = string.Empty;
		string safetyFactorMotorText = string.Empty;
		string safetyFactorLoadText = string.Empty;
		string brakeTorqueDividedBy = string.Empty;
		string brakeTorqueDividedByText = string.Empty;
		string safetyFactorLoadTooltip = string.Empty;

		if (!_isPending && !_errorOccurred)
		{
			var mechBrakingData = _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData;
			var mechBrakeChkResult = mechBrakingData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult;
			var mechBrakeCatalogData = mechBrakingData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCatalogData;
			var mechBrakeChkStatus = mechBrakingData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckStatus;
			var mechBrakeChkLimits = mechBrakingData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckLimits;
			var gearedMotorData = _getMotorDetailsResult?.GearedMotorData;

			if (_getMotorDetailsResult?.OrderNumber != null && mechBrakeCatalogData != null && gearedMotorData != null && mechBrakeChkResult != null)
			{
				// Servo products get the synchronous safety-factor label and no motor tooltip;
				// other products get the asynchronous label and tooltips on both safety factor
				// rows.
				var isServo = Type.IsTreatedAsServo();

				// Value and limit are converted together so they share one unit. Item1 is the
				// value text, Item2 the limit text and Item3 the unit.
				var gravitationalTorqueValues = UnitGlobalization.ConvertValuesToOptimalUnit(mechBrakeChkResult.GravitationalTorque, mechBrakeChkLimits.GravitationalTorqueLimit, UnitGroupId.SolutionTechBrakeinertiaAsyncsyncserv);

				gravitationalTorqueText = gravitationalTorqueValues.Item1;
				gravitationalTorque2 = gravitationalTorqueValues.Item2;
				gravitationalTorqueUnit = gravitationalTorqueValues.Item3;
				// Gravitational torque <= max. torque (i.e. holding torque or braking torque, whichever is larger)
				gravitationalTorqueTooltip = _globalization.GetTranslatedText("ID_Brake_GravitationalTorque_Tooltip");

				// The icon comes from the check status, replacing the Unknown icon set at the
				// start.
				gravitationalTorqueIconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(mechBrakeChkStatus.Ok_GravitationalTorque);

				// An infinite safety factor is shown as the translated "not available" text
				// instead of being formatted as a number.
				if (double.IsInfinity(mechBrakeChkResult.SafetyFactorMotor.Value))
				{
					safetyFactorMotorText2 = _globalization.GetTranslatedText("ID_NotAvailable");
				}
				else
				{
                    // Only the formatted number is kept. The converted unit is dropped, so
                    // safetyFactorMotorUnit stays empty and the row shows a bare factor.
                    safetyFactorMotorText2 = UnitGlobalization.ConvertValueToOptimalUnit(mechBrakeChkResult.SafetyFactorMotor, UnitGroupId.SolutionTechAsyncSyncServo).Item1;
                }

                if (isServo)
				{
					brakeTorqueDividedBy = "Sizer_ID_Brake_SafetyFactorSync";
				}
				else
				{
					// Safety factor motor >= req. safety factor (mech. safety, 2.0)
					safetyFactorMotorText = _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Motor_Tooltip");
					// Non-servo: safetyFactorMotorText was filled just above and is passed in the
					// tooltip position of the row.
					brakeTorqueDividedBy = "Sizer_ID_Brake_SafetyFactorAsync";
				}



				// Same infinity handling for the load-side factor, which is shown in the brake
				// torque divided by max static load torque row.
				if (double.IsInfinity(mechBrakeChkResult.SafetyFactorLoad.Value))
				{
					brakeTorqueDividedByText = _globalization.GetTranslatedText("ID_NotAvailable");
				}
				else
				{
					brakeTorqueDividedByText = UnitGlobalization.ConvertValueToOptimalUnit(mechBrakeChkResult.SafetyFactorLoad, UnitGroupId.SolutionTechAsyncSyncServo).Item1;
				}
				
				if (!isServo)
				{
					// Safety factor load >= req. safety factor (mech. safety, 2.0)
					safetyFactorLoadTooltip = _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Load_Tooltip");
				}
			}
		}

		if (show)
		{
			return new ObservableCollection<SuitabilityDetailModel>
			{
				new (brakeTorqueDividedBy, safetyFactorMotorText2, string.Empty, safetyFactorMotorUnit, null, safetyFactorMotorText, _isPending, true),
			};
		}

		// The gravitational torque row uses the longer constructor, which carries value, limit,
		// unit and tooltip separately. The other two rows carry no icon.
		return new ObservableCollection<SuitabilityDetailModel>
		{
			new("ID_Brake_GravitationalTorque", string.Empty, string.Empty, gravitationalTorqueText, gravitationalTorque2, gravitationalTorqueUnit, gravitationalTorqueIconPath, _isPending, true, gravitationalTorqueTooltip),
			new (brakeTorqueDividedBy, safetyFactorMotorText2, string.Empty, safetyFactorMotorUnit, null, safetyFactorMotorText, _isPending, true),
			new ("ID_BrakeTorque_DividedBy_MaxStaticLoadTorque", brakeTorqueDividedByText, string.Empty, safetyFactorLoadText, null, safetyFactorLoadTooltip, _isPending, true)
		};
	}

	/// <summary>
	/// Brake dimensioning data is read only when the result reports operational data. Otherwise
	/// null is passed together with false, and the shared overload builds its rows from that.
	/// </summary>
	public IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, bool withEmergencyCheck, string criticalMoveText)
	{
		var isMotorDataAvailable = _getMotorDetailsResult?.IsOperationalDataAvailable ?? false;
		MechanicalBrakeDimensioningData dimensioningData = null;
		if (isMotorDataAvailable)
		{
			dimensioningData = _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;
		}

		return GetMechanicalBrakingDetailsData(showWithoutMechanics, showDetails, dimensioningData, isMotorDataAvailable, withEmergencyCheck, criticalMoveText);
	}

	public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, MechanicalBrakeDimensioningData dimensioningData, bool isMotorDataAvailable, bool withEmergencyCheck, string criticalMoveText)
	{
		// Hands everything to the base implementation; the final true is a base-class option whose
		// meaning is defined there.
		return GetMechanicalBrakingDetailsDataInternal(showWithoutMechanics, showDetails, dimensioningData, isMotorDataAvailable, withEmergencyCheck, criticalMoveText, true);
	}

	/// <summary>
	/// Catalog data, braking details and the servo flag are gathered only when operational data
	/// exists. Type, which throws on missing data, is therefore read only in that case, and isServo
	/// stays false otherwise.
	/// </summary>
	public IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeProductDetailsData(bool showDetails)
	{
		var isMotorDataAvailable = _getMotorDetailsResult?.IsOperationalDataAvailable ?? false;
		MechanicalBrakeCatalogData catalogData = null;
		BrakingDetails brakingDetails = null;
		var isServo = false;

		if (isMotorDataAvailable)
		{
			var dimensioningData = _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;
			catalogData = dimensioningData?.MechanicalBrakeCatalogData;
			brakingDetails = dimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;
			isServo = Type.IsTreatedAsServo();
		}

		return GetMechanicalBrakeProductDetailsData(showDetails, catalogData, brakingDetails, isMotorDataAvailable, isServo);
	}

	/// <summary>
	/// Returns an empty NumericOutputValue while pending, on error, or when no order number or
	/// required output frequency is present, so the row always exists.
	/// </summary>
	public override DetailModel GetOperatingFrequency()
	{
		var operatingFrequency = new NumericOutputValue();
		if (!_isPending && !_errorOccurred)
		{
			// Also needs an order number, the same guard GetFieldWeakeningFactor and
			// GetMinConstantFrequency use before reading their values.
			if (_getMotorDetailsResult?.OrderNumber != null && _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData.RequiredOutputFrequency != null)
			{
				operatingFrequency = new NumericOutputValue(_getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData.RequiredOutputFrequency, UnitGroupId.MotorMaxOperatingFrequency);
			}
		}

		return new DetailModel("ID_MaximumOperatingFrequency", operatingFrequency, _isPending);
	}

	public override DetailModel GetFieldWeakeningFactor()
	{
		var fieldWeakeningFactor = new NumericOutputValue();
		if (!_isPending && !_errorOccurred)
		{
			if (_getMotorDetailsResult?.OrderNumber != null && _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.FieldWeakeningFactor != null)
			{
				// Shown in the percentage unit group for field weakening factors.
				fieldWeakeningFactor = new NumericOutputValue(_getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.FieldWeakeningFactor, UnitGroupId.GridFieldWeakeningFactorPercentage);
			}
		}

		return new DetailModel("ID_FieldWeakeningFactor", fieldWeakeningFactor, _isPending);
	}

	public DetailModel GetMinConstantFrequency()
	{
		var minimumConstantFrequency = new NumericOutputValue();
		if (!_isPending && !_errorOccurred)
		{
			if (_getMotorDetailsResult?.OrderNumber != null && _getMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.MinimumConstantOutputFrequency != null)
			{
				// Uses the same unit group as the maximum operating frequency, so both frequency
				// rows use matching units.
				minimumConstantFrequency =
					new NumericOutputValue(_getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MinimumConstantOutputFrequency, UnitGroupId.MotorMaxOperatingFrequency);
			}
		}

		return new DetailModel("ID_MinConstantFrequency", minimumConstantFrequency, _isPending);
	}

	/// <summary>
	/// The operating points on the motor shaft are this factory's motor operating points.
	/// </summary>
	public override IEnumerable<DetailModel> GetMotorOperationsPoints() => GetOperationsPointsMotorShaft();

	/// <summary>
	/// Returns two rows, each pairing a torque with the speed at which it occurs: the effective
	/// (thermal) load point and the maximum torque point. While pending, on error, or without
	/// results, both rows hold empty values.
	/// </summary>
	public IEnumerable<DetailModel> GetOperationsPointsMotorShaft()
	{
		var thermalLoadTorque = new NumericOutputValue();
		var thermalLoadTorqueSpeed = new NumericOutputValue();
		var maxLoadTorque = new NumericOutputValue();
		var maxLoadTorqueSpeed = new NumericOutputValue();

		if (!_isPending && !_errorOccurred)
		{
			if (_getMotorDetailsResult?.OrderNumber != null && _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults != null)
			{
				// ThermalLoadPoint is read null-safely; a missing point gives empty torque and
				// speed while the max torque values are still filled. Y carries the torque and X
				// the speed.
				thermalLoadTorque = new NumericOutputValue(_getMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.Y, UnitGroupId.SolutionTechLoadCharacAsyncSync);
				thermalLoadTorqueSpeed = new NumericOutputValue(_getMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.X, UnitGroupId.MotorSpeed);
				maxLoadTorque = new NumericOutputValue(_getMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.MaxLoadTorque, UnitGroupId.SolutionTechLoadCharacAsyncSync);
				maxLoadTorqueSpeed = new NumericOutputValue(_getMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.SpeedAtMaxTorque, UnitGroupId.MotorSpeed);
			}
		}

		return new ObservableCollection<DetailModel>
		{
			new DetailModel("ID_EffectiveTorque", thermalLoadTorque, thermalLoadTorqueSpeed, _isPending),
			new DetailModel("ID_MaximumTorque", maxLoadTorque, maxLoadTorqueSpeed, _isPending),
		};
	}

	public override IEnumerable<SuitabilityDetailModel> GetInertiaData()
	{
		// The base overload gets the motor dimensioning data and the configuration changes; either
		// may be null.
		return GetInertiaData(_getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData, _getMotorDetailsResult?.ConfigurationChanges);
	}

	public override IEnumerable<SuitabilityDetailModel> GetIntegratedMotorData()
	{
		// Rows for a motor integrated with other components; the helper receives null when there
		// is no such data.
		return Helper.GetIntegratedMotorDataModels(_getMotorDetailsResult?.IntegratedComponentsData?.MotorData);
	}

	public override IEnumerable<SuitabilityDetailModel> GetIntegratedConverterData()
	{
		return Helper.GetIntegratedConverterDataModels(_getMotorDetailsResult?.IntegratedComponentsData?.ConverterData);
	}

	public IEnumerable<SuitabilityDetailModel> GetRegenerativePowersData()
	{
		return GetRegenerativePowersData(_getMotorDetailsResult?.MotorRegenerativePowers);
	}

	/// <summary>
	/// Standard gearbox lever arm. Without a calculated lever arm it falls back to the catalog
	/// shaft length times 500, half the factor 1000 that CreateShaftLength applies to the same
	/// value for its mm row. Example: shaft length 0.08 gives 40 here and 80 in the shaft length
	/// row. A missing shaft length gives 0.
	/// </summary>
	private SuitabilityDetailModel CreateLeverArm(bool showDetails)
	{
		// Tells whether the configuration changed the lever arm and gives the tooltip explaining
		// it, with values shown in mm.
		var (changedByConfig, changedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
			_getMotorDetailsResult.ConfigurationChanges?.GearboxLeverArmChangeByConfigInfo,
			UnitId.mm,
			_globalization,
			UnitGlobalization);

		return GetSuitabilityDetailModel(
			"ID_MechanicalUtilization_LeverArm",
			GearBoxDimensioningResults?.LeverArm ?? _getMotorDetailsResult.GearedMotorData.GearBoxData.ShaftLength.GetValueOrDefault() * 500,
			"ID_Length_mm",
			showDetails,
			changedByConfigTooltip,
			changedByConfig
		);
	}

    /// <summary>
    /// Planetary lever arm: actual value against the range maximum with its status, in mm, with the
    /// same configuration-change marking as the standard row.
    /// </summary>
    private SuitabilityDetailModel CreateLeverArmSuitability(bool showDetails)
	{
		var (changedByConfig, changedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
			_getMotorDetailsResult.ConfigurationChanges?.GearboxLeverArmChangeByConfigInfo,
			UnitId.mm,
			_globalization,
			UnitGlobalization);
        
		return GetSuitabilityDetailModelWithLimitInUnit("ID_MechanicalUtilization_LeverArm", GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LeverArm?.Actual, GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LeverArm?.RangeMaxLimit,
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LeverArm?.Status,
			UnitId.mm,
			showDetails,
			changedByConfigTooltip,
			changedByConfig);
	}

	/// <summary>
	/// Planetary radial force check: actual against the range maximum, shown in newtons.
	/// </summary>
	private SuitabilityDetailModel CreateMaxRadialForceSuitability(bool showDetails)
	{
		return GetSuitabilityDetailModelWithLimitInUnit("ID_MechanicalUtilization_MaxRadialForce", GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.MaxRadialForce?.Actual, GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.MaxRadialForce?.RangeMaxLimit,
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.MaxRadialForce?.Status,
			UnitId.N,
			showDetails);
	}

	/// <summary>
	/// Planetary tilting torque check, shown in newton metres.
	/// </summary>
	private SuitabilityDetailModel CreateMaxTiltingTorqueSuitability(bool showDetails)
	{
		return GetSuitabilityDetailModelWithLimitInUnit("ID_MechanicalUtilization_MaxTiltingTorque", GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.MaxTiltingTorque?.Actual, GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.MaxTiltingTorque?.RangeMaxLimit,
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.MaxTiltingTorque?.Status,
			UnitId.Nm,
			showDetails);
	}


	/// <summary>
	/// The stresses are percentages checked against a fixed 100 percent limit. The cast lets a
	/// missing stress pass as a null value.
	/// </summary>
	private SuitabilityDetailModel CreateSlidingBearingSuitability(bool showDetails)
	{
		return GetSuitabilityDetailModelWithLimitInUnit("Sizer_ID_SlidingBearingStressGear", (SZDouble?)GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.InnerSlidingBearingStress, new SZDouble(100),
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.InnerSlidingBearingStatus,
			UnitId.percent,
			showDetails);
	}

	private SuitabilityDetailModel CreateCrownWheelSuitability(bool showDetails)
	{
		return GetSuitabilityDetailModelWithLimitInUnit("Sizer_ID_CrownWheelStress", (SZDouble?)GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.CrownWheelStress, new SZDouble(100),
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.CrownWheelStatus,
			UnitId.percent,
			showDetails);
	}

	private SuitabilityDetailModel CreateSecondOutputBearingSuitability(bool showDetails)
	{
		return GetSuitabilityDetailModelWithLimitInUnit("Sizer_ID_SlidingBearingLubricationOutput", (SZDouble?)GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.OutputSlidingBearingStress, new SZDouble(100),
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.OutputSlidingBearingStatus,
			UnitId.percent,
			showDetails);
	}

	/// <summary>
	/// base. picks the base class's overload rather than the private GetSuitabilityDetailModel
	/// below. The row is visible only when details are wanted and the catalog value exists.
	/// </summary>
	private SuitabilityDetailModel CreateMaxBendingMoment(bool showDetails)
	{
		return base.GetSuitabilityDetailModel("ID_MaxBendingMoment", _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.MaxBendingMoment,
			"ID_Torque_Nm", showDetails && _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.MaxBendingMoment != null);
	}

	private SuitabilityDetailModel CreateReducedBacklash(bool showDetails)
	{
		return base.GetSuitabilityDetailModel("ID_ReducedBacklash", _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.ReducedBacklash,
			"ID_Backlash_arcmin", showDetails && _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.ReducedBacklash != null);
	}

	/// <summary>
	/// For gearboxes whose output type is Shaft, this returns a row with translated "not available"
	/// text and no further data.
	/// </summary>
	private SuitabilityDetailModel CreateShaftLength(bool showDetails)
	{
		if (GearBoxData.OutputType == GearboxOutputType.Shaft)
		{
			return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftLength", _globalization.GetTranslatedText("ID_NotAvailable"), null, _isPending, showDetails);
		}

		// Marks the row when the configuration changed the shaft length.
		var (changedByConfig, changedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
			_getMotorDetailsResult.ConfigurationChanges?.GearboxShaftLengthChangeByConfigInfo,
			UnitId.mm,
			_globalization,
			UnitGlobalization);

		// A shaft length from MotorConsequences wins. Otherwise the catalog value times 1000 is
		// used, and a missing catalog value gives 0.
		return GetSuitabilityDetailModel("ID_MechanicalUtilization_ShaftLength", (_getMotorDetailsResult.MotorConsequences?.ShaftLength?.Value ?? _getMotorDetailsResult.GearedMotorData.GearBoxData.ShaftLength.GetValueOrDefault() * 1000), "ID_Length_mm",
			showDetails, changedByConfigTooltip, changedByConfig);
	}

	/// <summary>
	/// Same output-type rule and fallback order as CreateShaftLength, applied to the shaft
	/// diameter.
	/// </summary>
	private SuitabilityDetailModel CreateShaftDiameter(bool showDetails)
	{
		if (GearBoxData.OutputType == GearboxOutputType.Shaft)
		{
			return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftDiameter", _globalization.GetTranslatedText("ID_NotAvailable"), null, _isPending, showDetails);
		}

		var (changedByConfig, changedByConfigTooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
			_getMotorDetailsResult.ConfigurationChanges?.GearboxShaftDiameterChangeByConfigInfo,
			UnitId.mm,
			_globalization,
			UnitGlobalization);

		return GetSuitabilityDetailModel("ID_MechanicalUtilization_ShaftDiameter", (_getMotorDetailsResult.MotorConsequences?.ShaftDiameter?.Value ?? _getMotorDetailsResult.GearedMotorData.GearBoxData.ShaftDiameter.GetValueOrDefault() * 1000),
			"ID_Length_mm", showDetails, changedByConfigTooltip, changedByConfig);
	}

	private SuitabilityDetailModel CreateStandardBacklash(bool showDetails)
	{
		// Planetary catalog backlash, shown only in detail view when the catalog holds a value.
		return base.GetSuitabilityDetailModel("ID_StandardBacklash", _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.StandardBacklash,
			"ID_Backlash_arcmin", showDetails && _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.StandardBacklash != null);
	}

	private SuitabilityDetailModel CreateTiltingTorque(bool showDetails)
	{
		return base.GetSuitabilityDetailModel("ID_TiltingTorque", _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.TiltingTorque,
			"ID_Torque_Nm", showDetails && _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.TiltingTorque != null);
	}

	private SuitabilityDetailModel CreateTorsionalStiffness(bool showDetails)
	{
		return base.GetSuitabilityDetailModel("ID_TorsionalStifness", _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.TorsionalStiffness,
			"ID_TorsionalStiffness_Nm_per_arcmin", showDetails && _getMotorDetailsResult.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues?.TorsionalStiffness != null);
	}

	/// <summary>
	/// Formats with invariant culture, so the decimal separator does not follow the UI language. A
	/// null input gives an empty value and puts "ID_NotAvailable" in the unit slot. No icon is set.
	/// </summary>
	private SuitabilityDetailModel GetSuitabilityDetailModel(string suitabilityName, double? inputValue, string unit, bool showDetails, string tooltip = null, bool changedByConfig = false)
	{
		if (inputValue.HasValue)
		{
			return new SuitabilityDetailModel(suitabilityName, Shared.Common.DomainModel.Commons.Formatting.GuiRelevant.Value2String(inputValue.Value, 3, CultureInfo.InvariantCulture), string.Empty, unit, null, tooltip, _isPending, showDetails, changedByConfig);
		}

		return new SuitabilityDetailModel(suitabilityName, string.Empty, string.Empty, "ID_NotAvailable", null, tooltip, _isPending, showDetails, changedByConfig);
	}



    /// <summary>
    /// Value and limit are formatted independently, and the unit text comes straight from the unit
    /// id with no scaling.
    /// </summary>
    private SuitabilityDetailModel GetSuitabilityDetailModelWithLimitInUnit(string suitablityName, SZDouble? value, SZDouble? limitValue, ValidationResult? validationResult, UnitId unitId, bool showDetails, string tooltip = null, bool changedByConfig = false)
	{
		var currentValue = value.HasValue ? Shared.Common.DomainModel.Commons.Formatting.GuiRelevant.Value2String(value.Value.Value, 3, CultureInfo.InvariantCulture) : string.Empty;
		var limit = limitValue.HasValue ? Shared.Common.DomainModel.Commons.Formatting.GuiRelevant.Value2String(limitValue.Value.Value, 3, CultureInfo.InvariantCulture) : string.Empty;
		var unit = UnitGlobalization.GetUnitText(unitId);

		// Without a limit there is nothing to check, so the row gets no icon and no forced
		// visibility.
		if (!limitValue.HasValue)
		{
			return new SuitabilityDetailModel(suitablityName, currentValue, string.Empty, unit, null, _isPending, showDetails);
		}

		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult ?? ValidationResult.Unknown);

		// An Error status forces the row visible even when details are hidden; a null status shows
		// the Unknown icon.
		showDetails = validationResult == ValidationResult.Error || showDetails;
		return new SuitabilityDetailModel(suitablityName, currentValue, limit, unit, iconPath, _isPending, showDetails);
	}

	/// <summary>
	/// The limit is converted to its best unit even when it is null, using 0, but that result is
	/// only used when a limit exists. With a limit, the current value shows "not available" beside
	/// the limit; without one, the row is hidden.
	/// </summary>
	private SuitabilityDetailModel GetSuitabilityDetailModelOnlyLimit(string suitablityName, SZDouble? limitValue, UnitGroupId unitGroup, bool showDetails)
	{
		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
		var (convertLimit, unitLimit) = UnitGlobalization.ConvertValueToOptimalUnit(limitValue ?? new SZDouble(0), unitGroup);

		if (limitValue.HasValue)
		{
			return new SuitabilityDetailModel(suitablityName, _globalization.GetTranslatedText("ID_NotAvailable"), convertLimit, unitLimit, iconPath, _isPending, showDetails);
		}

		return new SuitabilityDetailModel(suitablityName, string.Empty, string.Empty, _globalization.GetTranslatedText("ID_NotAvailable"), iconPath, _isPending, false);
	}

	/// <summary>
	/// The helper receives two candidate values with their statuses and a limit, and returns
	/// formatted texts and one status. An Error status forces the row visible.
	/// </summary>
	private SuitabilityDetailModel GetSuitabilityDetailModelWithMaxOfTwo(string suitablityName, bool showDetails, double? valueOne, ValidationResult? okValueOne, double? valueTwo, ValidationResult? okValueTwo, double? limitValue, UnitGroupId unitGroup)
	{
		var (current, limit, unit, validationResult) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(valueOne, okValueOne, valueTwo, okValueTwo, limitValue, unitGroup);
		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult);

		return new SuitabilityDetailModel(suitablityName, current, limit, unit, iconPath, _isPending, showDetails || validationResult == ValidationResult.Error);
	}

	/// <summary>
	/// The converted value goes into the third constructor argument. The row is visible only when
	/// details are wanted and a value exists.
	/// </summary>
	private SuitabilityDetailModel GetSuitabilityDetailModelWithOptimal(string suitablityName, SZDouble? value, UnitGroupId unitGroupId, bool showDetails)
	{
		var current = string.Empty;
		var unit = "ID_NotAvailable";

		if (value.HasValue)
		{
			var (x, y) = UnitGlobalization.ConvertValueToOptimalUnit(value.Value, unitGroupId);
			current = x;
			unit = y;
		}

		return new SuitabilityDetailModel(suitablityName, string.Empty, current, unit, null, _isPending, showDetails && value.HasValue);
	}

	/// <summary>
	/// Both values are needed for the joint conversion that gives them a shared unit; if either is
	/// missing, the texts stay empty with "not available".
	/// </summary>
	private SuitabilityDetailModel GetSuitabilityDetailModelWithOptimal(
		string suitabilityName,
		double? valueOne,
		double? valueTwo,
		UnitGroupId unitGroupId,
		ValidationResult validationResult,
		GearboxCategory? gearboxCategory,
		bool showDetails,
		string tooltip = null)
	{
		var current = string.Empty;
		var limit = string.Empty;
		var unit = "ID_NotAvailable";
		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		if (valueOne != null && valueTwo != null)
		{
			var (x, y, z) = UnitGlobalization.ConvertValuesToOptimalUnit(new(valueOne.Value), new(valueTwo.Value), unitGroupId);
			current = x;
			limit = y;
			unit = z;
		}

		// Show Icon only if needed
		if (gearboxCategory != GearboxCategory.Planetary)
		{
			iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult);
		}

		return new SuitabilityDetailModel(suitabilityName, current, limit, unit, iconPath, tooltip, _isPending, showDetails);
	}

	private SuitabilityDetailModel CreateOilTemperature()
	{
		// Oil sump temperature against its limit, always visible; a missing thermal status shows
		// as Unknown.
		return GetSuitabilityDetailModelWithOptimal("ID_OilTemperature", GearBoxDimensioningResults?.OilSumpTemperature, GearBoxDimensioningResults?.OilSumpTemperatureLimit,
		UnitGroupId.Temperature, GearBoxDimensioningStatus?.Mechanical?.Ok_Gear_ThermalUtilization ?? ValidationResult.Unknown, GearedMotorOrDriveSystemData?.GearboxCategory, true);
	}

	private SuitabilityDetailModel CreateMechanicalUtilizationTorque(string tooltipId)
	{
		var mechanicalUtilizationValidationResult = GearBoxDimensioningStatus?.Mechanical?.Ok_Gear_MechanicalUtilization ?? ValidationResult.Unknown;

		// tooltipId is passed on as an id, not translated here.
		return GetSuitabilityDetailModelWithOptimal("ID_MechanicalUtilization_Torque", GearBoxDimensioningResults?.MechanicalUtilization, UtilizationLimit,
			UnitGroupId.Request, mechanicalUtilizationValidationResult, GearedMotorOrDriveSystemData?.GearboxCategory, true, tooltipId);
	}

	private SuitabilityDetailModel CreateMechanicalUtilizationTorque()
	{
		var mechanicalUtilizationValidationResult = GearBoxDimensioningStatus?.Mechanical?.Ok_Gear_MechanicalUtilization ?? ValidationResult.Unknown;

		// Used when no output shaft utilization exists, so the row has the generic id and no
		// tooltip.
		return GetSuitabilityDetailModelWithOptimal("ID_MechanicalUtilization", GearBoxDimensioningResults?.MechanicalUtilization, UtilizationLimit,
			UnitGroupId.Request, mechanicalUtilizationValidationResult, GearedMotorOrDriveSystemData?.GearboxCategory, true);
	}

	private SuitabilityDetailModel CreateMechanicalUtilizationRadialForce()
	{
		return GetSuitabilityDetailModelWithOptimal("ID_MechanicalUtilization_RadialForce",
			GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft, UtilizationLimit, UnitGroupId.Request,
			GearBoxDimensioningStatus?.Mechanical?.Ok_Gear_MechanicalUtilizationOutputShaft ?? ValidationResult.Unknown, GearedMotorOrDriveSystemData?.GearboxCategory, true, "ID_Mechanical_Utilization_OutputShaft_Tooltip");
	}

	private SuitabilityDetailModel CreateOutputTorque(bool showDetails)
	{
		// Standard gearboxes show the peak load torque against the rated output torque and the
		// torque status. Any other category, null included, reads actual, limit and status from
		// the planetary results. Example: peak 120 and rated 150 give current 120 and limit 150.
		var detailedRangeValue = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard ? GearedMotorOrDriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y : GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Actual?.Value;
		var value = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard ? GearedMotorOrDriveSystemData?.GearBoxData?.RatedOutputTorque : GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.RangeMaxLimit;
		// In the standard branch, Mechanical is dereferenced without a null check.
		var validationResult = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard ? GearBoxDimensioningStatus.Mechanical.Ok_Gear_Torque_Max_Mechanic : GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Status;

		return GetSuitabilityDetailModelWithLimit("ID_OutputTorque",
			new(detailedRangeValue ?? 0.0),
			value,
			validationResult,
			UnitGroupId.SolutionTechTorqueNm,
			showDetails || _isPlanetaryGearbox);
	}

	/// <summary>
	/// Returns null, and so no row, when the torque it needs is missing.
	/// </summary>
	private SuitabilityDetailModel CreateOutputTorqueEmergencyOff(bool showDetails)
	{
		ValidationResult validationResult;
		double peakLoadPointOrEBTorqueAtMotorSpeed;

		if (_isPlanetaryGearbox)
		{
			var detailedRangeValue = GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorqueEmergencyOff?.Actual;
			// Planetary: the actual value and status come from the emergency-off range result, and
			// a missing status becomes Unknown.
			if (!detailedRangeValue.HasValue)
			{
				return null;
			}

			peakLoadPointOrEBTorqueAtMotorSpeed = GearedMotorOrDriveSystemData.PlanetaryGearboxResults.DetailsResults.OutputTorqueEmergencyOff.Actual.Value.Value;
			validationResult = GearedMotorOrDriveSystemData.PlanetaryGearboxResults.DetailsResults.OutputTorqueEmergencyOff.Status ?? ValidationResult.Unknown;
		}
		else
		{
			// Standard: a row exists only when electrical braking gives a gearbox braking torque.
			var electricalBrakingInfo = ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y;
			if (!electricalBrakingInfo.HasValue)
			{
				return null;
			}

			// Takes the larger of the peak load torque (0 when missing) and the braking torque.
			// The check is strict: peak 200 and braking 180 give 200, which is Ok against a limit
			// of 250 but an Error against exactly 200.
			var peakLoad = GearedMotorOrDriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y ?? 0;
			peakLoadPointOrEBTorqueAtMotorSpeed = peakLoad > ElectricalBrakingChecksResult.GearboxBrakingLoadPoint.Y
				? peakLoad
				: ElectricalBrakingChecksResult.GearboxBrakingLoadPoint.Y;
			validationResult = peakLoadPointOrEBTorqueAtMotorSpeed < GearBoxData.EmergencyOutputTorque.Value ? ValidationResult.Ok : ValidationResult.Error;
		}

		// Both branches show GearBoxData.EmergencyOutputTorque as the limit, whatever the branch
		// used for the status.
		return GetSuitabilityDetailModelWithLimit("ID_OutputTorqueEmergencyOff", new(peakLoadPointOrEBTorqueAtMotorSpeed), GearBoxData?.EmergencyOutputTorque, validationResult, UnitGroupId.SolutionTechTorqueNm, showDetails || _isPlanetaryGearbox);
	}

	/// <summary>
	/// The actual value is always the motor's max load speed, null when missing. Only the limit and
	/// status come from the gearbox kind: planetary range results, or standard catalog max speed
	/// and speed check.
	/// </summary>
	private SuitabilityDetailModel CreateInputSpeed(bool showDetails)
	{
		ValidationResult? overSpeedResult;
		SZDouble? gearboxMaxInputSpeed;
		if (_isPlanetaryGearbox)
		{
			overSpeedResult = GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.Status;
			gearboxMaxInputSpeed = GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.RangeMaxLimit;
		}
		else
		{
			overSpeedResult = GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus?.Mechanical?.Ok_Gear_Speed_Max;
			gearboxMaxInputSpeed = GearBoxData?.MaxInputSpeed;
		}
        var maxInputSpeed = GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.DimensioningResults?.MaxLoadSpeed != null ? new SZDouble(GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.MaxLoadSpeed.Value) : (SZDouble?)null;
        
        return GetSuitabilityDetailModelWithLimit("ID_InputSpeed", maxInputSpeed, gearboxMaxInputSpeed, overSpeedResult, UnitGroupId.SolutionTechSpeedRpm, showDetails || _isPlanetaryGearbox);
	}

	private SuitabilityDetailModel CreateInputSpeed4ElectricalBraking(bool showDetails)
	{
		// Without a motor braking load point there is no braking speed to show, so no row.
		if (ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X is null)
		{
			return null;
		}

		// The actual value is the braking speed, checked against the same gearbox max input speed
		// as the normal input speed row, with the status from the electrical braking checks.
		var result = ElectricalBrakingChecksResult.Ok_GearboxMaxInputSpeed;

		return GetSuitabilityDetailModelWithLimit("Sizer_ID_InputSpeed_Braking",
			new SZDouble(ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X),
			GearBoxData?.MaxInputSpeed,
			result,
			UnitGroupId.SolutionTechSpeedRpm,
			showDetails || _isPlanetaryGearbox);
	}

	/// <summary>
	/// Gearbox version of the altitude row: site altitude against the gearbox catalog maximum, with
	/// the gearbox environment status. The motor version lives in CreateInstallationAltitude.
	/// </summary>
	private SuitabilityDetailModel CreateGearboxInstallationAltitude(bool showDetails)
	{
		return GetSuitabilityDetailModelWithLimit("ID_InstallationAltitude",
		new SZDouble(_motorAmbientConditions.CommonConditions.InstallationAltitude),
		GearBoxData.MaxAltitude,
		GearBoxDimensioningStatus.DimSpecsAndPortfolio.DimensioningStatusEnvironment.Ok_Altitude,
		UnitGroupId.SolutionTechAltitude,
		showDetails);
	}

	/// <summary>
	/// Ambient temperature against the gearbox catalog maximum, with the gearbox environment
	/// status.
	/// </summary>
	private SuitabilityDetailModel CreateGearboxAmbientTemperature(bool showDetails)
	{
		return GetSuitabilityDetailModelWithLimit("ID_AmbientTemperature",
		new SZDouble(_motorAmbientConditions.CommonConditions.AmbientTemperature),
		GearBoxData.MaxAmbientTemperature,
		GearBoxDimensioningStatus.DimSpecsAndPortfolio.DimensioningStatusEnvironment.Ok_AmbientTemperature,
		UnitGroupId.SolutionTechTemperature,
		showDetails);
	}

	/// <summary>
	/// Lifetime shown in hours with no limit or icon; the optional tooltip id is passed on
	/// untranslated.
	/// </summary>
	private SuitabilityDetailModel CreateBearingLifetime(bool showDetails, string tooltipId = null)
	{
		return GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque", GearBoxDimensioningResults.BearingLifetime, "ID_Period_h", showDetails, tooltipId);
	}

	private SuitabilityDetailModel CreateBearingLifetimeOutputShaft(bool showDetails)
	{
		return GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Radial_Force", GearBoxDimensioningResults.BearingLifetimeOutputShaft, "ID_Period_h", showDetails, "ID_Bearing_Lifetime_OutputShaft_Tooltip");
	}

	/// <summary>
	/// Planetary thermal input speed check. The tooltip is built only when a thermal time constant
	/// exists; otherwise it stays null.
	/// </summary>
	private SuitabilityDetailModel CreateInputSpeedThermal(bool showDetails)
	{
		string tooltip = null;

		if (GearBoxData.MaxThermalInputSpeedTimeConstant != null)
		{
			var (timeConstantValue, timeConstantUnit) = UnitGlobalization.ConvertValueToOptimalUnit(GearBoxData.MaxThermalInputSpeedTimeConstant.Value, UnitGroupId.SolutionTechThermalTimeConstant);
			// The translated text is a format string: placeholder 0 gets the converted time
			// constant and placeholder 1 its translated unit.
			tooltip = string.Format(_globalization.GetTranslatedText("Sizer_ID_Tooltip_Thermal_Time_Constant"), timeConstantValue, _globalization.GetTranslatedText(timeConstantUnit));
		}

		return GetSuitabilityDetailModelWithLimitAndTooltip("ID_InputSpeedMaxThermal",
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeedThermal?.Actual,
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeedThermal?.RangeMaxLimit,
			GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeedThermal?.Status,
			UnitGroupId.SolutionTechSpeedRpm, tooltip, showDetails);
	}

    private SuitabilityDetailModel CreateServiceLifeOfGearbox(bool showDetails)
    {
        // && binds tighter than ||, so this reduces to showDetails || rating is FatigueStrength.
        // Example: details off and FatigueStrength gives true; details off and another rating
        // gives false.
        bool showGearboxLifetime = !showDetails && _dimensioningSpecifications.GearedSpecificDimSpecs.GearBoxRating is GearBoxRating.FatigueStrength ||
                                   showDetails;
        return CreateModel(showGearboxLifetime, "Sizer_ID_ServiceLifeGearbox", () =>
        {
            // The icon is shown only for a Warning lifetime status; any other status gives no
            // icon.
            var gearboxLifetimeIconPath = GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.LifetimeStatus is ValidationResult e && e == ValidationResult.Warning
                ? new ImageProvider(_globalization).GetDimensioningIcon4Result(e)
                : null;
            // Always expressed in kilohours rather than an optimal unit. The 0 fallback only
            // matters if the lifetime is null, which the caller's guard excludes.
            var (gearboxLifetimeValue, gearboxLifetimeUnit) = UnitGlobalization.ConvertValueToUnit(
                GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.GearboxLifetime ?? new SZDouble(0),
                UnitGroupId.SolutionTechLifetime, UnitId.kh);

            // The "> " prefix shows the lifetime as a lower bound. The row carries a tooltip id
            // and no limit.
            return ("> " + gearboxLifetimeValue, null, gearboxLifetimeUnit, gearboxLifetimeIconPath, showGearboxLifetime, "Sizer_ID_Tooltip_ServiceLifeGearbox");
        });
    }

	private SuitabilityDetailModel CreateServiceLifeOfOutputBearing()
	{
		// Always visible and without an icon; the value is shown as a lower bound in kilohours
		// like the gearbox lifetime.
		return CreateModel(true, "Sizer_ID_ServiceLifeOutputBearing", () =>
		{
			var (outputBearingLifetimeValue, outputBearingLifetimeUnit) = UnitGlobalization.ConvertValueToUnit(GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.LifetimeResults?.OutputBearingLifetime ?? new SZDouble(0),
				UnitGroupId.SolutionTechLifetime, UnitId.kh);

			return ("> " + outputBearingLifetimeValue, null, outputBearingLifetimeUnit, null, true, "Sizer_ID_Tooltip_ServiceLifeOutputBearing");
		});
	}

	/// <summary>
	/// The four CreateModel overloads share one pattern. Defaults are an empty value,
	/// "ID_NotAvailable" unit, Unknown icon and hidden row; the lambda runs only when
	/// IsSuitabilityDataAvailable holds. Which overload is used follows from the tuple shape the
	/// lambda returns. Here visibility is showDetails || show, so a lambda can force a row visible
	/// on errors.
	/// </summary>
	private SuitabilityDetailModel CreateModel(bool showDetails, string id, Func<(string current, string limit, string unit, ImageSource iconPath4Result, bool show)> action)
	{
		var current = string.Empty;
		var limit = string.Empty;
		var unit = "ID_NotAvailable";
		var show = false;
		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		if (IsSuitabilityDataAvailable)
		{
			(current, limit, unit, iconPath, show) = action();
		}

		return new SuitabilityDetailModel(id, current, limit, unit, iconPath, _isPending, showDetails || show);
	}

	/// <summary>
	/// Adds a tooltip from the lambda and builds the row through the constructor with two leading
	/// empty strings.
	/// </summary>
	private SuitabilityDetailModel CreateModel(bool showDetails, string id, Func<(string current, string limit, string unit, ImageSource iconPath4Result, bool show, string tooltip)> action)
	{
		var current = string.Empty;
		var limit = string.Empty;
		var unit = "ID_NotAvailable";
		var tooltip = string.Empty;
		var show = false;
		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		if (IsSuitabilityDataAvailable)
		{
			(current, limit, unit, iconPath, show, tooltip) = action();
		}

		return new SuitabilityDetailModel(id, string.Empty, string.Empty, current, limit, unit, iconPath, _isPending, showDetails || show, tooltip);
	}

	/// <summary>
	/// Adds the configuration-changed flag, passed to the row for marking values altered by the
	/// configuration.
	/// </summary>
	private SuitabilityDetailModel CreateModel(bool showDetails, string id, Func<(string current, string limit, string unit, ImageSource iconPath4Result, bool show, string tooltip, bool changedByConfig)> action)
	{
		var current = string.Empty;
		var limit = string.Empty;
		var unit = "ID_NotAvailable";
		var tooltip = string.Empty;
		var show = false;
		var changedByConfig = false;
		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		if (IsSuitabilityDataAvailable)
		{
			(current, limit, unit, iconPath, show, tooltip, changedByConfig) = action();
		}

		return new SuitabilityDetailModel(id, current, limit, unit, iconPath, tooltip, _isPending, showDetails || show, changedByConfig);
	}

	/// <summary>
	/// Here visibility is (showDetails &amp;&amp; withIcon) || show: a row shows in detail view
	/// only if the lambda sets withIcon, and show alone still forces it. The tooltip is always
	/// empty.
	/// </summary>
	private SuitabilityDetailModel CreateModel(bool showDetails, string id, Func<(string current, string limit, string unit, ImageSource iconPath4Result, bool show, bool withIcon)> action)
	{
		var current = string.Empty;
		var limit = string.Empty;
		var unit = "ID_NotAvailable";
		var tooltip = string.Empty;
		var show = false;
		var withIcon = false;
		var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		if (IsSuitabilityDataAvailable)
		{
			(current, limit, unit, iconPath, show, withIcon) = action();
		}

		return new SuitabilityDetailModel(id, string.Empty, string.Empty, current, limit, unit, iconPath, _isPending, showDetails && withIcon || show, tooltip);
	}

	/// <summary>
	/// Always visible. When the utilization exists it is converted together with a 100 percent
	/// limit into one unit; otherwise value and limit stay empty, but the status icon is still
	/// shown.
	/// </summary>
	private SuitabilityDetailModel CreateThermalUtilization()
	{
		return CreateModel(true, "ID_ThermalUtilization", () =>
		{
			var thermalUtilization = ConnectedMotorDimResults?.ThermalUtilization;
			if (thermalUtilization != null)
			{
				var utilizationLimit = new SZDouble(100);
				var (value, limit, unit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(thermalUtilization.Value), utilizationLimit, UnitGroupId.Request);
				return (value, limit, unit, new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.LoadMotor.Ok_Mot_thermal_Utilization), true);
			}

			return (string.Empty, string.Empty, "ID_NotAvailable", new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.LoadMotor.Ok_Mot_thermal_Utilization), true);
		});
	}

	/// <summary>
	/// Always visible; texts and the icon status come from MotorMaxUtilization.
	/// </summary>
	private SuitabilityDetailModel CreateMaxUtilization()
	{
		return CreateModel(true, "ID_MaxTorqueUtilization", () =>
		{
			var (current, limit, unit, validationResult) = MotorMaxUtilization();
			return (current, limit, unit, new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult), true);
		});
	}

	/// <summary>
	/// Passes the motor's torque utilization and the electrical braking torque utilization, each
	/// with its status, plus a 100 limit to the helper, which returns the formatted value, limit,
	/// unit and combined status.
	/// </summary>
	private (string current, string limit, string unit, ValidationResult result) MotorMaxUtilization()
	{
		var (current, limit, unit, validationResult) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
			ConnectedMotorDimResults?.UtilizationOfMaxPossibleTorque,
			DimensioningStatus?.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization,
			ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
			ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed,
			100, UnitGroupId.Request);

		return (current, limit, unit, validationResult);
	}

	/// <summary>
	/// Only converter-duty motors without an integrated converter get this row; otherwise null
	/// removes it.
	/// </summary>
	private SuitabilityDetailModel CreateSpeedUtilization(bool showDetails)
	{
		if (_motorSolution != MotorSolution.ConverterDutyMotor)
		{
			return null;
		}
		if (_isConverterIntegrated) { return null; }

        return CreateModel(showDetails, "Sizer_ID_SpeedUtilization", () =>
		{
			var speedUtilization = ConnectedMotorDimResults?.SpeedUtilization;

			var validationResult = DimensioningStatus.LoadMotor.Ok_Mot_Speed_Utilization;
			var current = string.Empty;
			var limit = string.Empty;
			var unit = string.Empty;

			if (speedUtilization != null)
			{
				var utilizationLimit = new SZDouble(100);
				(current, limit, unit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(speedUtilization.Value), utilizationLimit, UnitGroupId.Request);
			}

			// Forced visible on Error. Without a speed utilization the texts stay empty while the
			// icon still reflects the status.
			return (current, limit, unit, new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult), validationResult == ValidationResult.Error);
		});
	}

	private SuitabilityDetailModel CreateMaxLoadTorque(bool showDetails)
	{
		// Same texts and icon as MotorMaxLoadTorqueUtilization; the lambda returns a five-value
		// tuple.
		return CreateModel(showDetails, "ID_MaxMechanicalTorque", () => MotorMaxLoadTorqueUtilization());
	}

	private SuitabilityDetailModel CreateMaxLoadSpeed(bool showDetails)
	{
		// Declared outside the lambda and written inside it; it starts null on each call, so
		// earlier calls do not carry over.
		string maxLoadSpeedInfoText = null;
		return CreateModel(showDetails, "ID_LoadCharacteristic_MaxLoadSpeed", () =>
		{
			var maxLoadSpeed = ConnectedMotorDimResults?.MaxLoadSpeed;
			var maxLoadSpeedValidationResult = DimensioningStatus.LoadMotor.Ok_Mot_WorkSpeed_Max;
			var maxLoadSpeedElectricalBrakingValue = ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X;
			var maxLoadSpeedElectricalBrakingValidationResult = ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed;
			// The limit is the maximum speed adjusted with variable pulse mode, read through
			// .Value.
			var maxSpeedAdjustedWithVpm = _getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.AdjustedData?.MaxSpeedWithVpm.Value;

			var (sMaxLoadSpeedAct, sMaxLoadSpeedReq, sMaxLoadSpeedUnit, validationResult) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(maxLoadSpeed, maxLoadSpeedValidationResult, maxLoadSpeedElectricalBrakingValue, maxLoadSpeedElectricalBrakingValidationResult, maxSpeedAdjustedWithVpm, UnitGroupId.MotorSpeed);
			// The info text applies only to asynchronous motors with operational data whose
			// Allow_vpm is explicitly false, and whose catalog max speed differs from the adjusted
			// max speed without variable pulse mode. A null Allow_vpm skips it.
			if (MotorDimensioningDetailResults.ProductData.BasicData.MotorTechnology == MotorTechnology.Asynchronous && MotorDimensioningDetailResults.ProductData.IsOperationalDataAvailable)
			{
				if (MotorDimensioningDetailResults.ProductData.OperationalData.Allow_vpm.HasValue)
				{
					if (!MotorDimensioningDetailResults.ProductData.OperationalData.Allow_vpm.Value)
					{
						if (!Compare.Double.IsEqual(MotorDimensioningDetailResults.ProductData.OperationalData.MaxSpeed, MotorDimensioningDetailResults.AdjustedData?.MaxSpeedWithoutVpm))
						{
							maxLoadSpeedInfoText = _globalization.GetTranslatedText("ID_MaxLoadSpeed_Info");
						}
					}
				}
			}

			var (isChangedByConfig, tooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
				_getMotorDetailsResult?.ConfigurationChanges?.MaxSpeedChangeByConfigInfo,
				UnitId.rpm,
				_globalization,
				UnitGlobalization);

			// The info text wins over the configuration-change tooltip; the tooltip is used only
			// when no info text was set.
			if (maxLoadSpeedInfoText == null)
			{
				maxLoadSpeedInfoText = tooltip;
			}

			// Seven-value tuple, so the overload with changedByConfig is used and the row can be
			// marked as altered by configuration.
			return (sMaxLoadSpeedAct, sMaxLoadSpeedReq, sMaxLoadSpeedUnit, new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult), validationResult == ValidationResult.Error, maxLoadSpeedInfoText, isChangedByConfig);
		});
	}

	private SuitabilityDetailModel CreateLoadSpeedSpeedWithoutVpm(bool showDetails)
	{
		// Uses the withIcon overload, so the row's visibility follows MotorMaxSpeedWithoutVpm's
		// last value.
		return CreateModel(showDetails, "ID_MaxSpeedWithoutVPM", () => MotorMaxSpeedWithoutVpm());
	}
    
    private SuitabilityDetailModel CreateTerminalVoltage(bool showDetails)
	{
		// With an integrated converter the same check is labelled as supply voltage.
		var suitablityName = _isConverterIntegrated ? "Sizer_ID_SupplyVoltage" : "ID_MotorTerminalVoltage";
        return CreateModel(showDetails, suitablityName, () =>
		{
			// Combines the minimum and maximum voltage checks into one status for the icon and for
			// the Error visibility.
			var validationResult = Shared.Common.DomainModel.Commons.Enums.SumStateCalculator.GetSumState(new List<ValidationResult> { DimensioningStatus.Mains.Ok_Voltage_Min, DimensioningStatus.Mains.Ok_Voltage_Max });
			var (minTerminalVoltageValue, maxTerminalVoltageValue, unit) = UnitGlobalization.ConvertValuesToOptimalUnit(MotorCatalogData.MinTerminalVoltage, MotorCatalogData.MaxTerminalVoltage, UnitGroupId.Motorspecvoltage);
			// The limit is shown as a range. Example: converted limits 380 and 480 give "380-480"
			// in the unit of the joint conversion.
			var terminalVoltageRange = minTerminalVoltageValue + "-" + maxTerminalVoltageValue;
			// The terminal voltage is wrapped with 3 as a second argument before conversion, and
			// only its text is kept, so the unit comes from the range conversion.
			var terminalVoltage = UnitGlobalization.ConvertValueToOptimalUnit(new SZDouble(MotorVoltageData.MotorTerminalVoltage, 3), UnitGroupId.Motorspecvoltage).Item1;

			return (terminalVoltage, terminalVoltageRange, unit, new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult), validationResult == ValidationResult.Error);
		});
	}

	private SuitabilityDetailModel CreateInsulationStrength(bool showDetails)
	{
        // Not shown with an integrated converter.
        if (_isConverterIntegrated) { return null; }

        string dcLinkVoltage = string.Empty;
		var dcLinkVoltageLimit = string.Empty;
		var dcLinkVoltageUnit = "ID_NotAvailable";
		var error = false;
		var iconPath4DcLinkVoltage = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		return CreateModel(showDetails, "ID_InsulationStrength", () =>
		{
			// a) motor line >=
			(dcLinkVoltage, dcLinkVoltageLimit, dcLinkVoltageUnit) =
				UnitGlobalization.ConvertValuesToOptimalUnit(
					new SZDouble(MotorVoltageData.DcLinkVoltage),
					MotorCatalogData.MaxDcLinkVoltage,
					UnitGroupId.Motorspecvoltage);

			iconPath4DcLinkVoltage = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.Mains.Ok_Voltage_DC_Link);

			// b) supply/converter line
			(dcLinkVoltage, _) =
					UnitGlobalization.ConvertValueToOptimalUnit(
						new SZDouble(MotorVoltageData.DcLinkVoltage, 3), // 3 digits only
						UnitGroupId.Motorspecvoltage);

			// An Error status forces the row visible.
			error = DimensioningStatus.Mains.Ok_Voltage_DC_Link == ValidationResult.Error;

			return (dcLinkVoltage, dcLinkVoltageLimit, dcLinkVoltageUnit, iconPath4DcLinkVoltage, error);
		});
	}

	/// <summary>
	/// Motor version of the altitude row: site altitude against the motor catalog maximum, using
	/// the motor environment status. The gearbox version uses the gearbox catalog.
	/// </summary>
	private SuitabilityDetailModel CreateInstallationAltitude(bool showDetails)
	{
		var installationAltitude = string.Empty;
		var installationAltitudeLimit = string.Empty;
		var installationAltitudeUnit = "ID_NotAvailable";
		var error = false;
		var iconPath4InstallationAltitude = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		return CreateModel(showDetails, "ID_InstallationAltitude", () =>
		{
			(installationAltitude, installationAltitudeLimit, installationAltitudeUnit) =
				UnitGlobalization.ConvertValuesToOptimalUnit(
					new SZDouble(_motorAmbientConditions.CommonConditions.InstallationAltitude),
					MotorCatalogData.MaxInstallationAltitude,
					UnitGroupId.Installationaltitude);

			iconPath4InstallationAltitude = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.Environment.Ok_Altitude);

			error = DimensioningStatus.Environment.Ok_Altitude == ValidationResult.Error;

			return (installationAltitude, installationAltitudeLimit, installationAltitudeUnit, iconPath4InstallationAltitude, error);
		});
	}

	/// <summary>
	/// Ambient temperature against the motor catalog maximum, using the motor environment status.
	/// </summary>
	private SuitabilityDetailModel CreateAmbientTemperature(bool showDetails)
	{
		var ambientTemperature = string.Empty;
		var ambientTemperatureLimit = string.Empty;
		var ambientTemperatureUnit = "ID_NotAvailable";
		var error = false;
		var iconPath4AmbientTemperature = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		return CreateModel(showDetails, "ID_AmbientTemperature", () =>
		{
			(ambientTemperature, ambientTemperatureLimit, ambientTemperatureUnit) =
				UnitGlobalization.ConvertValuesToOptimalUnit(
					new SZDouble(_motorAmbientConditions.CommonConditions.AmbientTemperature),
					MotorCatalogData.MaxAmbientTemperature,
					UnitGroupId.Temperature);

			iconPath4AmbientTemperature = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.Environment.Ok_AmbientTemperature);

			error = DimensioningStatus.Environment.Ok_AmbientTemperature == ValidationResult.Error;

			return (ambientTemperature, ambientTemperatureLimit, ambientTemperatureUnit, iconPath4AmbientTemperature, error);
		});
	}

	private SuitabilityDetailModel CreateEnergyEfficiency(bool showDetails)
	{
		var energyEfficiency = string.Empty;
		var energyEfficiencyLimit = string.Empty;
		var error = false;
		var iconPath4EnergyEfficience = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		return CreateModel(showDetails, "ID_EnergyEfficiencyClass", () =>
		{
			// Outside mains-at-converter products, the row keeps empty texts and the Unknown icon.
			if (Type.HasFlag(Type.MainsMotorAtConverter))
			{
				iconPath4EnergyEfficience = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.DimensioningSpecs.Ok_EfficiencyClass);
				// The limit text is the requested efficiency class; an unset class passes an empty
				// id to the translator.
				energyEfficiencyLimit = _globalization.GetTranslatedText(_dimensioningSpecifications.MotorDimSpecs.EfficiencyClass?.GetShortTextId() ?? string.Empty);
				// The current text describes the product's EU, US and China classes as filtered by
				// the requested class.
				energyEfficiency = _dimensioningSpecifications.MotorDimSpecs.EfficiencyClass?.GetShortTextForRelevantClassSystems(_getMotorDetailsResult.GearedMotorCatalogData.EfficiencyClassEu, _getMotorDetailsResult.GearedMotorCatalogData.EfficiencyClassUs, _getMotorDetailsResult.GearedMotorCatalogData.EfficiencyClassChina, _globalization);

				// Any status other than Ok or Unknown, such as Warning, forces the row visible.
				error = DimensioningStatus.DimensioningSpecs.Ok_EfficiencyClass != ValidationResult.Ok && DimensioningStatus.DimensioningSpecs.Ok_EfficiencyClass != ValidationResult.Unknown;
			}

			return (energyEfficiency, energyEfficiencyLimit, string.Empty, iconPath4EnergyEfficience, error);
		});
	}

	private SuitabilityDetailModel CreateMotorFrequency(bool showDetails)
	{
		var motorFrequency = string.Empty;
		var motorFrequencyLimit = string.Empty;
		var motorFrequencyUnit = "ID_NotAvailable";
		var error = false;
		var iconPath4MotorFrequency = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		return CreateModel(showDetails, "ID_Motor_Frequency", () =>
		{
			if (Type.HasFlag(Type.MainsMotorAtConverter))
			{
				// The requested frequency comes from the pole/speed/frequency specification. A
				// null specification leaves the value and unit at their "not available" defaults,
				// but the limit below is still filled.
				var motorFrequencyFromSelection = _dimensioningSpecifications.MotorDimSpecs.PoleSpeedFrequency?.GetMotorFrequencySelection() ?? null;
				var motorFrequencySelection = motorFrequencyFromSelection is null ? (long?)null : motorFrequencyFromSelection.Value;
				if (motorFrequencySelection != null)
				{
					(motorFrequency, motorFrequencyLimit, motorFrequencyUnit) =
						UnitGlobalization.ConvertValuesToOptimalUnit(
							new SZDouble(motorFrequencySelection.Value),
							MotorCatalogData.MotorFrequency,
							UnitGroupId.MotorSpeedCharacteristics);

					iconPath4MotorFrequency = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.DimensioningSpecs.Ok_Frequency);

					// The selection codes 6050 and 1087 are replaced by translated texts instead
					// of the numeric conversion.
					if (motorFrequencySelection.Value == 6050L)
					{
						motorFrequency = _globalization.GetTranslatedText("ID_60P50");
					}
					else if (motorFrequencySelection.Value == 1087L)
					{
						motorFrequency = _globalization.GetTranslatedText("ID_104P87");
					}
				}

				// The catalog frequency is truncated to a whole number before being compared with
				// the same two codes.
				if ((long)MotorCatalogData.MotorFrequency.Value == 6050L)
				{
					motorFrequencyLimit = _globalization.GetTranslatedText("ID_60P50");
				}
				else if ((long)MotorCatalogData.MotorFrequency.Value == 1087L)
				{
					motorFrequencyLimit = _globalization.GetTranslatedText("ID_104P87");
				}

				error = DimensioningStatus.DimensioningSpecs.Ok_Frequency == ValidationResult.Error;
			}

			return (motorFrequency, motorFrequencyLimit, motorFrequencyUnit, iconPath4MotorFrequency, error);
		});
	}

	private SuitabilityDetailModel CreateOptimizedFor(bool showDetails)
	{
		// Optimized For checked only for PM synchronous motor and PM Gear Unit
		if (MotorCatalogData != null && MotorCatalogData.OptimizedFor == null)
		{
			return null;
		}

		string optimizedFor = string.Empty;
		string optimizedForLimit = string.Empty;
		var error = false;
		var iconPath4OptimizedFor = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

		return CreateModel(showDetails, "ID_OptimizedFor", () =>
		{
			// Only servo products fill the texts and icon; others keep the defaults.
			if (Type.HasFlag(Type.Servo))
			{
				iconPath4OptimizedFor = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.DimensioningSpecs.Ok_OptimizedFor);
				// Both the requested value and the catalog value are read through .Value, so they
				// must be set in this branch.
				optimizedFor = _globalization.GetTranslatedText(_dimensioningSpecifications.MotorDimSpecs.OptimizedFor.Value.GetTextId());
				optimizedForLimit = _globalization.GetTranslatedText(MotorCatalogData.OptimizedFor.Value.GetTextId());

				error = DimensioningStatus.DimensioningSpecs.Ok_OptimizedFor == ValidationResult.Error;
			}

			return (optimizedFor, optimizedForLimit, string.Empty, iconPath4OptimizedFor, error);
		});
	}

	private SuitabilityDetailModel CreateCombination(bool showDetails)
	{
		// Status-only row: no value or limit, the icon comes from the drive system constraint, and
		// an Error forces it visible. It is dropped entirely with an integrated converter.
		if (_isConverterIntegrated) { return null; }
		return CreateModel(showDetails, "ID_MotorConverterCombination", () =>
		{
			var iconPath4Result = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.Constraints.Ok_DriveSystem);

			return (string.Empty, string.Empty, string.Empty, iconPath4Result, DimensioningStatus.Constraints.Ok_DriveSystem == ValidationResult.Error);
		});
	}

	private SuitabilityDetailModel CreateDimensioningSpecs(bool showDetails)
	{
		// Status-only row for the dimensioning specifications check, taken from the geared motor
		// data rather than the motor status.
		return CreateModel(showDetails, "ID_Dimensioning_Specifications", () =>
		{
			var iconPath4Result = new ImageProvider(_globalization).GetDimensioningIcon4Result(GearedMotorOrDriveSystemData.Ok_DimensioningSpecifications);

			return (string.Empty, string.Empty, string.Empty, iconPath4Result, GearedMotorOrDriveSystemData.Ok_DimensioningSpecifications == ValidationResult.Error);
		});
	}

	private SuitabilityDetailModel CreatePortfolioSelection(bool showDetails)
	{
		// Reflects the portfolio settings status without the safety part.
		return CreateModel(showDetails, "ID_Axis_PortfolioSelection", () =>
		{
			var iconPath4Result = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.PortfolioSettings.SumStateWithoutSafety);
			return (string.Empty, string.Empty, string.Empty, iconPath4Result, DimensioningStatus.PortfolioSettings.SumStateWithoutSafety == ValidationResult.Error);
		});
	}

	private SuitabilityDetailModel CreateMotorEncoderSafety(bool showDetails)
	{
		return CreateModel(showDetails, "Sizer_ID_MotorEncoderSafetyChecks", () =>
		{
			var iconPath4Result = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.PortfolioSettings.OkMotorEncoder4Safety);
			return (string.Empty, string.Empty, string.Empty, iconPath4Result, DimensioningStatus.PortfolioSettings.OkMotorEncoder4Safety == ValidationResult.Error);
		});
	}

	private SuitabilityDetailModel CreateMotorOperatingConditions(bool showDetails)
    {
        // Status-only row for operating conditions; it is kept with an integrated converter,
        // unlike the converter selection row.
        return CreateModel(showDetails, "ID_Operating_Conditions", () =>
        {
            var iconPath4Result = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.OkOperatingConditions);
            return (string.Empty, string.Empty, string.Empty, iconPath4Result, DimensioningStatus.OkOperatingConditions == ValidationResult.Error);
        }
        );
	}

	private SuitabilityDetailModel CreateSelectedFreqConv(bool showDetails)
    {
        if (_isConverterIntegrated) { return null; }
        // Dropped with an integrated converter, like the combination row.
        return CreateModel(showDetails, "ID_SelectedFreqConverter", () =>
        {
            var iconPath4Result = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimensioningStatus.OkSelectedFreqConv);
            return (string.Empty, string.Empty, string.Empty, iconPath4Result, DimensioningStatus.OkSelectedFreqConv == ValidationResult.Error);
        }
        );
	}

	private SuitabilityDetailModel CreateCurrentComputable(bool showDetails)
	{
		return CreateModel(showDetails, "ID_ValidationOfCurrentCalculability", () =>
		{
			// A missing current calculability status shows the Unknown icon and does not force
			// visibility.
			var result = new ImageProvider(_globalization).GetDimensioningIcon4Result(
				_getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Unknown);

			return
				(
					string.Empty,
					string.Empty,
					string.Empty,
					result,
					_getMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable == ValidationResult.Error
				);
		});
	}

	/// <summary>
	/// The row id depends on the load distribution type: Gantry and MainSub each have their own
	/// title. Any other type, or unavailable data, leaves the id null.
	/// </summary>
	private SuitabilityDetailModel CreateLoadDistributionMotorOrderNumberWarning()
	{
		string detailIdOfSuffix = null;
        var isAvailable = IsSuitabilityDataAvailable;
        if (isAvailable)
        {
	        LoadDistributionType loadDistributionType = _getMotorDetailsResult?.LoadDistributionType ?? LoadDistributionType.None;
	        
	        if (loadDistributionType.Equals(LoadDistributionType.Gantry))
	        {
		        detailIdOfSuffix = "Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title";
	        }

	        if (loadDistributionType.Equals(LoadDistributionType.MainSub))
	        {
		        detailIdOfSuffix = "Sizer_ID_MainSubMotorEqualOrderNumbers_Warning_Title";
	        }
        }
       
		// Passing false means the row never appears just because details are requested.
		return CreateModel(false, detailIdOfSuffix, () =>
		{
			// A null match flag counts as matching: the icon is Unknown when the sides match and
			// Warning when they do not.
			ImageSource iconPath4Result = new ImageProvider(_globalization).GetDimensioningIcon4Result(_getMotorDetailsResult?.LoadDistributionMotorSidesMatch ?? true
				? ValidationResult.Unknown 
				: ValidationResult.Warning);
			
			return
				(
					string.Empty,
					string.Empty,
					string.Empty,
					iconPath4Result,
					_getMotorDetailsResult?.LoadDistributionMotorSidesMatch == false
				);
		});
	}

	/// <summary>
	/// Combines the mechanical max load torque with the electrical braking torque, each with its
	/// status. The limit is the adjusted max torque in the torque unit group, and an Error status
	/// forces the row visible.
	/// </summary>
	private (string current, string limit, string unit, ImageSource iconPath4Result, bool show) MotorMaxLoadTorqueUtilization()
	{
		var maxLoadTorque = ConnectedMotorDimResults?.MaxLoadTorque;
		var maxLoadTorqueValidationResult = DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic;
		var maxLoadTorqueElectricalBrakingValue = ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y;
		var maxLoadTorqueElectricalBrakingValidationResult = ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque;
		var maxLoadTorqueAdjustedData = MotorDimensioningDetailResults?.AdjustedData?.MaxTorque?.Value;

		var (maxLoadTorqueValue, maxLoadTorqueLimit, maxLoadTorqueUnit, maxLoadTorqueValidationIconPath) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
			maxLoadTorque, maxLoadTorqueValidationResult, maxLoadTorqueElectricalBrakingValue, maxLoadTorqueElectricalBrakingValidationResult, maxLoadTorqueAdjustedData, UnitGroupId.Torque);

		return (maxLoadTorqueValue,
				maxLoadTorqueLimit,
				maxLoadTorqueUnit,
				new ImageProvider(_globalization).GetDimensioningIcon4Result(maxLoadTorqueValidationIconPath),
				maxLoadTorqueValidationIconPath == ValidationResult.Error);
	}

	/// <summary>
	/// Only asynchronous motors get values. The limit is the adjusted max speed without variable
	/// pulse mode, or 0 when missing. Other motor technologies return "not available" with show and
	/// withIcon both false, so the row never appears.
	/// </summary>
	private (string current, string limit, string unit, ImageSource iconPath4Result, bool show, bool withIcon) MotorMaxSpeedWithoutVpm()
	{
		if (MotorTechnology.Asynchronous == MotorDimensioningDetailResults.ProductData.BasicData.MotorTechnology)
		{
			var isVpmAllowed = _getMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.IsVpmAllowed;
			var maxLoadSpeed = _getMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.MaxLoadSpeed;
			var maxLoadSpeedValidationResult = DimensioningStatus.LoadMotor.Ok_Mot_WorkSpeed_Max;
			var maxLoadSpeedElectricalBrakingValue = ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X;
			var maxLoadSpeedElectricalBrakingValidationResult = ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed;
			var maxSpeedWithoutVpm = _getMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.AdjustedData?.MaxSpeedWithoutVpm?.Value ?? 0;

			var (sMaxLoadSpeedAct, sMaxLoadSpeedReq, sMaxLoadSpeedUnit, validationResult) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(maxLoadSpeed, maxLoadSpeedValidationResult, maxLoadSpeedElectricalBrakingValue, maxLoadSpeedElectricalBrakingValidationResult, maxSpeedWithoutVpm, UnitGroupId.MotorSpeed);

			// Becomes the withIcon value: the row shows in detail view only when IsVpmAllowed is
			// true. An Error status still forces it visible through show.
			var isServiceDisabled = isVpmAllowed ?? false;
			var show = validationResult == ValidationResult.Error;
			return (sMaxLoadSpeedAct, sMaxLoadSpeedReq, sMaxLoadSpeedUnit, null, show, isServiceDisabled);
		}

		return (string.Empty, string.Empty, "ID_NotAvailable", null, false, false);
	}

}
