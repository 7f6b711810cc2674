/*
 * Builds printable overview data for an axis whose motor is an alien motor. Each method reads that
 * motor from the axis, pulls its product data through AlienServiceInputFactory, and turns it into
 * translated, unit-formatted strings and tables with FormatHelper. GetMotorDataForOverview also
 * calls the GetAlienMotorDetails service synchronously for operating points. Those points feed the
 * two static helpers, which build the operating-points table and the operational table. The
 * helpers are static and receive their collaborators as arguments. The gear, converter and inertia
 * members return empty results.
 */
using System;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Motor.Infrastructure.Globalization.Properties.AlienMotor;
using Desktop.Motor.Infrastructure.Globalization.Properties;
using System.Windows.Threading;

/// <summary>
/// Data source for an alien motor. It holds no state of its own besides the injected collaborators,
/// so every call re-reads the motor from Axis.
/// </summary>
public class AlienMotorDataSource : IMotorDataSource
{
    public IReadOnlyAxis Axis { get; }

    public IFormatHelper FormatHelper { get; }

    public IUnitConverter UnitConverter { get; }

    public IMotorDataForMotorPrint MotorDataForMotorPrint { get; }

    public IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> GetAlienMotorDetails { get; }

    public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

    /// <summary>
    /// Stores the collaborators without checks. Axis, FormatHelper and AuxiliaryInterfacesFactory
    /// are dereferenced unconditionally later. MotorDataForMotorPrint is the only one tolerated as
    /// null, in GetOperationalData.
    /// </summary>
    public AlienMotorDataSource(IReadOnlyAxis axis, IFormatHelper formatHelper,
        IUnitConverter unitConverter, IMotorDataForMotorPrint motorDataForMotorPrint,
        IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> getAlienMotorDetails,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
    {
        Axis = axis;
        FormatHelper = formatHelper;
        UnitConverter = unitConverter;
        MotorDataForMotorPrint = motorDataForMotorPrint;
        GetAlienMotorDetails = getAlienMotorDetails;
        AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    }

    /// <summary>
    /// Evaluated on every read by asking the axis; nothing is cached here.
    /// </summary>
    public bool HasMotor => Axis.IsMotorSelected();

    /// <summary>
    /// Fixed to false for this source.
    /// </summary>
    public bool IsGearedMotor => false;

    /// <summary>
    /// The tuple holds, in order: technology name, rated power, rated speed or velocity, stall
    /// torque or thermal static force, and rated torque or force. The trailing integer is 1 on
    /// every path, including the empty ones.
    /// </summary>
    public (string, string, string, string, string, int) GetMotorDataForCommonOverview()
    {
        var alienMotor = Axis.GetAlienMotor();

        // Without an alien motor, all five strings are empty.
        if (alienMotor == null)
        {
            return (string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 1);
        }

        // Product data is fetched before the validity checks below, so it is obtained even when
        // the method then returns empty strings.
        var productData = AlienServiceInputFactory.GetProductData(alienMotor);

        var featureInfo = AlienServiceInputFactory.GetActiveFeatureInfo(alienMotor);
        var technology = featureInfo.Technology;

        // A null article turns into a null order number through ?., so a missing article and an
        // empty order number both lead to the empty result, as does an unknown technology.
        if (string.IsNullOrEmpty(alienMotor.GetArticle()?.OrderNumber) ||
            technology == Technology.UNKNOWN)
        {
            return (string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 1);
        }

        var technologyName = FormatHelper.GetTranslatedText(technology.GetTextId());

        if (technology.IsRotaryTechnology())
        {
            // Only synchronous rotary technologies report static torque; other rotary types leave
            // this slot empty. A missing StaticTorque passes a null value and falls back to 3
            // significant digits, as every FormatValueUnit call here does.
            var stallTroqueOutput =
                technology.IsSynchronousTechnology()
                    ? FormatHelper.FormatValueUnit(productData.GeneralData.StaticTorque?.Value,
                        productData.GeneralData.StaticTorque?.SigDigits ?? 3,
                        UnitGroupId.Torque,
                        UnitId.Newton_Meter)
                    : string.Empty;

            return (technologyName,
                FormatHelper.FormatValueUnit(productData.GeneralData.RatedPower?.Value,
                    productData.GeneralData.RatedPower?.SigDigits ?? 3,
                    UnitGroupId.Power,
                    UnitId.Kilowatt),
                FormatHelper.FormatValueUnit(productData.GeneralData.RatedSpeed?.Value,
                    productData.GeneralData.RatedSpeed?.SigDigits ?? 3,
                    UnitGroupId.RotationalSpeed,
                    UnitId.Revolutions_Per_Minute),
                stallTroqueOutput,
                FormatHelper.FormatValueUnit(productData.GeneralData.RatedTorque?.Value,
                    productData.GeneralData.RatedTorque?.SigDigits ?? 3,
                    UnitGroupId.Torque,
                    UnitId.Newton_Meter),
                1);
        }

        // Non-rotary path. The same five slots carry velocity at rated force in m/s, thermal
        // static force in N and rated force in N instead of speed and torques.
        return (technologyName,
            FormatHelper.FormatValueUnit(productData.GeneralData.RatedPower?.Value,
                productData.GeneralData.RatedPower?.SigDigits ?? 3,
                UnitGroupId.Power,
                UnitId.Kilowatt),
            FormatHelper.FormatValueUnit(productData.GeneralData.VelocityAtFrated?.Value,
                productData.GeneralData.VelocityAtFrated?.SigDigits ?? 3,
                UnitGroupId.Speed,
                UnitId.Meter_Per_Second),
            FormatHelper.FormatValueUnit(productData.GeneralData.ThermalStaticForce?.Value,
                productData.GeneralData.ThermalStaticForce?.SigDigits ?? 3,
                UnitGroupId.Force,
                UnitId.Newton),
            FormatHelper.FormatValueUnit(productData.GeneralData.RatedForce?.Value,
                productData.GeneralData.RatedForce?.SigDigits ?? 3,
                UnitGroupId.Force,
                UnitId.Newton),
            1);
    }

    /// <summary>
    /// Returns null at the first failed step: no alien motor, empty order number, unknown
    /// technology, or a null service result. Otherwise it combines the catalog row, the
    /// operating-points table and the operational table into one object.
    /// </summary>
    public MotorOverviewData GetMotorDataForOverview()
    {
        var alienMotor = Axis.GetAlienMotor();

        if (alienMotor == null)
        {
            return null;
        }

        var productData = AlienServiceInputFactory.GetProductData(alienMotor);

        if (string.IsNullOrEmpty(alienMotor.GetArticle()?.OrderNumber))
        {
            return null;
        }

        var featureInfo = AlienServiceInputFactory.GetActiveFeatureInfo(alienMotor);
        var technology = featureInfo.Technology;

        if (technology == Technology.UNKNOWN)
        {
            return null;
        }

        // The application requirements, converter data provider (looked up by axis id) and safety
        // settings are the remaining inputs the details service needs alongside feature info and
        // product data.
        var applicationRequirements = AlienServiceInputFactory.GetApplicationRequirements(alienMotor);

        var converterDataProvider = AuxiliaryInterfacesFactory.ConverterDataProviderFactory.GetConverterDataProvider(Axis.Id);

        var portfolioSafetySettings = AlienServiceInputFactory.GetPortfolioSafetySettings(Axis);

        var detailsInput = new AlienMotorDetailsAndValidateInput(
            featureInfo,
            productData,
            applicationRequirements,
            converterDataProvider,
            portfolioSafetySettings);

        // Picks the single catalog row format: rated speed and torque for rotary technologies,
        // velocity and force for all others.
        var motorData = technology.IsRotaryTechnology() ?
            GetRotaryMotorData(productData) : GetLinearMotorData(productData);

        // Blocking service call. Its result supplies the operating points and maximum frequency
        // used by the helpers.
        var detailsResult = GetAlienMotorDetails.RequestSync(detailsInput);

        if (detailsResult == null)
        {
            return null;
        }

        // The first tuple element is the curve image. GetRotaryPropertiesDataForOverview returns
        // null there, so CharacteristicCurve ends up null.
        var (charCurveData, operationsData, operationalData) =
            GetRotaryPropertiesDataForOverview(detailsResult, technology.IsRotaryTechnology());

        // The header is "<translated technology>: <order number>". The number is read from
        // productData.OrderData, not from the article checked above.
        return new MotorOverviewData()
        {
            HeaderText = FormatHelper.GetTranslatedText(technology.GetTextId()) + ": " + productData.OrderData.OrderNumber,
            CatalogData = new PrintableTable<MotorOverviewDataRow>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_MotorDriveData"),
                Rows = motorData
            },
            MotorPropertiesHeaderText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorProperties"),
            CharacteristicCurve = charCurveData,
            OperationPointsData = operationsData,
            OperationalData = operationalData
        };
    }

    /// <summary>
    /// Used for both rotary and linear motors. The flag only switches labels and unit groups in the
    /// operating-points table. The image slot is always null.
    /// </summary>
    public (byte[], PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>, TableData) GetRotaryPropertiesDataForOverview(
        GetAlienMotorDetailsResult detailsResult, bool isRotaryTechnology)
    {
        var operationPointsData = GetOperationPointsData(detailsResult, isRotaryTechnology, FormatHelper);
        var operationalData = GetOperationalData(detailsResult, FormatHelper, MotorDataForMotorPrint, UnitConverter);

        return (null, operationPointsData, operationalData);
    }

    /// <summary>
    /// The maximum operating frequency row is always added. Motoring and generating power rows are
    /// added only when a motor print provider is supplied and it returns a value for them.
    /// </summary>
    internal static TableData GetOperationalData(GetAlienMotorDetailsResult detailsResult,
        IFormatHelper formatHelper,
        IMotorDataForMotorPrint motorDataForMotorPrint,
        IUnitConverter unitConverter)
    {
        var operationalData = new TableData()
        {
            HeaderText = formatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorOperational"),
            DataDictionary = []
        };

        operationalData.DataDictionary.Add(formatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
            formatHelper.FormatValueUnit(new NumericOutputValue(detailsResult.OperatingPoints.MaxFrequency,
                UnitGroupId.Frequency)));

        if (motorDataForMotorPrint != null)
        {
            // The provider is asked with the fixed arguments 0, 0 and null. Each returned power is
            // handled independently, so either row can appear without the other.
            var (motoringPower, generatingPower) =
                motorDataForMotorPrint.GetMotoringAndGeneratingPower(0, 0, null);

            if (motoringPower.HasValue)
            {
                // The value is treated as watts and converted to kilowatts before formatting; for
                // example, 1500 becomes 1.5.
                var motoringPowerKw = unitConverter.Convert(
                    motoringPower.Value,
                    UnitId.Watt,
                    UnitId.Kilowatt);

                operationalData.DataDictionary.Add(formatHelper.GetTranslatedText("ID_MotoringPower"),
                    formatHelper.FormatValueUnit(new NumericOutputValue(motoringPowerKw,
                        UnitGroupId.ActivePower)));
            }

            if (generatingPower.HasValue)
            {
                var generatingPowerKw = unitConverter.Convert(
                    generatingPower.Value,
                    UnitId.Watt,
                    UnitId.Kilowatt);

                operationalData.DataDictionary.Add(formatHelper.GetTranslatedText("ID_GeneratingPower"),
                    formatHelper.FormatValueUnit(new NumericOutputValue(generatingPowerKw,
                        UnitGroupId.ActivePower)));
            }
        }

        return operationalData;
    }

    /// <summary>
    /// Builds a two-row table: the base load point first, then the overload point. Column labels
    /// read torque and speed for rotary motors and force and velocity otherwise.
    /// </summary>
    internal static PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader> GetOperationPointsData(
        GetAlienMotorDetailsResult detailsResult,
        bool isRotaryTechnology, IFormatHelper formatHelper)
    {
        var operationPointsData = new PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>
        {
            Headers = new MotorOperationPointsTableHeader
            {
                Torque = formatHelper.GetTranslatedText(isRotaryTechnology ? "ID_Torque" : "ID_Force"),
                Speed = formatHelper.GetTranslatedText(isRotaryTechnology ? "ID_Printing_Overview_Speed" : "ID_Velocity"),
                Utilization = formatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Utilization")
            },
            HeaderText = formatHelper.GetTranslatedText("ID_MotorOperatingPoints"),
            Rows = []
        };

        // Speed and utilization stay null for both rows, so those cells always receive null values
        // to format.
        var speed = (double?)null;
        var utilization = (double?)null;

        // The unit groups follow the same rotary/linear switch as the headers, so the formatted
        // values match their column labels.
        var torqueForceUnitGroup = isRotaryTechnology ? UnitGroupId.Torque : UnitGroupId.Force;
        var velocitySpeedUnitGroup = isRotaryTechnology ? UnitGroupId.RotationalSpeed : UnitGroupId.Speed;

        // CurrentDispatcher belongs to the calling thread, so Invoke renders the XAML legend
        // symbol synchronously on that same thread. The red cross marks the base load point row.
        operationPointsData.Rows.Add(new MotorOverviewOperationPointsRow
        {
            LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(
                () => formatHelper.RenderToByteArray(() =>
                    XamlImageHelper.GetImageObject("Desktop.Common.UI\\Controls.CurveSymbolRedCross4Print.xaml"))),
            Torque = formatHelper.FormatValueUnit(new NumericOutputValue(detailsResult.OperatingPoints.BaseLoadPoint,
                torqueForceUnitGroup)),
            Speed = formatHelper.FormatValueUnit(new NumericOutputValue(speed, velocitySpeedUnitGroup)),
            Utilization = formatHelper.FormatValueUnit(new NumericOutputValue(utilization, UnitGroupId.Percentage)),
        });

        // The second row uses the black point symbol and the overload point value, with the same
        // null speed and utilization.
        operationPointsData.Rows.Add(new MotorOverviewOperationPointsRow
        {
            LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(
                () => formatHelper.RenderToByteArray(() =>
                    XamlImageHelper.GetImageObject("Desktop.Common.UI\\Controls.CurveSymbolBlackPoint4Print.xaml"))),
            Torque = formatHelper.FormatValueUnit(new NumericOutputValue(detailsResult.OperatingPoints.OverloadPoint,
                torqueForceUnitGroup)),
            Speed = formatHelper.FormatValueUnit(new NumericOutputValue(speed, velocitySpeedUnitGroup)),
            Utilization = formatHelper.FormatValueUnit(new NumericOutputValue(utilization, UnitGroupId.Percentage)),
        });

        return operationPointsData;
    }

    /// <summary>
    /// Produces one row. Its header combines speed, torque and current labels with "rated" as
    /// HTML-style subscripts. If the three formatted values are A, B and C, the row value reads "A
    /// / B / C".
    /// </summary>
    private List<MotorOverviewDataRow> GetRotaryMotorData(AlienMotorProductData productData)
    {
        var productCatalogData = new List<MotorOverviewDataRow>();

        var overviewHeader = $"{FormatHelper.GetTranslatedText("ID_Speed")}<sub>{FormatHelper.GetTranslatedText("ID_Rated")}</sub> / " +
                        $"{FormatHelper.GetTranslatedText("ID_Torque_M")}<sub>{FormatHelper.GetTranslatedText("ID_Rated")}</sub> / " +
                        $"I<sub>{FormatHelper.GetTranslatedText("ID_Rated")}</sub>";

        var ratedSpeed = FormatHelper.FormatValueUnit(productData.GeneralData.RatedSpeed?.Value,
            productData.GeneralData.RatedSpeed?.SigDigits ?? 3,
            UnitGroupId.RotationalSpeed,
            UnitId.Revolutions_Per_Minute);

        var ratedTorque = FormatHelper.FormatValueUnit(productData.GeneralData.RatedTorque?.Value,
            productData.GeneralData.RatedTorque?.SigDigits ?? 3,
            UnitGroupId.Torque,
            UnitId.Newton_Meter);

        var ratedCurrent = FormatHelper.FormatValueUnit(productData.GeneralData.RatedCurrent?.Value,
            productData.GeneralData.RatedCurrent?.SigDigits ?? 3,
            UnitGroupId.ElectricCurrent,
            UnitId.Ampere);

        var overviewValue = $"{ratedSpeed} / {ratedTorque} / {ratedCurrent}";

        productCatalogData.Add(new(overviewHeader, overviewValue));

        return productCatalogData;
    }

    /// <summary>
    /// Linear counterpart of GetRotaryMotorData. The first subscript combines the force label with
    /// "rated", giving velocity at rated force, followed by rated force and rated current.
    /// </summary>
    private List<MotorOverviewDataRow> GetLinearMotorData(AlienMotorProductData productData)
    {
        var productCatalogData = new List<MotorOverviewDataRow>();

        var overviewHeader = $"{FormatHelper.GetTranslatedText("ID_Velocity_v")}<sub>{FormatHelper.GetTranslatedText("ID_Force_F")} {FormatHelper.GetTranslatedText("ID_Rated")}</sub> / " +
                    $"{FormatHelper.GetTranslatedText("ID_Force_F")}<sub>{FormatHelper.GetTranslatedText("ID_Rated")}</sub> / " +
                    $"I<sub>{FormatHelper.GetTranslatedText("ID_Rated")}</sub>";

        var velocityAtRatedForce = FormatHelper.FormatValueUnit(productData.GeneralData.VelocityAtFrated?.Value,
            productData.GeneralData.VelocityAtFrated?.SigDigits ?? 3,
            UnitGroupId.Speed,
            UnitId.Meter_Per_Second);

        var ratedForce = FormatHelper.FormatValueUnit(productData.GeneralData.RatedForce?.Value,
            productData.GeneralData.RatedForce?.SigDigits ?? 3,
            UnitGroupId.Force,
            UnitId.Newton);

        var ratedCurrent = FormatHelper.FormatValueUnit(productData.GeneralData.RatedCurrent?.Value,
            productData.GeneralData.RatedCurrent?.SigDigits ?? 3,
            UnitGroupId.ElectricCurrent,
            UnitId.Ampere);

        var overviewValue = $"{velocityAtRatedForce} / {ratedForce} / {ratedCurrent}";

        productCatalogData.Add(new(overviewHeader, overviewValue));

        return productCatalogData;
    }

    /// <summary>
    /// unused function for Motor.NewGen (ALIEN Motor)
    /// </summary>
    public (double?, double?, double?) GetMotorInertiaForOverview()
    {
        // All three components are null, so callers receive no inertia values for this motor.
        return (null, null, null);
    }

    /// <summary>
    /// unused function for Motor.NewGen (ALIEN Motor)
    /// </summary>
    public ConverterOverviewData GetDriveSystemConverterDataForOverview()
    {
        // No converter overview is provided for this source.
        return null;
    }

    /// <summary>
    /// unused function for Motor.NewGen (ALIEN Motor)
    /// </summary>
    public TransmissionRow GetGearDataForOverview()
    {
        // Alien motors are not geared here (see IsGearedMotor), so there is no gear row.
        return null;
    }
}
