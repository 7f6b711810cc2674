/*
 * Builds the printable overview data for a geared motor on an axis. This covers the catalog rows,
 * header text, product image, characteristic curve, operation points, operational data, inertia
 * and gear data. The constructor stores the injected services and then requests the geared motor
 * details once, synchronously. It keeps that result, and all overview methods read from it instead
 * of asking the service again. When there is no motor or no details result, the methods return
 * null, an all-null tuple or an empty row list instead of failing. Lookups and formatting shared
 * with other motor kinds come from MotorDataSourceBase.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen;

/// <summary>
/// Supplies the geared-motor view of the printing overview. It has no converter section, and it
/// takes its motor, voltage and gearbox values from one details result computed at construction.
/// </summary>
public class GearedMotorDataSource : MotorDataSourceBase, IMotorDataSource
{
  public IReadOnlyAxis Axis { get; }

  public ISS_GetImageId GetImageId { get; }

  public IFormatHelper FormatHelper { get; }

  public IMotorCurveCreator CurveCreator { get; }

  public IUnitConverter UnitConverter { get; }

  public IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> GetGearedMotorDetails { get; }

  public IDBAdapterForMotors DbAdapterForMotors { get; }

  public IMotorDataForMotorPrint MotorDataForMotorPrint { get; }

  public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

  public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderForRotaryMotorsFactory { get; }

  public ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }

  public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

  /// <summary>
  /// Set only in the constructor and never refreshed. Changes made to the axis after construction
  /// do not show up in the overview. It is null when the axis has no motor or no service input
  /// could be built.
  /// </summary>
  private GetGearedMotorDetailsResult GearedMotorDetailsResult { get; }

  public GearedMotorDataSource(
    IReadOnlyAxis axis,
    ISS_GetImageId getImageId,
    IFormatHelper formatHelper,
    IMotorCurveCreator curveCreator,
    IUnitConverter unitConverter,
    IDownloadableDatasheet downloadableDatasheet,
    IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
    IDBAdapterForMotors dbAdapterForMotors,
    IMotorDataForMotorPrint motorDataForMotorPrint,
    IConfigurationResultsProviderFactory configurationResultsProviderFactory,
    ILoadDataProviderForRotaryMotorsFactory loadDataProviderForRotaryMotorsFactory,
    ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
    IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
    : base(downloadableDatasheet)
  {
    Axis = axis;
    GetImageId = getImageId;
    FormatHelper = formatHelper;
    CurveCreator = curveCreator;
    UnitConverter = unitConverter;
    GetGearedMotorDetails = getGearedMotorDetails;
    DbAdapterForMotors = dbAdapterForMotors;
    MotorDataForMotorPrint = motorDataForMotorPrint;
    ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
    LoadDataProviderForRotaryMotorsFactory = loadDataProviderForRotaryMotorsFactory;
    SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
    AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    // Must stay the last assignment. GetGearedMotorDetailsResult reads Axis, GetGearedMotorDetails
    // and the three factories, so calling it earlier would see those properties still unset.
    GearedMotorDetailsResult = this.GetGearedMotorDetailsResult();
  }

  public (string name, string euArticle, string ulArticle, string cccArticle, string euTechnicalData, int order)
    GetMotorDataForCommonOverview()
  {
    // Voltage and converter series come from the cached details through null-propagation, so the
    // base receives nulls when no details result exists.
    return GetMotorDataForCommonOverview(
      Axis,
      GearedMotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage,
      GearedMotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo
        ?.SeriesId,
      FormatHelper,
      DbAdapterForMotors);
  }

  public MotorOverviewData GetMotorDataForOverview()
  {
    IReadOnlyMotor motor = Axis.GetMotor();
    // Both early returns give null rather than an empty overview, so callers must check the result
    // before printing.
    if (motor == null)
      return null;
    if (GearedMotorDetailsResult == null)
      return null;
    List<MotorOverviewDataRow> motorDataRows = GetGearBoxMotorData(
      Axis,
      GearedMotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage,
      GearedMotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
      GearedMotorDetailsResult?.GearedMotorData?.GearBoxFullOrderNumber,
      FormatHelper,
      DbAdapterForMotors);
    // The header uses the primary order number with hyphens added by
    // ArticleWithQuantity.AddHyphens. A missing order number set is passed on as null.
    string motorHeaderText = FormatMotorHeaderText(
        ArticleWithQuantity.AddHyphens(
          motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber),
        Axis,
        FormatHelper);
    (
      byte[] characteristicCurve,
      PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>
        operationPointsData,
      TableData operationalData) = GetPropertiesDataForOverview();
    // The header text is assigned through the GeneralData type of the table. The rows come from
    // GetGearBoxMotorData.
    PrintableTable<MotorOverviewDataRow> catalogData = new PrintableTable<MotorOverviewDataRow>();
    ((GeneralData)catalogData).HeaderText =
      FormatHelper.GetTranslatedText("ID_Printing_Overview_MotorDriveData");
    catalogData.Rows = motorDataRows;
    return new MotorOverviewData
    {
      HeaderText = motorHeaderText,
      CatalogData = catalogData,
      ProductImage = GetProductImageForMotor(Axis, FormatHelper, GetImageId),
      MotorPropertiesHeaderText = FormatHelper.GetTranslatedText(
        "ID_PrintingNewGen_Overview_MotorProperties"),
      MotorOutputHeaderText = FormatHelper.GetTranslatedText(
        "ID_Print_MotionProfileMotorOutput_CurveHeader"),
      CharacteristicCurve = characteristicCurve,
      OperationPointsData = operationPointsData,
      OperationalData = operationalData,
      DatasheetLink = GetDatasheetLink(Axis, FormatHelper)
    };
  }

  /// <summary>
  /// Returns (null, null, null) when either the motor or the cached details are missing. Otherwise
  /// the base computes the inertias from the complete dimensioning data, which may itself be null.
  /// </summary>
  public (double? motorModuleInertia, double? totalInertiaWithMotor, double? totalInertiaWithoutMotor)
    GetMotorInertiaForOverview()
  {
    if (Axis.GetMotor() == null)
      return (null, null, null);
    return GearedMotorDetailsResult == null
      ? (null, null, null)
      : GetMotorInertia(
        GearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData);
  }

  public ConverterOverviewData GetDriveSystemConverterDataForOverview()
  {
    // A geared motor data source contributes no converter overview, so this always returns null.
    return null;
  }

  public TransmissionRow GetGearDataForOverview()
  {
    IReadOnlyMotor motor = Axis.GetMotor();
    return motor == null
      ? null
      : GetGearDataForOverview(motor, FormatHelper, MotorDataForMotorPrint);
  }

  /// <summary>
  /// The base. prefix calls the base methods that take an axis, rather than these same-named
  /// properties.
  /// </summary>
  public bool HasMotor => base.HasMotor(Axis);

  public bool IsGearedMotor => base.IsGearedMotor(Axis);

  /// <summary>
  /// Public, and also called by the constructor. Each call builds a fresh input and makes a new
  /// blocking RequestSync call, so callers outside the constructor get a new result, not the cached
  /// one. Returns null when there is no motor or no input.
  /// </summary>
  public GetGearedMotorDetailsResult GetGearedMotorDetailsResult()
  {
    if (Axis.GetMotor() == null)
      return null;
    GetGearedMotorDetailsInput motorDetailsInputData =
      this.CreateGetGearedMotorDetailsInputData();
    if (motorDetailsInputData == null)
      return null;
    GetGearedMotorDetailsResult motorDetailsResult =
      GetGearedMotorDetails.RequestSync(motorDetailsInputData);
    return motorDetailsResult;
  }

  public (
    byte[] characteristicCurve,
    PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>
    operationPointsData,
    TableData operationalData)
    GetPropertiesDataForOverview()
  {
    // All three parts use the cached result even when it is null. The null-conditional chains then
    // pass nulls to the base helpers, which have to cope with them.
    byte[] characteristicCurve = CreateGearedCharacteristicCurve(GearedMotorDetailsResult);
    PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>
      operationPointsData = GetOperationPointsData(
        GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData,
        FormatHelper);
    TableData operationalData = GetOperationalData(
      GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData,
      GearedMotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage,
      GearedMotorDetailsResult?.MotorVoltageData?.DcLinkVoltage,
      GearedMotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
      FormatHelper,
      MotorDataForMotorPrint,
      UnitConverter);
    return (characteristicCurve, operationPointsData, operationalData);
  }

  private byte[] CreateGearedCharacteristicCurve(GetGearedMotorDetailsResult motorDetailsResult)
  {
    // Dispatcher.CurrentDispatcher is the dispatcher of the calling thread, and WPF creates one if
    // that thread has none. Invoke therefore runs the chart rendering on the calling thread and
    // waits for the byte array.
    return Dispatcher.CurrentDispatcher.Invoke(() =>
      FormatHelper.RenderToByteArray(
        () => CurveCreator.CreateGearedMotorChart(motorDetailsResult), 96.0));
  }

  /// <summary>
  /// Returns null without a motor. Otherwise ServiceInputFactory builds the input from the axis,
  /// the motor and the factories, with null given for the default-factors service.
  /// </summary>
  public GetGearedMotorDetailsInput CreateGetGearedMotorDetailsInputData()
  {
    IReadOnlyMotor motor = Axis.GetMotor();
    return motor == null
      ? null
      : new ServiceInputFactory(Axis, motor, true, true, ConfigurationResultsProviderFactory,
          LoadDataProviderForRotaryMotorsFactory, AuxiliaryInterfacesFactory,
          (IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>)null)
        .CreateGetGearedMotorDetailsInput();
  }

  /// <summary>
  /// Builds four label/value rows in a fixed order: rated speed, torque and current; cooling
  /// method, device version and IP class; encoder; brake. Returns an empty list, not null, when
  /// there is no motor or no basic data.
  /// </summary>
  private List<MotorOverviewDataRow> GetGearBoxMotorData(
    IReadOnlyAxis axis,
    double? terminalVoltage,
    int? converterSeriesId,
    string gearboxFullOrderNumber,
    IFormatHelper formatHelper,
    IDBAdapterForMotors dbAdapterForMotors)
  {
    List<MotorOverviewDataRow> motorDataRows = new List<MotorOverviewDataRow>();
    IReadOnlyMotor motor = axis.GetMotor();
    if (motor == null)
      return motorDataRows;
    MotorBasicData motorBasicData = GetMotorBasicData(motor, dbAdapterForMotors);
    if (motorBasicData == null)
      return motorDataRows;
    MotorOperationalData motorOperationalData = GetMotorOperationalData(
      axis,
      motor,
      terminalVoltage,
      converterSeriesId,
      dbAdapterForMotors);
    ServiceInputReaderFromAdapter serviceInput = new ServiceInputReaderFromAdapter(axis, motor);
    // Starts from the motor's own rated values. These are replaced below by the values from the
    // systemic gearbox data when that data can be found.
    Siemens.Sizer.Significance.SZDouble? opRatedSpeed = motorOperationalData?.RatedSpeed;
    Siemens.Sizer.Significance.SZDouble? opRatedTorque = motorOperationalData?.RatedTorque;
    Siemens.Sizer.Significance.SZDouble? opRatedCurrent = motorOperationalData?.RatedCurrent;
    GearedDimensioningSpecifications dimensioningSpecifications =
      serviceInput.ReadGearedDimensioningSpecifications();
    // Missing specifications fall back to the default enum value for mounting position. The
    // lubricant stays null and is passed on as null.
    MountingPositions mounting =
      dimensioningSpecifications?.GearedSpecificDimSpecs?.MountingPosition ?? default(MountingPositions);
    GearLubricant? gearLubricant = dimensioningSpecifications?.MotorDimSpecs?.GearLubricantType;
    GearBoxProductData gearBoxByFullOrderNo =
      dbAdapterForMotors.GetGearBoxByFullOrderNo(gearboxFullOrderNumber, mounting, gearLubricant);
    // If no gearbox matches the full order number, the row shows the motor-side ratings from the
    // operational data.
    if (gearBoxByFullOrderNo != null)
    {
      // Only the first tuple item is used. The reference voltage becomes 0.0 when there is no
      // operational data.
      SystemicDataAtGearboxInput dataAtGearboxInput =
        SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(
          motor.GetSelectedBaseTypeDataId()?.MotorBaseTypeId.ProductId.OrderNumber,
          motor.GetSelectedBaseTypeDataId()?.MotorBaseTypeId.ProductId.ShortOptions,
          gearBoxByFullOrderNo.GeneralData.Id, gearBoxByFullOrderNo.MechanicalData.Ratio,
          converterSeriesId, motorOperationalData != null ? motorOperationalData.ReferenceVoltage.Value : 0.0,
          gearLubricant).Item1;
      if (dataAtGearboxInput != null)
      {
        // All three values are replaced together, so the row never mixes gearbox-side and
        // motor-side values.
        opRatedSpeed = dataAtGearboxInput.RatedSpeedN1;
        opRatedTorque = dataAtGearboxInput.RatedTorqueM1;
        opRatedCurrent = dataAtGearboxInput.RatedCurrent;
      }
    }
    // The label uses <sub> markup so the translated "rated" text prints as a subscript after
    // speed, torque and I.
    string motorFormattedText1 =
      $"{formatHelper.GetTranslatedText("ID_Speed")}<sub>{formatHelper.GetTranslatedText("ID_Rated")}</sub> / {formatHelper.GetTranslatedText("ID_Torque_M")}<sub>{formatHelper.GetTranslatedText("ID_Rated")}</sub> / " +
      $"I<sub>{formatHelper.GetTranslatedText("ID_Rated")}</sub>";
    // Missing values go through as null with 3 significant digits. For example, a null
    // opRatedSpeed gives FormatValueUnit(null, 3, Speed, RevolutionsPerMinute). A present value
    // keeps its own SigDigits.
    double? ratedSpeedValue =
      opRatedSpeed.HasValue ? opRatedSpeed.GetValueOrDefault().Value : (double?)null;
    byte sigDigits1 = opRatedSpeed.HasValue ? opRatedSpeed.GetValueOrDefault().SigDigits : (byte)3;
    string motorFormattedText2 = formatHelper.FormatValueUnit(ratedSpeedValue, sigDigits1, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed,
      Siemens.Sizer.UnitHandling.Ids.UnitId.RevolutionsPerMinute);
    double? ratedTorqueValue =
      opRatedTorque.HasValue ? opRatedTorque.GetValueOrDefault().Value : (double?)null;
    byte sigDigits2 = opRatedTorque.HasValue ? opRatedTorque.GetValueOrDefault().SigDigits : (byte)3;
    string motorFormattedText3 = formatHelper.FormatValueUnit(ratedTorqueValue, sigDigits2, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
      Siemens.Sizer.UnitHandling.Ids.UnitId.NewtonMeter);
    double? ratedCurrentValue =
      opRatedCurrent.HasValue ? opRatedCurrent.GetValueOrDefault().Value : (double?)null;
    byte sigDigits3 = opRatedCurrent.HasValue ? opRatedCurrent.GetValueOrDefault().SigDigits : (byte)3;
    string motorFormattedText4 = formatHelper.FormatValueUnit(ratedCurrentValue, sigDigits3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current,
      Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere);
    // The values are joined with " / " in the same speed, torque, current order as the label.
    string motorFormattedText5 = $"{motorFormattedText2} / {motorFormattedText3} / {motorFormattedText4}";
    motorDataRows.Add(new MotorOverviewDataRow(motorFormattedText1, motorFormattedText5));
    // The text variables are reused for each later row, and each pair is added before they are
    // overwritten.
    motorFormattedText1 =
      $"{formatHelper.GetTranslatedText("ID_CoolingMethod")} / {formatHelper.GetTranslatedText("ID_InertiaClass")} / {formatHelper.GetTranslatedText("ID_IPClass")}";
    int? ipProtectionLevelMotor =
      ExtractMotorConfigurationConsequences.ExtractConsequences(motor.GetConfigurationConsequences()).IpProtectionLevelMotor;
    // The IP level is formatted with the invariant culture, so a level of 55 prints as "55"
    // directly after the translated "ID_IP" text. When the consequences give no level, the
    // not-available text is used.
    string ipClassText = ipProtectionLevelMotor?.ToString(CultureInfo.InvariantCulture) ??
                 formatHelper.GetTranslatedText("ID_NotAvailable");
    // The device version fills the inertia-class slot of the row. An empty or null value becomes
    // the not-available text, and whatever is chosen is passed through GetTranslatedText again on
    // the next line.
    string deviceVersion = string.IsNullOrEmpty(motorBasicData.DeviceVersion)
      ? formatHelper.GetTranslatedText("ID_NotAvailable")
      : motorBasicData.DeviceVersion;

    motorFormattedText5 = $"{formatHelper.GetTranslatedText(motorBasicData.CoolingMethod.GetTextId())} / {formatHelper.GetTranslatedText(deviceVersion)} / {formatHelper.GetTranslatedText("ID_IP")}{ipClassText}";
    motorDataRows.Add(new MotorOverviewDataRow(motorFormattedText1, motorFormattedText5));
    motorFormattedText1 = formatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_Encoder");
    // The encoder row shows only the translated yes or no, decided by the base HasMotorEncoder
    // lookup.
    motorFormattedText5 = HasMotorEncoder(motor, dbAdapterForMotors)
      ? formatHelper.GetTranslatedText("ID_yes")
      : formatHelper.GetTranslatedText("ID_no");
    motorDataRows.Add(new MotorOverviewDataRow(motorFormattedText1, motorFormattedText5));
    motorFormattedText1 = formatHelper.GetTranslatedText("ID_WithBrake");
    // The specifications are read again from the adapter. A missing brake setting falls back to
    // the default BrakeRequired value, and its text id is then translated.
    BrakeRequired brakeRequired =
      serviceInput.ReadGearedDimensioningSpecifications()?.MotorDimSpecs?.BrakeRequired ?? default(BrakeRequired);
    motorFormattedText5 = formatHelper.GetTranslatedText(brakeRequired.GetTextId());
    motorDataRows.Add(new MotorOverviewDataRow(motorFormattedText1, motorFormattedText5));
    return motorDataRows;
  }
}
