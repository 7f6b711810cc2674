/*
 * Assembles the motor sections of a printed report from an axis: a header line, tables of
 * operational values and operating points, overview rows of rated data, cooling, encoder and
 * brake, gearbox figures and a datasheet link. Every visible string passes through an
 * IFormatHelper, which both translates text ids and formats value-plus-unit output. Database reads
 * go through IDBAdapterForMotors; GetMotorData and GetMotorDataForCommonOverview build on
 * GetMotorBasicData and GetMotorOperationalData and return empty results when the motor or its
 * data is missing. The only instance state is the injected datasheet service, which
 * GetDatasheetLink configures and then asks for a link.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen;

/// <summary>
/// Holds shared helpers for motor print output; protected members serve derived types, while public
/// and internal ones are called from outside, and only the datasheet members use instance state.
/// </summary>
public class MotorDataSourceBase
{
    /// <summary>
    /// XAML resource paths for the legend symbols of the continuous, peak and braking rows in
    /// GetOperationPointsData; each is rendered to a byte array when a row is built.
    /// </summary>
    private const string motorShaftMountedRedCrossImage = @"Desktop.Common.UI\Controls.CurveSymbolRedCross4Print.xaml";
    private const string motorShaftMountedBlackPointImage = @"Desktop.Common.UI\Controls.CurveSymbolBlackPoint4Print.xaml";
    private const string motorShaftMountedElectricalBrakeImage = @"Desktop.Common.UI\Controls.CurveSymbolElectricalBrake4Print.xaml";

    /// <summary>
    /// Reconfigured by GetDatasheetLink on every call, before any link is generated from it.
    /// </summary>
    private readonly IDownloadableDatasheet _downloadableDatasheet;

    public MotorDataSourceBase(IDownloadableDatasheet downloadableDatasheet)
    {
        // The injected service is stored unchanged; GetDatasheetLink is the only member that uses
        // it.
        _downloadableDatasheet = downloadableDatasheet;
    }
    /// <summary>
    /// This method looks up the article image of the axis product and returns it rendered as a byte array
    /// </summary>
    protected static byte[] GetProductImageForMotor(IReadOnlyAxis axis, IFormatHelper formatHelper, ISS_GetImageId getImageId)
    {
        // The motor product of the axis is resolved to an article image id, and GetImage is handed
        // to RenderToByteArray as a delegate, so the caller receives image bytes rather than an
        // image object.
        var product = axis.GetProduct(ProductType.Motor);
        var articleImageId = ArticleImageProvider.GetArticleImageIdForFrequencyConverter(product, getImageId);
        byte[] productImage = formatHelper.RenderToByteArray(() => formatHelper.GetImage(articleImageId));
        return productImage;
    }

    /// <summary>
    /// With three motors in the load distribution, n becomes "3x " and the result reads as the
    /// translated ID_Motor text, a colon, then "3x " and the order number; for one motor or none
    /// the prefix is an empty string.
    /// </summary>
    protected static string FormatMotorHeaderText(string orderNumber, IReadOnlyAxis axis, IFormatHelper formatHelper)
    {
        var numOfMotors = axis.GetLoadDistributionSettings()
            .GetNumberOfMotors();
        var n = numOfMotors > 1
            ? $"{numOfMotors}x "
            : string.Empty;
        return $"{formatHelper.GetTranslatedText("ID_Motor")}: {n}{orderNumber}";
    }

    /// <summary>
    /// Returns one header-plus-dictionary table whose keys are translated labels; because entries
    /// are added with Dictionary.Add, two labels that translate to the same text would throw.
    /// </summary>
    internal static TableData GetOperationalData(MotorCompleteDimensioningData dimensioningData, double? terminalVoltage, double? dcLinkVoltage, int? converterSeriesId, IFormatHelper formatHelper, IMotorDataForMotorPrint motorDataForMotorPrint, IUnitConverter unitConverter)
    {
        TableData data = new()
        {
            HeaderText = formatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorOperational"),
            DataDictionary = new Dictionary<string, string>(),
        };
        // Frequency, field weakening factor and terminal voltage are listed only when dimensioning
        // data exists; otherwise the table may stay empty apart from the power rows.
        if (dimensioningData != null)
        {
            data.DataDictionary.Add(formatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
                formatHelper.FormatValueUnit(
                    new NumericOutputValue(dimensioningData.RequiredOutputFrequency, UnitGroupId.OutputFrequencyPerSecond)));
            data.DataDictionary.Add(formatHelper.GetTranslatedText("ID_FieldWeakeningFactor"),
                formatHelper.FormatValueUnit(
                    new NumericOutputValue(dimensioningData.FieldWeakeningFactor, UnitGroupId.Unknown)));


            // The terminal voltage comes from the parameter, not from dimensioningData, yet it is
            // listed only inside this branch.
            data.DataDictionary.Add(formatHelper.GetTranslatedText("ID_MotorTerminalVoltage"),
                formatHelper.FormatValueUnit(
                    new NumericOutputValue(terminalVoltage, UnitGroupId.ElectricPotential)));
        }
        if (motorDataForMotorPrint != null)
        {
            // The same terminal voltage, DC link voltage and converter series id select the power
            // pair; each value may be null independently and its row is then skipped.
            var (motoringPower, generatingPower) = motorDataForMotorPrint.GetMotoringAndGeneratingPower(terminalVoltage, dcLinkVoltage, converterSeriesId);

            if (motoringPower.HasValue)
            {
                var motoringPowerConverted = unitConverter.Convert(motoringPower.Value, UnitId.kVA, UnitId.kW);
                data.DataDictionary.Add(formatHelper.GetTranslatedText("ID_MotoringPower"),
                    formatHelper.FormatValueUnit(
                        new NumericOutputValue(motoringPowerConverted, UnitGroupId.ApparentPower)));
            }
            if (generatingPower.HasValue)
            {
                var generatingPowerConverted = unitConverter.Convert(generatingPower.Value, UnitId.kVA, UnitId.kW);
                data.DataDictionary.Add(formatHelper.GetTranslatedText("ID_GeneratingPower"),
                    formatHelper.FormatValueUnit(
                        new NumericOutputValue(generatingPowerConverted, UnitGroupId.ApparentPower)));
            }
        }

        return data;
    }

    /// <summary>
    /// Always returns a table with translated headers; it has no rows without dimensioning data,
    /// otherwise two rows (continuous and peak) plus a third braking row when a braking load point
    /// exists. For every point X is printed as speed and Y as torque.
    /// </summary>
    internal static PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader> GetOperationPointsData(MotorCompleteDimensioningData dimensioningData, IFormatHelper formatHelper)
    {
        var motorOperationPointsTable = new PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>()
        {
            Headers = new()
            {
                Torque =  formatHelper.GetTranslatedText("ID_Torque"),
                Speed = formatHelper.GetTranslatedText("ID_Printing_Overview_Speed"),
                Utilization = formatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Utilization")
            },
            HeaderText = formatHelper.GetTranslatedText("ID_MotorOperatingPoints"),
            Rows = [],
        };

        if (dimensioningData == null)
        {

            return motorOperationPointsTable;
        }

        // Continuous point
        var color = System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() => formatHelper.RenderToByteArray(() => Desktop.Common.Infrastructure.Commons.XamlImageHelper.XamlImageHelper.GetImageObject(motorShaftMountedRedCrossImage)));
        // Dispatcher.CurrentDispatcher runs the rendering synchronously on the calling thread's
        // own dispatcher. Null-conditional access lets a missing DimensioningResults or load point
        // reach FormatValueUnit as null instead of throwing.
        motorOperationPointsTable.Rows.Add(new MotorOverviewOperationPointsRow
        {
            LegendSymbol = color,
            Torque = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.ThermalLoadPoint?.Y, UnitGroupId.Torque, null)),
            Speed = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.ThermalLoadPoint?.X, UnitGroupId.Speed, null)),
            Utilization = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.ThermalUtilization, UnitGroupId.MachineUtilisation, null))
        });

        // Peak point
        color = System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() => formatHelper.RenderToByteArray(() => Desktop.Common.Infrastructure.Commons.XamlImageHelper.XamlImageHelper.GetImageObject(motorShaftMountedBlackPointImage)));
        // The peak row reuses the color variable, now holding the rendered black-point symbol, and
        // takes its utilization from UtilizationAtPeakLoadPoint.
        motorOperationPointsTable.Rows.Add(new MotorOverviewOperationPointsRow
        {
            LegendSymbol = color,
            Torque = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.PeakLoadPoint?.Y, UnitGroupId.Torque, null)),
            Speed = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.PeakLoadPoint?.X, UnitGroupId.Speed, null)),
            Utilization = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.UtilizationAtPeakLoadPoint, UnitGroupId.MachineUtilisation, null))
        });

        //  Point is only present in case of braking
        if (dimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint != null)
        {
            // Utilization for the braking row comes from MotorMaxElectricalTorqueUtilization
            // instead of a thermal value.
            color = System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() => formatHelper.RenderToByteArray(() => Desktop.Common.Infrastructure.Commons.XamlImageHelper.XamlImageHelper.GetImageObject(motorShaftMountedElectricalBrakeImage)));
            motorOperationPointsTable.Rows.Add(new MotorOverviewOperationPointsRow
            {
                LegendSymbol = color,
                Torque = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y, UnitGroupId.Torque, null)),
                Speed = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X, UnitGroupId.Speed, null)),
                Utilization = formatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization, UnitGroupId.MachineUtilisation, null))
            });
        }

        return motorOperationPointsTable;
    }

    /// <summary>
    /// Reads the basic data of the selected motor base type
    /// </summary>
    public static MotorBasicData GetMotorBasicData(IReadOnlyMotor motor, IDBAdapterForMotors dbAdapterForMotors)
    {
        // A null adapter yields null; motor itself must not be null, since its selected base type
        // id is read directly, and a null id is passed on to the adapter as is.
        if (dbAdapterForMotors is null)
            return null;

        return dbAdapterForMotors.GetMotorBasicData(motor.GetSelectedBaseTypeDataId()?.MotorBaseTypeId, CancellationToken.None);
    }

    /// <summary>
    /// Reads the operational data matching the motor order number and dimensioning specifications
    /// </summary>
    public static MotorOperationalData? GetMotorOperationalData(IReadOnlyAxis axis, IReadOnlyMotor motor, double? terminalVoltage, int? converterSeriesId,
        IDBAdapterForMotors dbAdapterForMotors)
    {
        // These reads run before the adapter check, so axis and motor must be usable even when no
        // adapter is given; the order number is split into article number and short options, and
        // the third part is discarded.
        var gearedDimensioningSpecifications = new ServiceInputReaderFromAdapter(axis, motor).ReadGearedDimensioningSpecifications();
        var motorSolution = axis.GetPortfolioSettings().GetMotorSolution();
        var (articleNumber, shortOptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber);
        
        if (dbAdapterForMotors is null)
            return null;

        // operational data
        var operationalData = dbAdapterForMotors.GetMotorOperationalDataWithMatchingOrderNumber(articleNumber,
            shortOptions,
            gearedDimensioningSpecifications?.MotorDimSpecs,
            motorSolution,
            terminalVoltage,
            converterSeriesId);

        // The lookup matches order number, short options, motor dimensioning specs, motor
        // solution, terminal voltage and converter series id, and may return null.
        return operationalData;
    }



    /// <summary>
    /// Collects series name, rated values and number of motors for the common overview
    /// </summary>
    public static (string seriesName, string ratedPower, string ratedSpeed, string stallTorque, string ratedTorque, int numberOfMotors) GetMotorDataForCommonOverview(
        IReadOnlyAxis axis,
        double? terminalVoltage,
        int? converterSeriesId,
        IFormatHelper formatHelper,
        IDBAdapterForMotors dbAdapterForMotors)
    {
        // The six-part tuple of empty strings and zero motors is returned when there is no motor,
        // no basic data or no operational data; only stall torque is optional beyond that.
        var motor = axis.GetMotor();
        if (motor == null)
        {
            return (string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0);
        }

        MotorBasicData? motorBasicData = GetMotorBasicData(motor, dbAdapterForMotors);
        MotorOperationalData? operationalData = GetMotorOperationalData(axis, motor, terminalVoltage, converterSeriesId, dbAdapterForMotors);

        if (motorBasicData is null || operationalData is null)
        {
            return (string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0);
        }

        // StallTorque is a nullable wrapper around a value with its own significant digits, so it
        // takes two Value steps; without it the field is an empty string.
        var stallTorque = operationalData.StallTorque.HasValue ? formatHelper.FormatValueUnit(operationalData.StallTorque.Value.Value, operationalData.StallTorque.Value.SigDigits,
            UnitGroupId.Torque, UnitId.NewtonMeter) : string.Empty;

        // Rated power, speed and torque each keep their own significant digits and are formatted
        // in kW, rpm and Nm; the motor count comes from the load distribution settings.
        return (motorBasicData.SeriesName,
            formatHelper.FormatValueUnit(operationalData.RatedPower.Value, operationalData.RatedPower.SigDigits, UnitGroupId.ActivePower, UnitId.kW),
            formatHelper.FormatValueUnit(operationalData.RatedSpeed.Value, operationalData.RatedSpeed.SigDigits, UnitGroupId.Speed, UnitId.rpm_rotations_per_minute),
            stallTorque,
            formatHelper.FormatValueUnit(operationalData.RatedTorque.Value, operationalData.RatedTorque.SigDigits, UnitGroupId.Torque, UnitId.NewtonMeter),
            axis.GetLoadDistributionSettings().GetNumberOfMotors());
    }

    /// <summary>
    /// Builds the overview rows for rated values, cooling method, inertia and IP class, encoder and brake
    /// </summary>
    protected static List<MotorOverviewDataRow> GetMotorData(IReadOnlyAxis axis, double? terminalVoltage, int? converterSeriesId, IFormatHelper formatHelper,
        IDBAdapterForMotors dbAdapterForMotors)
    {
        // Rows are added in a fixed order: rated values, cooling/inertia/IP, encoder, brake. The
        // list is empty without a motor or basic data, but missing operational data still produces
        // all four rows.
        var result = new List<MotorOverviewDataRow>();

        var motor = axis.GetMotor();
        if (motor == null)
        {
            return result;
        }

        var serviceInputReader = new ServiceInputReaderFromAdapter(axis, motor);
        MotorBasicData? motorBasicData = GetMotorBasicData(motor, dbAdapterForMotors);

        if (motorBasicData is null)
        {
            return result;
        }

        MotorOperationalData? operationalData = GetMotorOperationalData(axis, motor, terminalVoltage, converterSeriesId, dbAdapterForMotors);

        // Rated speed, rated torque, rated current
        var headerText = $"{formatHelper.GetTranslatedText("ID_Speed")}<sub>{formatHelper.GetTranslatedText("ID_Rated")}</sub> / " + $"{formatHelper.GetTranslatedText("ID_Torque_M")}<sub>{formatHelper.GetTranslatedText("ID_Rated")}</sub> / " +
            $"I<sub>{formatHelper.GetTranslatedText("ID_Rated")}</sub>";
        // When operational data is missing the value is null and ?? supplies three significant
        // digits, so the rated row is still built.
        var ratedSpeedText = formatHelper.FormatValueUnit(operationalData?.RatedSpeed.Value, operationalData?.RatedSpeed.SigDigits ?? (byte)3,
            UnitGroupId.Speed, UnitId.rpm_rotations_per_minute, true, null);
        var ratedTorquetext = formatHelper.FormatValueUnit(operationalData?.RatedTorque.Value, operationalData?.RatedTorque.SigDigits ?? (byte)3,
            UnitGroupId.Torque, UnitId.NewtonMeter, true, null);
        var ratedCurrentText = formatHelper.FormatValueUnit(operationalData?.RatedCurrent.Value, operationalData?.RatedCurrent.SigDigits ?? (byte)3,
            UnitGroupId.Current, UnitId.Ampere, true, null);
        var text = $"{ratedSpeedText} / {ratedTorquetext} / {ratedCurrentText}";
        // The header uses sub tags to subscript the translated "rated" text after speed, torque
        // and current.
        result.Add(new MotorOverviewDataRow(headerText, text));


        // Cooling method/ Inertia class/ IP class
        headerText = $"{formatHelper.GetTranslatedText("ID_CoolingMethod")} / {formatHelper.GetTranslatedText("ID_InertiaClass")} / {formatHelper.GetTranslatedText("ID_IPClass")}";

        // GetConfigurationConsequences must return a Dictionary<string, object>, otherwise the
        // explicit cast throws InvalidCastException.
        int? ipProtectionLevel = ExtractMotorConfigurationConsequences.ExtractConsequences((Dictionary<string, object>)motor.GetConfigurationConsequences()).IpProtectionLevelMotor;

        // The IP level is written with the invariant culture, so a level of 65 yields "65" after
        // the translated ID_IP text, whatever the UI language.
        var ipProtectionText = ipProtectionLevel.HasValue ? ipProtectionLevel.Value.ToString(CultureInfo.InvariantCulture) : formatHelper.GetTranslatedText("ID_NotAvailable");
        // The device version fills the inertia-class slot of the row and is passed through
        // GetTranslatedText again when the text is built.
        var deviceVersionText = string.IsNullOrEmpty(motorBasicData.DeviceVersion) ? formatHelper.GetTranslatedText("ID_NotAvailable") : motorBasicData.DeviceVersion;

        text = $"{formatHelper.GetTranslatedText(motorBasicData.CoolingMethod.GetTextId())} / " + $"{formatHelper.GetTranslatedText(deviceVersionText)} / " + $"{formatHelper.GetTranslatedText("ID_IP")}{ipProtectionText}";
        result.Add(new MotorOverviewDataRow(headerText, text));


        // Encoder
        headerText = formatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_Encoder");

        // Answers yes or no through HasMotorEncoder, which goes back to the database using the
        // motor's order number.
        var hasEncoder = HasMotorEncoder(motor, dbAdapterForMotors);
        text = hasEncoder ? formatHelper.GetTranslatedText("ID_yes") : formatHelper.GetTranslatedText("ID_no");
        result.Add(new MotorOverviewDataRow(headerText, text));


        // Brake
        headerText = formatHelper.GetTranslatedText("ID_WithBrake");
        // Unlike the earlier specs read, this result is not null-checked, so the reader must
        // return specifications with MotorDimSpecs here.
        var gearedDimensioningSpecifications = serviceInputReader.ReadGearedDimensioningSpecifications();

        // GetValueOrDefault turns a missing brake value into the default of its underlying type
        // before the text id is looked up.
        var brakeRequired = gearedDimensioningSpecifications.MotorDimSpecs.BrakeRequired.GetValueOrDefault();
        text = formatHelper.GetTranslatedText(brakeRequired.GetTextId());
        result.Add(new MotorOverviewDataRow(headerText, text));

        return result;
    }


    /// <summary>
    /// Returns false for a null motor, a null adapter, an empty base type from the order number
    /// split, or missing encoder data; otherwise IsRealMotorEncoder on the encoder type decides.
    /// </summary>
    protected static bool HasMotorEncoder(Shared.Motor.Infrastructure.Adapter.Interfaces.IReadOnlyMotor motor, Shared.Motor.DomainServices.Interfaces.Database.IDBAdapterForMotors dbAdapter)
    {
        if (motor is null)
            return false;

        if (dbAdapter is null)
            return false;

        // The first part of the split order number serves as the base type key here, the same part
        // GetMotorOperationalData uses as the article number.
        var (motorBaseTypeId, motorShortOptions, _) = Shared.Common.DomainModel.Commons.ArticleWithQuantity.SplitOrderNumberAndShortOptions(motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber);

        if (string.IsNullOrEmpty(motorBaseTypeId))
            return false;

        var encoderData = dbAdapter.GetMotorEncoderData(motorBaseTypeId, motorShortOptions);

        if (encoderData is null)
        {
            return false;
        }

        var hasEncoder = encoderData.EncoderType.IsRealMotorEncoder();
        return hasEncoder;
    }

    /// <summary>
    /// Returns three nulls without dimensioning data; otherwise DimensioningResults is dereferenced
    /// without a check and must be present.
    /// </summary>
    protected static (double? totalMotorInertia, double? sumOfInternalInertia, double? inertiaRatio) GetMotorInertia(MotorCompleteDimensioningData completeDimensioningData)
    {
        if (completeDimensioningData is null)
        {
            return (null, null, null);
        }

        var sumOfExternalInertia = completeDimensioningData.DimensioningResults.SumOfExternalInertia;
        var sumOfInternalInertia = new double?(completeDimensioningData.SumOfInternalInertia.Value);
        var inertiaRatio = (double?)(completeDimensioningData.DimensioningResults.InertiaRatio ?? null);
        return (sumOfExternalInertia, sumOfInternalInertia, inertiaRatio);
    }

    /// <summary>
    /// This method handles getting the gearbox product data and then the row with ratio, inertia and efficiency
    /// </summary>
    public TransmissionRow GetGearDataForOverview(IReadOnlyMotor motor, IFormatHelper formatHelper, IMotorDataForMotorPrint motorDataForMotorPrint)
    {
        // Returns null when no gearbox data is found; otherwise ratio is shown with three
        // significant digits and no unit, inertia with three, and efficiency with its own
        // significant digits.
        var gearboxInfo = GetGearBoxProductData(motor, motorDataForMotorPrint);
        if (gearboxInfo is not null)
        {
            return new TransmissionRow()
            {
                HeaderText = formatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorGearbox"),
                Ratio = formatHelper.FormatValueUnit(gearboxInfo.MechanicalData.Ratio, 3, UnitGroupId.Unknown, UnitId.Unknown),
                Inertia = formatHelper.FormatValueUnit(gearboxInfo.MechanicalData.Inertia.Value, 3, UnitId.Kilogram, UnitId.KilogramMeterSquared, true, null),
                Efficiency = formatHelper.FormatValueUnit(gearboxInfo.MechanicalData.Eta.Value, gearboxInfo.MechanicalData.Eta.SigDigits, UnitGroupId.Unknown, UnitId.Unknown, true, null),
                FrictionTorque = string.Empty,// No friction torque for motor, hide the column  
            };
        }

        return null;
    }

    protected GearBoxProductData GetGearBoxProductData(IReadOnlyMotor motor, IMotorDataForMotorPrint motorDataForMotorPrint)
    {
        // The gearbox is looked up by the GearboxFullOrderNo of the selected base type data; a
        // null motor, id or print data source all lead to null.
        MotorProductDataId? motorProductDataId = motor?.GetSelectedBaseTypeDataId();
        if (motorProductDataId != null)
        {
            return motorDataForMotorPrint?.GetGearboxProductData(motorProductDataId.GearboxFullOrderNo);
        }
        return null;
    }

    /// <summary>
    /// This method handles checking if there is a motor in the axis, used to determine if we should fill the motor section in the common attributes and overview attributes
    /// </summary>
    public bool HasMotor(IReadOnlyAxis axis)
    {
        // A null axis counts as having no motor.
        return axis?.GetMotor() is not null;
    }

    /// <summary>
    /// This method handles checking if the motor is a geared motor
    /// </summary>
    public bool IsGearedMotor(IReadOnlyAxis axis)
    {
        // The comparison with true turns a null axis or motor into false.
        return axis?.GetMotor()?.IsGearedMotor() == true;
    }

    /// <summary>
    /// Returns null without a motor or format helper, or when the hyphenated order number is empty;
    /// otherwise a link object with tooltip text, URL and download icon.
    /// </summary>
    public DatasheetObject GetDatasheetLink(IReadOnlyAxis axis, IFormatHelper formatHelper)
    {
        var motor = axis?.GetMotor();
        if (motor is null || formatHelper is null)
        {
            return null;
        }
        string productOrderNumber = ArticleWithQuantity.AddHyphens(motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber);
        // The manufacturer comes from the first motor-type article in the motor container.
        var motorManufacturerName = motor?.GetArticlesFromMotorContainer().FirstOrDefault(x => x.Type == ArticleType.Motor).ManufacturerName;
        // The flag is true when the name is empty or, lowercased with the invariant culture, does
        // not contain the fixed manufacturer string; so any casing of that string clears it.
        bool isSiemensMotor = string.IsNullOrEmpty(motorManufacturerName) || !motorManufacturerName.ToLower(CultureInfo.InvariantCulture).Contains("innomotics");

        // Configure runs before the order number check, so the service is reconfigured even on
        // calls that then return null.
        _downloadableDatasheet.Configure(isSiemensMotor);

        if (string.IsNullOrEmpty(productOrderNumber))
        {
            return null;
        }

        // The link is generated from a one-element collection holding the hyphenated order number,
        // and the icon is loaded as bytes by its id.
        return new DatasheetObject()
        {
            Text = formatHelper.GetTranslatedText("Sizer_ID_DatasheetLink_Tooltip"),
            Url = _downloadableDatasheet.GenerateLink([productOrderNumber]),
            Image = formatHelper.GetImageToBytes("ID_icon_download"),
        };
    }
}
