/*
 * Builds the printable dimensioning tables for a geared motor: operation points, motor and gearbox
 * utilization, mechanical brake suitability, inertia, speed, currents and a speed curve chart.
 * Each public Collect method starts from the matching table of a fresh EmptyDimensioningData,
 * returns it unchanged when the input it needs is null, and otherwise fills it with translated
 * labels and formatted value-unit strings. All inputs are read through a chain of null-conditional
 * properties rooted in GearedMotorDetailsResult, which comes from the base initializer, so they
 * are re-evaluated on every access. Status icons and legend symbols are rendered to byte arrays
 * through the injected RenderToByteArray delegate at 96 dpi, and the chart at 192 dpi. Several
 * collectors catch NullReferenceException, log a warning and return the rows added so far.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.UI.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Common.Infrastructure.Globalization;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using OperationPoint = Desktop.Common.Infrastructure.Commons.Printing.OperationPoint;
namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear;

public class GearedMotorDimensioningData : GearedMotorDataInitializer, IDimensioningData
{
	/// <summary>
	/// Created once per instance and used only to look up the default unit text of a unit group for
	/// the Unit column of utilization rows.
	/// </summary>
	private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

	/// <summary>
	/// Takes a factory that produces a visual object plus a dpi value, and returns the rendered
	/// image bytes. Callers always pass a lambda, so the visual is built inside the delegate rather
	/// than before the call.
	/// </summary>
	private Func<Func<object>, double, byte[]> RenderToByteArray { get; }

	/// <summary>
	/// Root of the property chain below. It is null when the details result or its geared motor
	/// data is missing, and then every property derived from it is null too.
	/// </summary>
	private GearedMotorOrDriveSystemData GearedMotorOrDriveSystemData => GearedMotorDetailsResult?.GearedMotorData;

	private GearBoxDimensioningResults GearBoxDimensioningResults => GearedMotorOrDriveSystemData?.GearBoxDimensioningResults;

	private GearBoxDimensioningStatus GearBoxDimensioningStatus => GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus;

	private GearBoxData GearBoxData => GearedMotorOrDriveSystemData?.GearBoxData;

	private MotorCompleteDimensioningData MotorCompleteDimensioningData => GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;

	/// <summary>
	/// Motor status flags. They are used both as a guard and as the source of the Ok_Mot_* values
	/// that drive status icons.
	/// </summary>
	private MotorDimensioningStatus DimensioningStatus => MotorCompleteDimensioningData?.DimensioningStatus;

	/// <summary>
	/// Motor dimensioning results such as max load torque, max load speed and overload data, read
	/// by the operation point and motor utilization collectors.
	/// </summary>
	private RotaryMotorDimensioningResults ConnectedMotorDimResults => MotorCompleteDimensioningData?.DimensioningResults;

	/// <summary>
	/// Electrical braking check data. It may be null on its own; every use goes through
	/// null-conditionals, and the braking-only gearbox rows are skipped when its load points are
	/// missing.
	/// </summary>
	private ElectricalBrakingChecksResult ElectricalBrakingChecksResult => MotorCompleteDimensioningData?.ElectricalBrakingChecksResult;

	/// <summary>
	/// Four levels deep. Null when any level is missing, and that makes
	/// CollectMechanicalBrakeUtilization return its empty default.
	/// </summary>
	private BrakingDetails BrakingDetails => MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;

	/// <summary>
	/// Read from GearboxDataForPrinting rather than from GearedMotorData, so it can be null while
	/// the other properties are set. It supplies the thermal, peak-load and max-torque points as
	/// well as the oil and mechanical utilization values.
	/// </summary>
	private GearboxDimensioning GearboxDimensioningData => GearedMotorDetailsResult?.GearboxDataForPrinting?.DimensioningData;

	/// <summary>
	/// A new instance is built on every access. Each collector takes only its own default table
	/// from it, so default header text and rows come from there.
	/// </summary>
	private EmptyDimensioningData EmptyData => new EmptyDimensioningData(FormatHelper);

	/// <summary>
	/// Every dependency except renderToByteArray is handed to the base initializer, which owns the
	/// details result, formatting, logging and axis access used here.
	/// </summary>
	public GearedMotorDimensioningData(
	    IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService,
		IConfigurationResultsProviderFactory configResultsProviderFactory,
		ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
		IFormatHelper formatHelper,
		ISizerLogging logger,
		IReadOnlyAxis axis,
		Func<Func<object>, double, byte[]> renderToByteArray,
		IConfigInputBuilderFactory configInputBuilderFactory,
		IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
	    : base(detailsService,
			  configResultsProviderFactory,
			  loadDataProviderFactory,
			  formatHelper,
			  logger,
			  axis,
			  configInputBuilderFactory, 
			  auxiliaryInterfacesFactory)
    {
		RenderToByteArray = renderToByteArray;
	}

	/// <summary>
	/// Converts the validation result to a calculation result type and then to an icon Image. It is
	/// always called inside a RenderToByteArray lambda, so the Image is created where it is
	/// rendered.
	/// </summary>
	private Image StatusIconGenerate(ValidationResult result)
	{
		return FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
	}

	/// <summary>
	/// Produces a header row followed by three points: thermal load, peak load and max torque.
	/// Motor results, motor status and gearbox printing data must all be present, otherwise the
	/// empty default is returned without data rows.
	/// </summary>
	public DataRowList<OperationPoint> CollectOperationPoints()
	{
		var result = EmptyData.CollectOperationPoints();

		if (ConnectedMotorDimResults == null)
			return result;

		if (DimensioningStatus == null)
			return result;

		if (GearboxDimensioningData == null)
			return result;

		// The header is replaced only when the thermal model is used; otherwise the default header
		// is kept. The next call passes the motor's utilization of max possible torque with its
		// workload status, the braking check's max electrical torque utilization with its status,
		// and 100.0. Only its fourth returned item, a status, is kept, and it becomes the icon of
		// the max-torque row.
		if (GearboxDimensioningData.UseThermalModel)
			result.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ImportantMotorOperationsPoints_motorGearboxCombination");

        (_, _, _, var okMaxMechTorqueValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
				ConnectedMotorDimResults.UtilizationOfMaxPossibleTorque,
				DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Irrelevant,
				ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
				ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed,
				100.0,
				UnitGroupId.General);

		// I. Load Calc Point
		// speed
		var speedLc = GearboxDimensioningData.ThermalSpeed;
		// Each raw value is wrapped with its unit group so FormatValueUnit can render number and
		// unit together: speeds as RotationalFrequency, utilizations as General, torques as
		// Torque.
		var unitIdLc1 = UnitGroupId.RotationalFrequency;
		var outputSpeedLc = new NumericOutputValue(speedLc, unitIdLc1);

		// utilization
		var utilizationDriveSystemLc = GearboxDimensioningData.ThermalUtilisation;
		var unitIdDriveSystemLc = UnitGroupId.General;
		var outputUtilizationDriveSystemLc = new NumericOutputValue(utilizationDriveSystemLc, unitIdDriveSystemLc);

		// torque
		var torqueDriveSystemLc1 = GearboxDimensioningData.ThermalRequiredTorque;
		var unitIdDriveSystemLc1 = UnitGroupId.Torque;
		var outputTorqueDriveSystemLc1 = new NumericOutputValue(torqueDriveSystemLc1, unitIdDriveSystemLc1);
		// Suffix 1 is the required torque and suffix 2 the available torque. The rows assign them
		// by property name, so swapping the variables would swap the columns.
		var torqueDriveSystemLc2 = GearboxDimensioningData.ThermalAvailableTorque;
		var unitIdDriveSystemLc2 = UnitGroupId.Torque;
		var outputTorqueDriveSystemLc2 = new NumericOutputValue(torqueDriveSystemLc2, unitIdDriveSystemLc2);

		// II. Peak-load Point (Mechanical utilization)
		// speed
		var speedPl = GearboxDimensioningData.PeakLoadSpeed;
		var unitIdPl1 = UnitGroupId.RotationalFrequency;
		var outputSpeedPl = new NumericOutputValue(speedPl, unitIdPl1);

		// utilization
		var utilizationDriveSystemPl = GearboxDimensioningData.PeakLoadUtilisation;
		var unitIdDriveSystemPl = UnitGroupId.General;
		var outputUtilizationDriveSystemPl = new NumericOutputValue(utilizationDriveSystemPl, unitIdDriveSystemPl);

		// torque
		var torqueDriveSystemPl1 = GearboxDimensioningData.PeakLoadRequiredTorque;
		var unitIdDriveSystemPl1 = UnitGroupId.Torque;
		var outputTorqueDriveSystemPl1 = new NumericOutputValue(torqueDriveSystemPl1, unitIdDriveSystemPl1);
		var torqueDriveSystemPl2 = GearboxDimensioningData.PeakLoadAvailableTorque;
		var unitIdDriveSystemPl2 = UnitGroupId.Torque;
		var outputTorqueDriveSystemPl2 = new NumericOutputValue(torqueDriveSystemPl2, unitIdDriveSystemPl2);

		// III. Max-torque Point (Mechanical utilization)
		// speed
		var speedM = GearboxDimensioningData.MaxTorqueSpeed;
		var unitIdM1 = UnitGroupId.RotationalFrequency;
		var outputSpeedM = new NumericOutputValue(speedM, unitIdM1);

		// utilization
		var utilizationDriveSystemM = GearboxDimensioningData.MaxTorqueUtilisation;
		var unitIdDriveSystemM = UnitGroupId.General;
		var outputUtilizationDriveSystemM = new NumericOutputValue(utilizationDriveSystemM, unitIdDriveSystemM);

		// torque
		var torqueDriveSystemM1 = GearboxDimensioningData.MaxTorqueRequiredTorque;
		var unitIdDriveSystemM1 = UnitGroupId.Torque;
		var outputTorqueDriveSystemM1 = new NumericOutputValue(torqueDriveSystemM1, unitIdDriveSystemM1);
		var torqueDriveSystemM2 = GearboxDimensioningData.MaxTorqueAvailableTorque;
		var unitIdDriveSystemM2 = UnitGroupId.Torque;
		var outputTorqueDriveSystemM2 = new NumericOutputValue(torqueDriveSystemM2, unitIdDriveSystemM2);

		// The first row is a column header with fixed English strings, not translated ids. Legend
		// symbols are rendered through Dispatcher.CurrentDispatcher.Invoke, which runs
		// synchronously on the calling thread's dispatcher. Only the thermal point uses a motor
		// status (Ok_Mot_thermal_Utilization, Irrelevant when LoadMotor is missing). The peak-load
		// point has no state icon, and the max-torque point has no legend symbol.
		result.DataRows.AddRange([
			new OperationPoint
			{
				// Header row: symbol and state are null, so no images are rendered for it.
				LegendSymbol = null,
				Name = string.Empty,
				State = null,
				Speed = "Speed",
				AvailableTorque = "Available Torque",
				RequiredTorque = "Required Torque",
				Utilization = "Utilization"
			},
			new OperationPoint
			{
				LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolRedCross4Print.xaml"), 96.0)),
				Name = FormatHelper.GetTranslatedText("ID_ThermalLoadPoint"),
				State = RenderToByteArray(() => StatusIconGenerate(DimensioningStatus.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Irrelevant), 96.0),
				Speed = FormatHelper.FormatValueUnit(outputSpeedLc, null),
				AvailableTorque = FormatHelper.FormatValueUnit(outputTorqueDriveSystemLc2, null),
				RequiredTorque = FormatHelper.FormatValueUnit(outputTorqueDriveSystemLc1, null),
				Utilization = FormatHelper.FormatValueUnit(outputUtilizationDriveSystemLc, null)
			},
			new OperationPoint
			{
				LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolBlackPoint4Print.xaml"), 96.0)),
				Name = FormatHelper.GetTranslatedText("ID_PeakLoadPoint"),
				State = null,
				Speed = FormatHelper.FormatValueUnit(outputSpeedPl, null),
				AvailableTorque = FormatHelper.FormatValueUnit(outputTorqueDriveSystemPl2, null),
				RequiredTorque = FormatHelper.FormatValueUnit(outputTorqueDriveSystemPl1, null),
				Utilization = FormatHelper.FormatValueUnit(outputUtilizationDriveSystemPl, null)
			},
			new OperationPoint
			{
				LegendSymbol = null,
				Name = FormatHelper.GetTranslatedText("ID_MaxTorqueRelevantPoint"),
				State = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue), 96.0),
				Speed = FormatHelper.FormatValueUnit(outputSpeedM, null),
				AvailableTorque = FormatHelper.FormatValueUnit(outputTorqueDriveSystemM2, null),
				RequiredTorque = FormatHelper.FormatValueUnit(outputTorqueDriveSystemM1, null),
				Utilization = FormatHelper.FormatValueUnit(outputUtilizationDriveSystemM, null)
			}
		]);
		
		return result;
	}

	/// <summary>
	/// Fills motor rows for overload (conditional), max mechanical torque and max speed under a
	/// Required/Available header. It needs both the status and the results; either being null
	/// returns the empty default.
	/// </summary>
	public DataRowList<UtilizationDataRow> CollectMotorUtilization() {
		var result = EmptyData.CollectMotorUtilization();
		if (DimensioningStatus == null)
		{
			return result;
		}

		if (ConnectedMotorDimResults == null)
		{
			return result;
		}

		// Replaces whatever list the default table held, so the rows below are the only content.
		result.DataRows        = [];
		result.DataRows.Add(new UtilizationDataRow
		{
			Name = string.Empty,
			ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
			LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
			Unit = string.Empty,
		});
		// The overload row appears only for a status other than Irrelevant or Ok, for example
		// Warning or Error. A missing LoadMotor yields Irrelevant, so the row is left out.
		var statusOverloadUtilization = DimensioningStatus.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Irrelevant;
		if (statusOverloadUtilization != ValidationResult.Irrelevant && statusOverloadUtilization != ValidationResult.Ok)
		{
			// The actual value goes through FormatValueUpToMaxLimit with 120 in the General group.
			// The limit is the overload error limit, formatted in the same group.
			var utilByteString = FormatHelper.FormatValueUpToMaxLimit(ConnectedMotorDimResults.OverloadResults?.OverloadUtilization, 120, UnitGroupId.General);
			result.DataRows.Add(new UtilizationDataRow
			{
				Name = FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware"),
				StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusOverloadUtilization), 96.0),
				ActualValue = utilByteString,
				LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(ConnectedMotorDimResults.OverloadResults?.OverloadUtilizationErrorLimit , UnitGroupId.General), null),
				Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.General))
			});
		}

		// Compares the motor's max load torque and mechanical status with the Y (torque) of the
		// motor braking load point and its status, with the adjusted max torque as limit.
		// MotorCompleteDimensioningData is not null here because DimensioningStatus, already
		// checked, is derived from it.
		var (torqueText, torqueLimitText, _, okMaxMechTorqueValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
				ConnectedMotorDimResults.MaxLoadTorque,
				DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Irrelevant,
				ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
				ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque,
				MotorCompleteDimensioningData.AdjustedData?.MaxTorque?.Value,
				UnitGroupId.Torque);
		// The helper returns text, which is parsed back with invariant culture and then
		// reformatted in the torque unit. A text that fails to parse leaves 0, so the row shows 0
		// rather than a blank.
		double.TryParse(torqueText, NumberStyles.Any, CultureInfo.InvariantCulture, out var mechanicalTorque);
		double.TryParse(torqueLimitText, NumberStyles.Any, CultureInfo.InvariantCulture, out var availableTorque);

		result.DataRows.Add(new UtilizationDataRow
		{
            Name = FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
			StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue), 96.0),
			ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(mechanicalTorque, UnitGroupId.Torque), null),
			LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(availableTorque, UnitGroupId.Torque), null),
			Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Torque))
		});

        // The speed counterpart of the torque check: motor max load speed against the X (speed) of
        // the braking load point, with MaxSpeedWithVpm as limit, in RotationalFrequency.
        var (speedText, speedLimitText, _, okMaxSpeedValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString (
                ConnectedMotorDimResults.MaxLoadSpeed,
                DimensioningStatus.LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Irrelevant,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                MotorCompleteDimensioningData.AdjustedData?.MaxSpeedWithVpm.Value,
                UnitGroupId.RotationalFrequency);
		// Same parse-and-reformat step as for torque; unparsable text becomes 0.
		double.TryParse(speedText, NumberStyles.Any, CultureInfo.InvariantCulture, out var maxSpeed);
		double.TryParse(speedLimitText, NumberStyles.Any, CultureInfo.InvariantCulture, out var maxLimitSpeed);

		result.DataRows.Add(new UtilizationDataRow
		{
			Name = FormatHelper.GetTranslatedText("ID_MaxSpeed"),
			StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxSpeedValue), 96.0),
			ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxSpeed, UnitGroupId.RotationalFrequency), null),
			LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxLimitSpeed, UnitGroupId.RotationalFrequency), null),
			Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.RotationalFrequency))
		});

		return result;
	}

	/// <summary>
	/// Rows in order: header, oil temperature, torque utilization, radial force utilization, output
	/// torque, output torque at emergency off (conditional), input speed, and input speed while
	/// braking (conditional). A NullReferenceException anywhere in the block stops further rows,
	/// logs a warning and returns what was added.
	/// </summary>
	public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
	{
		var result = EmptyData.CollectGearBoxUtilization();

		if (GearedMotorOrDriveSystemData == null)
			return result;

		if (GearboxDimensioningData == null)
			return result;

		try {
			result.DataRows.Add(GetGearBoxUtilizationDataHeaderRow());
			// Here a missing gearbox status defaults to Ok, whereas the motor collector uses
			// Irrelevant. The limit comes from the dimensioning results, and a null limit is still
			// formatted.
			result.DataRows.Add(new UtilizationDataRow
			{
				Name = FormatHelper.GetTranslatedText("ID_OilTemperature"),
				ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(GearboxDimensioningData.OilSumpTemperature, UnitGroupId.Temperature), null),
				LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(GearBoxDimensioningResults?.OilSumpTemperatureLimit, UnitGroupId.Temperature), null),
				Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Temperature)),
				StatusIcon = RenderToByteArray(() => StatusIconGenerate(GearBoxDimensioningStatus?.Mechanical.Ok_Gear_ThermalUtilization ?? ValidationResult.Ok), 96.0)
			});
			// The limit is fixed at 100 in the General group.
			result.DataRows.Add(new UtilizationDataRow
			{
				Name = FormatHelper.GetTranslatedText("ID_PRINTING_MechanicalUtilization_Torque"),
				ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(GearboxDimensioningData.MechanicalUtilization, UnitGroupId.General), null),
				LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100.0, UnitGroupId.General), null),
				Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.General)),
				StatusIcon = RenderToByteArray(() => StatusIconGenerate(GearBoxDimensioningStatus?.Mechanical.Ok_Gear_MechanicalUtilization ?? ValidationResult.Ok), 96.0)
			});
			result.DataRows.Add(new UtilizationDataRow
			{
				Name = FormatHelper.GetTranslatedText("ID_MechanicalUtilization_RadialForce"),
				ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(GearboxDimensioningData.MechanicalUtilizationOutputShaft, UnitGroupId.General), null),
				LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100.0, UnitGroupId.General), null),
				Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.General)),
				StatusIcon = RenderToByteArray(() => StatusIconGenerate(GearBoxDimensioningStatus?.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft ?? ValidationResult.Ok), 96.0)
			});
			// Each of the three values picks its source by gearbox category. They are computed
			// once and shared by the torque rows and the speed row.
			var maxLoadTorqueGearbox = GetMaxLoadTorqueGearbox();
			var maxTorqueGearBoxStatus = GetMaxTorqueGearBoxStatus();
			var maxLoadSpeedStatus = GetMaxLoadSpeedStatus();

			AddGearBoxUtilizationRowForOutputTorque(result, maxLoadTorqueGearbox, maxTorqueGearBoxStatus);
			AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(result, maxLoadTorqueGearbox);
			AddGearBoxUtilizationRowForInputSpeed(result, maxLoadSpeedStatus);
			AddGearBoxUtilizationRowForInputSpeedEmergencyOff(result);
		} catch (NullReferenceException ex) {
			Logger?.Warning(ex, "NullReferenceException occured in printing");
		}

		return result;
	}

	/// <summary>
	/// Plain row: gearbox max load torque against the rated output torque, with a null status shown
	/// as Ok by InsertUtilizationDataRow.
	/// </summary>
	private void AddGearBoxUtilizationRowForOutputTorque(DataRowList<UtilizationDataRow> result, double? maxLoadTorqueGearbox, ValidationResult? maxLoadTorqueGearboxStatus)
	{
		InsertUtilizationDataRow(result, "ID_OutputTorque", maxLoadTorqueGearbox, maxLoadTorqueGearboxStatus, GearBoxData?.RatedOutputTorque.Value, UnitGroupId.Torque);
	}

	/// <summary>
	/// Added only when the braking check has a gearbox braking torque (load point Y). The larger of
	/// the max load torque (null counts as 0) and that braking torque is compared with the
	/// emergency output torque. For example, 120 and 150 give 150; with an emergency limit of 200
	/// the status is Warning, with 140 it is Error.
	/// </summary>
	private void AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(DataRowList<UtilizationDataRow> result, double? maxLoadTorqueGearbox)
	{
		if(ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y != null)
        {
			// Thanks to the guard above, Y is known here. The result is a nullable double holding
			// whichever of the two values is larger.
			var tempMotoryTorque = maxLoadTorqueGearbox.GetValueOrDefault() > ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y ?
				maxLoadTorqueGearbox.GetValueOrDefault() : ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y;

			// GearBoxData is dereferenced without a null check. A missing GearBoxData throws, and
			// the catch in CollectGearBoxUtilization ends the table there.
			var ocheckvalue = tempMotoryTorque < GearBoxData.EmergencyOutputTorque.Value ? ValidationResult.Warning : ValidationResult.Error;

			InsertUtilizationDataRowWithCheck(result, "ID_OutputTorqueEmergencyOff", maxLoadTorqueGearbox, ocheckvalue, ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y,
			 ElectricalBrakingChecksResult?.Ok_GearboxMaxMechanicalOutputTorque, GearBoxData?.EmergencyOutputTorque, UnitGroupId.Torque);
        }
	}

	/// <summary>
	/// For the Standard category the status is read from the planetary results' input speed; for
	/// any other category, from Ok_Gear_Speed_Max. It returns null when the data is missing.
	/// </summary>
	private ValidationResult? GetMaxLoadSpeedStatus()
	{
		if (GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard)
		{
			return GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.Status;
		}
		else
		{
			return GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Speed_Max;
		}
	}
	/// <summary>
	/// Same category split for the output torque status. The non-Standard branch reads
	/// GearBoxDimensioningStatus without a null-conditional, so a null status there throws into the
	/// caller's catch.
	/// </summary>
	private ValidationResult? GetMaxTorqueGearBoxStatus()
	{
		if (GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard)
		{
			return GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Status;
		}
		else
		{
			return GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus.Mechanical.Ok_Gear_Torque_Max_Mechanic;
		}
	}
	/// <summary>
	/// Standard category: the actual planetary output torque. Otherwise: the Y of the gearbox peak
	/// load point. Either source may yield null.
	/// </summary>
	private double? GetMaxLoadTorqueGearbox()
	{
		if (GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard)
		{
			return GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Actual?.Value;
		}
		else
		{
			return GearedMotorOrDriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint.Y;
		}
	}

	/// <summary>
	/// The helper chooses between the motor max load speed with its status and the motor braking
	/// speed (load point X) with Ok_GearboxMaxInputSpeed. The row shows not-available texts when
	/// neither value exists.
	/// </summary>
	private void AddGearBoxUtilizationRowForInputSpeed(DataRowList<UtilizationDataRow> result, ValidationResult? maxLoadSpeedStatus)
	{
		InsertUtilizationDataRowWithCheck(result, "ID_InputSpeed", MotorCompleteDimensioningData?.DimensioningResults?.MaxLoadSpeed, maxLoadSpeedStatus,
			 ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X, ElectricalBrakingChecksResult?.Ok_GearboxMaxInputSpeed, GearBoxData?.MaxInputSpeed, UnitGroupId.RotationalFrequency);
	}

	/// <summary>
	/// Skipped unless the electrical braking check produced a braking speed. That speed is then
	/// shown against the gearbox max input speed.
	/// </summary>
	private void AddGearBoxUtilizationRowForInputSpeedEmergencyOff(DataRowList<UtilizationDataRow> result)
	{
		if (ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X == null)
		{
			return;
		}

		var ocheckvalue = ElectricalBrakingChecksResult.Ok_GearboxMaxInputSpeed;
		InsertUtilizationDataRow(result, "Sizer_ID_InputSpeed_Braking", ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X, ocheckvalue, GearBoxData?.MaxInputSpeed.Value, UnitGroupId.RotationalFrequency);
	}

	/// <summary>
	/// Same Required/Available header shape as the one built inline in CollectMotorUtilization.
	/// </summary>
	private UtilizationDataRow GetGearBoxUtilizationDataHeaderRow()
	{
		return new UtilizationDataRow
		{
			Name = string.Empty,
			ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
			LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
			Unit = string.Empty,
		};
	}

	/// <summary>
	/// Returns the empty default unless a brake is required in vector control and the braking
	/// details, catalog data, check result and limits all exist. The header may carry the critical
	/// move, and the rows shown depend on whether motion profile and mechanics are specified.
	/// </summary>
	public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
	{
		var result = EmptyData.CollectMechanicalBrakeUtilization();
		// Axis, like Motor and IsMotorSelected, is supplied by the base initializer.
		if (this.Axis?.GetMotor()?.GetMotorDimensioningSpecifications(ControlMode.Vector)?.BrakeRequired != BrakeRequired.Yes)
		{
			return result;
		}

		if (BrakingDetails == null)
		{
			return result;
		}

		// Not null here, because BrakingDetails, already checked, is derived from it.
		var brakeDimData = MotorCompleteDimensioningData.MechanicalBrakeDimensioningData;
		if (brakeDimData?.MechanicalBrakeCatalogData == null)
		{
			return result;
		}
		var brakingResult = brakeDimData.MechanicalBrakeCheckResult;
		if (brakingResult == null)
		{
			return result;
		}

		var brakingLimits = brakeDimData.MechanicalBrakeCheckLimits;
		if (brakingLimits == null)
		{
			return result;
		}

		// Brake requirement is read again through the service input reader and, with
		// calculateBraking, passed to the braking energy helper. calculateBraking also decides
		// which rows follow.
		var serviceInputReader = new ServiceInputReaderFromAdapter(this.Axis, this.Motor);
		var brakeRequired = serviceInputReader.ReadDimensioningSpecifications().BrakeRequired == BrakeRequired.Yes;
		var calculateBraking = Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified();
		var motionProfileMovementIdentifiers = GetMotionProfileMovementIdentifiers();

		result.HeaderText = FormatHelper.GetTranslatedText("ID_MechanicalBrakeSuitability");
		// Item1 is a zero-based move index, shown one-based: index 2 is inserted as "3" into the
		// translated format. A null tuple makes the lifted comparison false and leaves the header
		// without a move suffix.
		if (motionProfileMovementIdentifiers?.Item1 >= 0)
		{
			var moveNumberText = FormatHelper.GetTranslatedText("ID_Brake_CriticalMoveNumber_With_Move_Prefix");
			moveNumberText = string.Format(moveNumberText ?? string.Empty, (motionProfileMovementIdentifiers.Item1+1).ToString());
			if (!string.IsNullOrEmpty(motionProfileMovementIdentifiers.Item2))
			{
				moveNumberText += ": " + motionProfileMovementIdentifiers.Item2;
			}
			result.HeaderText += " (" + moveNumberText + ") ";
		}
		// Unlike the other tables, this header uses Actual/Limit labels.
		result.DataRows.Add(new UtilizationDataRow
		{
			Name = string.Empty,
			ActualValue = FormatHelper.GetTranslatedText("ID_Actual"),
			LimitValue = FormatHelper.GetTranslatedText("ID_Limit"),
			Unit = string.Empty,
		});

		// Returns the status icon, the limit text and the actual text as Item1 to Item3, unpacked
		// below.
		var brakingEnergyDataMap = MotorDataCollectorHelper.BrakingEnergyData(FormatHelper, UnitGlobalization, 96d, RenderToByteArray, brakeDimData, calculateBraking, brakeRequired);
		var brakingEnergyStatusIcon    = brakingEnergyDataMap.Item1;
		var brakingEnergyLimitAsText   = brakingEnergyDataMap.Item2;
		var brakingEnergyActualAsText  = brakingEnergyDataMap.Item3;

		try
		{
			// A limit of 0 or less hides the limit text and status icon of both rotor speed rows.
			var checkMaximumRotorSpeedLimit       = brakingLimits.MaximumRotorSpeedLimit.Value > 0;

			// All values are wrapped before any row is added. A null member here throws into the
			// catch and leaves only the header row.
			var gravitationalTorque               = new NumericOutputValue(brakingResult.GravitationalTorque                  , UnitGroupId.Torque);
			var gravitationalTorqueLimit          = new NumericOutputValue(brakingLimits.GravitationalTorqueLimit             , UnitGroupId.Torque);
			var safetyFactorMotor                 = new NumericOutputValue(brakingResult.SafetyFactorMotor                    , UnitGroupId.None);
			var safetyFactorLoad                  = new NumericOutputValue(brakingResult.SafetyFactorLoad                     , UnitGroupId.None);
			var rotorSpeedAtStartOfBrakeDelay     = new NumericOutputValue(BrakingDetails.RotorSpeedAtStartOfBrakeDelay       , UnitGroupId.RotationalFrequency);
			var rotorSpeedAtStartOfBrakeDelayLimt = new NumericOutputValue(brakingLimits.MaximumRotorSpeedLimit               , UnitGroupId.RotationalFrequency);
			var brakeDelay                        = new NumericOutputValue(BrakingDetails.DelayUntilBrakeApplication          , UnitGroupId.Time);
			var rotorSpeedAtBrakingOutput         = new NumericOutputValue(BrakingDetails.RotorSpeedAtActivation              , UnitGroupId.RotationalFrequency);
			var rotorSpeedAtBrakingOutputLimit    = new NumericOutputValue(brakingLimits.MaximumRotorSpeedLimit               , UnitGroupId.RotationalFrequency);
			// Linear models use a length-based deceleration unit group, other models Acceleration.
			// Linear models also skip the gravitational torque row.
			var isDecelerationInOfDimensionLength = BrakingDetails.MechanicalSystemModelType == ModelType.LinearModel;
			var unitDecelerationOfPayload         = isDecelerationInOfDimensionLength ? UnitGroupId.DecelerationOfDimensionLength : UnitGroupId.Acceleration;
			var decelerationOfPayload             = new NumericOutputValue(BrakingDetails.PayloadDeceleration                 , unitDecelerationOfPayload);
			var brakingStatus                     = brakeDimData.MechanicalBrakeCheckStatus;
			var stoppingDuration                  = new NumericOutputValue(BrakingDetails.StoppingDuration                    , UnitGroupId.Time);

			// Shown only for non-linear models when braking can be calculated. A missing status
			// defaults to Ok.
			if (calculateBraking && !isDecelerationInOfDimensionLength)
			{
				result.DataRows.Add(new UtilizationDataRow
				{
					Name                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechanicalBrakeUtilization_TorqueAtRotorGravPull"),
					ActualValue                                               = FormatHelper.FormatValueUnit(gravitationalTorque,    null),
					LimitValue                                                = FormatHelper.FormatValueUnit(gravitationalTorqueLimit, null),
					Unit                                                      = string.Empty,
					StatusIcon                                                = RenderToByteArray(() => StatusIconGenerate(brakeDimData.MechanicalBrakeCheckStatus?.Ok_GravitationalTorque ?? ValidationResult.Ok), 96.0)
				});
			}

			// Always added, with icon and texts prepared by the braking energy helper.
			result.DataRows.Add(new UtilizationDataRow
			{
				Name                                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakingEnergy"),
				ActualValue                                                               = brakingEnergyActualAsText,
				LimitValue                                                                = brakingEnergyLimitAsText,
				Unit                                                                      = string.Empty,
				StatusIcon                                                                = brakingEnergyStatusIcon
			});

			// Always added, with a value only: no limit and no icon.
			result.DataRows.Add(new UtilizationDataRow
			{
				Name                                                                      = FormatHelper.GetTranslatedText("Sizer_ID_Printing_MechBrake_SafetyFactorMotorStall"),
				ActualValue                                                               = FormatHelper.FormatValueUnit(safetyFactorMotor, null),
				LimitValue                                                                = string.Empty,
				Unit                                                                      = string.Empty,
				StatusIcon                                                                = null,
			});

			// Every row from here on needs a calculable braking case, so they are all omitted when
			// motion profile or mechanics are missing.
			if(calculateBraking)
			{
				result.DataRows.Add(new UtilizationDataRow
				{
					Name                                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_SafetyFactorMaxStatic"),
					ActualValue                                                               = FormatHelper.FormatValueUnit(safetyFactorLoad, null),
					LimitValue                                                                = string.Empty,
					Unit                                                                      = string.Empty,
					StatusIcon                                                                = null,
				});

				result.DataRows.Add(new UtilizationDataRow
				{
					Name                                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeDelay"),
					ActualValue                                                               = FormatHelper.FormatValueUnit(rotorSpeedAtStartOfBrakeDelay, null),
					LimitValue                                                                = checkMaximumRotorSpeedLimit ? FormatHelper.FormatValueUnit(rotorSpeedAtStartOfBrakeDelayLimt, null) : string.Empty,
					Unit                                                                      = string.Empty,
					StatusIcon                                                                = checkMaximumRotorSpeedLimit ? RenderToByteArray(() => StatusIconGenerate(brakeDimData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeDelay ?? ValidationResult.Ok), 96.0) : null
				});

				result.DataRows.Add(new UtilizationDataRow
				{
					Name                                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakeDelay"),
					ActualValue                                                               = FormatHelper.FormatValueUnit(brakeDelay, null),
					LimitValue                                                                = string.Empty,
					Unit                                                                      = string.Empty,
					StatusIcon                                                                = null,
				});

				result.DataRows.Add(new UtilizationDataRow
				{
					Name                                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeActivation"),
					ActualValue                                                               = FormatHelper.FormatValueUnit(rotorSpeedAtBrakingOutput, null),
					LimitValue                                                                = checkMaximumRotorSpeedLimit ? FormatHelper.FormatValueUnit(rotorSpeedAtBrakingOutputLimit, null) : string.Empty,
					Unit                                                                      = string.Empty,
					StatusIcon                                                                = checkMaximumRotorSpeedLimit ? RenderToByteArray(() => StatusIconGenerate(brakeDimData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeActivation ?? ValidationResult.Ok), 96.0) : null
				});

				result.DataRows.Add(new UtilizationDataRow
				{
					Name                                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_DecelerationOfPayload"),
					ActualValue                                                               = FormatHelper.FormatValueUnit(decelerationOfPayload, null),
					LimitValue                                                                = string.Empty,
					Unit                                                                      = string.Empty,
					StatusIcon                                                                = RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_DecelerationOfPayload ?? ValidationResult.Ok), 96.0),
				});

				result.DataRows.Add(new UtilizationDataRow
				{
					Name                                                                      = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_StoppingDuration"),
					ActualValue                                                               = FormatHelper.FormatValueUnit(stoppingDuration, null),
					LimitValue                                                                = string.Empty,
					Unit                                                                      = string.Empty,
					StatusIcon                                                                = null,
				});
			}
		}
		catch (NullReferenceException ex)
		{
			Logger?.Warning(ex, "NullReferenceException occured in printing");
		}

		return result;
	}

	/// <summary>
	/// MotorInertiaData wraps the dimensioning data and supplies load inertia, summed motor inertia
	/// and their ratio. The inertias are passed with UnitId.kgm2 in addition to the MomentOfInertia
	/// group, and the ratio is unitless.
	/// </summary>
	public DataRowList<ParameterRow> CollectMotorInertia()
	{
		var result = EmptyData.CollectMotorInertia();

		if (MotorCompleteDimensioningData == null)
			return result;

        var motorInertiaData = new MotorInertiaData(MotorCompleteDimensioningData);
         
        result.DataRows.AddRange([
            new ParameterRow
			{
				Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_External_Symbol"),
				Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_External"),
                Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorInertiaData.LoadInertia, UnitGroupId.MomentOfInertia, null, UnitId.kgm2), null)
            },
			new ParameterRow
			{
				Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_Internal_Symbol"),
				Name = FormatHelper.GetTranslatedText ("ID_MomentOfInertia_Internal"),
                Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorInertiaData.SumOfMotorInertia, UnitGroupId.MomentOfInertia, null, UnitId.kgm2), null)
            },
			new ParameterRow
			{
				Symbol = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio_Symbol"),
				Name = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio"),
                Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorInertiaData.InertiaRatio, UnitGroupId.None), null)
            },
		]);
		return result;
	}

	/// <summary>
	/// Field weakening factor (unitless) and max operating frequency (ElectricalFrequency), both
	/// from MotorWorkSpeedData. Returns the default when the dimensioning data is missing.
	/// </summary>
	public DataRowList<ParameterRow> CollectMotorSpeed() {
		var result = EmptyData.CollectMotorSpeed();

		if (MotorCompleteDimensioningData == null)
			return result;

        var motorWorkSpeedData = new MotorWorkSpeedData(MotorCompleteDimensioningData);
        
        result.DataRows.AddRange([
			new ParameterRow {
				Name  = FormatHelper.GetTranslatedText("ID_FieldWeakeningFactor"),
				Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorWorkSpeedData.FieldWeakeningFactor, UnitGroupId.None), null)
            },
			new ParameterRow
			{
				Name  = FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
				Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorWorkSpeedData.MaxWorkSpeedFrequency, UnitGroupId.ElectricalFrequency), null)
			},
		]);
		return result;
	}

	/// <summary>
	/// Four current rows (RMS, max, max regenerative, stall) from MotorCurrentsData, all in the
	/// Current unit group. Returns the default when the dimensioning data is missing.
	/// </summary>
	public DataRowList<ParameterRow> CollectMotorCurrents()
	{
		var result = EmptyData.CollectMotorCurrents();

		if (MotorCompleteDimensioningData == null)
			return result;

        var motorCurrentsData = new MotorCurrentsData(MotorCompleteDimensioningData);

        result.DataRows.AddRange([
			new ParameterRow
			{
                Name  = FormatHelper.GetTranslatedText("ID_RMSCurrent"),
				Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorCurrentsData.RmsCurrent, UnitGroupId.Current), null)
            },
			new ParameterRow
			{
				Name  = FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorCurrentsData.MaxCurrent, UnitGroupId.Current), null)
            },
			new ParameterRow
			{
				Name  = FormatHelper.GetTranslatedText("ID_MaxRegenerativeCurrent"),
				Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorCurrentsData.MaxRegenerativeCurrent, UnitGroupId.Current), null)
            },
			new ParameterRow
			{
				Name  = FormatHelper.GetTranslatedText("ID_StallCurrent"),
				Value = FormatHelper.FormatValueUnit (new NumericOutputValue (motorCurrentsData.StallCurrent, UnitGroupId.Current), null)
            },
		]);
		return result;
	}

	/// <summary>
	/// Returns the default table, with no data from the geared motor result.
	/// </summary>
	public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization() {
		return EmptyData.CollectBrakingResistorUtilization();
	}

	/// <summary>
	/// Returns the default table, with no data from the geared motor result.
	/// </summary>
	public DataRowList<ParameterRow> CollectBrakingResistorData() {
		return EmptyData.CollectBrakingResistorData();
	}

	/// <summary>
	/// Returns null when no motor is selected. Otherwise the chart is rendered at 192 dpi inside a
	/// synchronous dispatcher Invoke, so chartData is assigned before it is returned.
	/// </summary>
	public ChartData? CollectChartData()
	{
		ChartData chartData = null;

		if (!IsMotorSelected)
		{
			return null;
		}

		Dispatcher.CurrentDispatcher.Invoke(() => chartData = new ChartData
		{
			Chart = RenderToByteArray(CreateChartControl, 192.0)
		});
		return chartData;
	}

	/// <summary>
	/// Builds a 700 by 350 motor speed curve control from the details result. It returns null when
	/// the result is missing or a NullReferenceException occurs, and that null is what
	/// RenderToByteArray receives.
	/// </summary>
	private object CreateChartControl()
	{
		try
		{
			var creator = new MotorSpeedCurveCreator();
			if (GearedMotorDetailsResult == null)
			{
				return null;
			}

			var chartControl = creator.CreateMotorChart(GearedMotorDetailsResult, 700.0, 350.0);
			return chartControl;
		} catch (NullReferenceException ex) {
			Logger?.Warning(ex, "NullReferenceException occured in printing");
		}
		return null;
	}

    /// <summary>
    /// Value and limit share one unit group. A null status is shown as Ok, and null values are
    /// still passed to FormatValueUnit.
    /// </summary>
    private void InsertUtilizationDataRow (DataRowList<UtilizationDataRow> result, string labelId, double? valueToShow, ValidationResult? statusIconToShow, double? limitValue, UnitGroupId unitGroup)
	{
		result.DataRows.Add(new UtilizationDataRow
		{
            Name = FormatHelper.GetTranslatedText (labelId),
			ActualValue = FormatHelper.FormatValueUnit (new NumericOutputValue (valueToShow, unitGroup), null),
			LimitValue = FormatHelper.FormatValueUnit (new NumericOutputValue (limitValue, unitGroup), null),
			Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
			StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow ?? ValidationResult.Ok), 96.0)
		});
	}

	/// <summary>
	/// The helper picks one of two candidate values and a matching status. When neither exists, the
	/// row carries the translated label, then the not-available text three times and a null.
	/// </summary>
	private void InsertUtilizationDataRowWithCheck (DataRowList<UtilizationDataRow> result, string labelId, double? valueOne, ValidationResult? okValueOne, 
		double? valueTwo, ValidationResult? okValueTwo, SZDouble? limitValue, UnitGroupId unitGroup)
	{
		var notAvailableText   = FormatHelper.GetTranslatedText("ID_NotAvailable");
		var (valueExists, mainValue, statusIconToShow) = 
				ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(valueOne, okValueOne, valueTwo, okValueTwo);
		if (valueExists)
		{
			result.DataRows.Add(new UtilizationDataRow
			{
				Name = FormatHelper.GetTranslatedText(labelId),
				ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(mainValue, unitGroup), null),
				LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitValue, unitGroup), null),
				Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
				StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow), 96.0)
			});
		}
		else
		{
			result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText(labelId), notAvailableText, notAvailableText, notAvailableText, null));
		}
	}

    /// <summary>
    /// Item1 is the zero-based index of the critical move and Item2 its name, as consumed by the
    /// brake header logic.
    /// </summary>
    private Tuple<int,string> GetMotionProfileMovementIdentifiers ()
	{
		return MotionProfileMovementIdentifiersProvider.GetMotionProfileMovementIdentifiersForBrakingDetails (BrakingDetails, this.Axis);
	}
}
