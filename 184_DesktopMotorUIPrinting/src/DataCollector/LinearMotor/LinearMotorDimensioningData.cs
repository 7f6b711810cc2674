/*
 * Turns the linear-motor sizing results into printable report tables for operation points, motor
 * utilization, velocity, currents and a chart, while the gearbox, brake, inertia and
 * braking-resistor sections stay at their empty defaults. Each Collect method starts from the
 * matching EmptyDimensioningData shape and returns it unchanged when the inherited
 * LinearMotorDetailsResult or the nested data it needs is missing; otherwise it appends rows of
 * translated labels and formatted values. Numbers are wrapped in NumericOutputValue with a unit
 * group and formatted by FormatHelper. Status icons, legend symbols and the chart go through the
 * injected RenderToByteArray and are stored as byte arrays. The private properties below re-read
 * the details result on every access, so every method sees whatever result is loaded at the moment
 * it is called.
 */
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Helpers;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Cyravex.Plugin;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Siemens.Sizer.Significance.Compare;
using Image = System.Windows.Controls.Image;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using OperationPoint = Desktop.Common.Infrastructure.Commons.Printing.OperationPoint;
using UnitGroupIdLib = Siemens.Sizer.UnitHandling.Ids.UnitGroupId;
namespace Desktop.Motor.UI.Printing.DataCollector.LinearMotor;

/// <summary>
///     Collects the dimensioning data for the printing report
/// </summary>
public class LinearMotorDimensioningData : LinearMotorDataInitializer, IDimensioningData
{
    /// <summary>
    ///     Func to render the content of an object as byte array.
    /// </summary>
    private Func<Func<object>, double, byte[]> RenderToByteArray { get; }

    /// <summary>
    /// Uses the null-forgiving operator, so reading this while LinearMotorDetailsResult is null
    /// throws a NullReferenceException; callers must check the details result before touching it.
    /// </summary>
    private LinearMotorDimensioningResults DimensioningResults => LinearMotorDetailsResult!.DimensioningResults;

    /// <summary>
    /// Yields null when no details result is loaded; the trailing operator only silences the
    /// nullable warning and does not stop null from flowing to the properties below.
    /// </summary>
    private LinearMotorCompleteDimensioningData CompleteDimensioningData =>
        LinearMotorDetailsResult?.CompleteDimensioningData!;

    /// <summary>
    /// Adjusted (derated) motor limits, null whenever the complete dimensioning data is missing.
    /// </summary>
    private LinearMotorDataAdjusted MotorDataAdjusted => CompleteDimensioningData?.AdjustedData;

    /// <summary>
    /// Converts the validation outcome to a calculation result type and then to a WPF Image;
    /// callers pass this through RenderToByteArray, because the report stores bytes, not controls.
    /// </summary>
    private Image StatusIconGenerate(ValidationResult result)
    {
        return FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
    }

    /// <summary>
    /// Per-check OK/NOK flags used to choose the status icons; null propagates from missing data.
    /// </summary>
    private LinearMotorDimensioningStatus DimensioningStatus => CompleteDimensioningData?.DimensioningStatus;

    /// <summary>
    /// Electrical braking checks, which can replace the mechanical max-force row in
    /// CollectOperationPoints.
    /// </summary>
    private LinearMotorElectricalBrakingChecksResult ElectricalBrakingChecksResult =>
        CompleteDimensioningData?.ElectricalBrakingChecksResult;


    /// <summary>
    /// A new instance is built on every access, so each Collect method gets its own empty list and
    /// can change it without affecting the others.
    /// </summary>
    private EmptyDimensioningData EmptyData => new EmptyDimensioningData(FormatHelper);

    /// <summary>
    /// Created once per instance and used only to look up the default unit text for the Unit
    /// column.
    /// </summary>
    private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

    /// <summary>
    ///     Constructs the instance.
    /// </summary>
    /// <param name="detailsService">platform independent <see cref="IServiceBase{TDataObject,TResult}"></see>.</param>
    /// <param name="loadProviderFactory">
    ///     Factory for the platform independent <see cref="IProvideLoadDataForLinearMotors"></see>.
    /// </param>
    /// <param name="getDefaultFactorsForSimpleSelection">The default service for the simple selectable parameter linear motor.</param>
    /// <param name="configResultsProviderFactory">platform independent factory</param>
    /// <param name="formatHelper">Formats the given input into the user's preferred representation</param>
    /// <param name="logger">Logging interface</param>
    /// <param name="axis">The acces point to read only the axis.</param>
    public LinearMotorDimensioningData(
        IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> detailsService,
        ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
        IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>
            getDefaultFactorsForSimpleSelection,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger, IReadOnlyAxis axis,
        Func<Func<object>, double, byte[]> renderToByteArray, IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) :
        base(detailsService, loadProviderFactory, getDefaultFactorsForSimpleSelection, configResultsProviderFactory, auxiliaryInterfacesFactory, formatHelper, logger, axis, configInputBuilderFactory)
    {
        // The renderer takes a factory for the object to draw plus a number: 96 is passed for
        // icons and symbols, 192 for the chart.
        RenderToByteArray = renderToByteArray;
    }

    /// <inheritdoc cref="ISetOperationPoints.CollectOperationPoints" />
    public DataRowList<OperationPoint> CollectOperationPoints()
    {
        // The header text is set before the guards, so even an early return yields a titled but
        // otherwise empty table.
        var result = EmptyData.CollectOperationPoints();
        result.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ImportantMotorOperationsPoints");

        // The three guards return early when there is no details result, when the order number is
        // null or empty, or when there are no dimensioning results.
        if (LinearMotorDetailsResult == null)
        {
            return result;
        }

        if (string.IsNullOrEmpty(LinearMotorDetailsResult?.OrderNumber))
        {
            return result;
        }

        if (DimensioningResults == null)
        {
            return result;
        }

        
        // force values
        var (valueSolutionMaxForceAvailable, _, _, okMaxMechForceValue) =
             ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(DimensioningResults?.UtilizationOfMaxPossibleForce,
                 DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Unknown,
                 ElectricalBrakingChecksResult?.MotorMaxElectricalForceUtilization,
                 ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalForceAtVelocity ??
                 ValidationResult.Unknown,
                 100, UnitGroupIdLib.Factor);


        // In the thermal load point, Y is read as a force and X as a velocity; when the point is
        // null, both values become null and are handed to the formatter that way.
        var numeric_ThermalAdmissibleForce_RequiredRow = new NumericOutputValue(DimensioningResults.ThermalLoadPoint?.Y, UnitGroupIdLib.Force, null);
        var numeric_ThermalAdmissibleForce_AvailableRow = new NumericOutputValue(DimensioningResults.AvailableThermalForce, UnitGroupIdLib.Force, null);

        var numeric_ThermalAdmissibleForce_VelocityRow = new NumericOutputValue(DimensioningResults.ThermalLoadPoint?.X,
            UnitGroupIdLib.Velocity,
            null);

        var numeric_ThermalAdmissibleForce_UtilizationRow =
               new NumericOutputValue(DimensioningResults.ThermalUtilization, UnitGroupIdLib.Factor, null);

        // The peak load rows follow the same pattern: the required force and velocity come from
        // the peak point, and the available force and utilization come from separate result
        // fields.
        var numeric_PeakForce_Required = new NumericOutputValue(DimensioningResults.PeakLoadPoint?.Y, UnitGroupIdLib.Force, null);
        var numeric_PeakForce_Available = new NumericOutputValue(DimensioningResults.AvailablePeakLoad, UnitGroupIdLib.Force, null);
        var numeric_PeakForce_Velocity = new NumericOutputValue(DimensioningResults.PeakLoadPoint?.X, UnitGroupIdLib.Velocity, null);
        var numeric_PeakForce_Utilization = new NumericOutputValue(DimensioningResults.UtilizationAtPeakLoadPoint, UnitGroupIdLib.Factor, null);

        // These values start out describing the mechanical maximum-force point; the block below
        // may swap three of them for the electrical braking point.
        var numeric_MaxPossibleForce_Required = new NumericOutputValue(DimensioningResults.MaxPossibleForce, UnitGroupIdLib.Force, null);
        var numeric_MaxPossibleForce_Available = new NumericOutputValue(DimensioningResults.AvailableMaxPossibleForce, UnitGroupIdLib.Force, null);
        var numeric_MaxPossibleForce_Velocity = new NumericOutputValue(DimensioningResults.VelocityAtMaxPossibleForce, UnitGroupIdLib.Velocity, null);
        var numeric_MaxPossibleForce_Utilization = new NumericOutputValue(DimensioningResults.UtilizationOfMaxPossibleForce, UnitGroupIdLib.Factor, null);

        // The status icon for this row comes from okMaxMechForceValue, which the examination
        // helper above derived from both utilizations, while the shown numbers are chosen here.
        var pUtilMaxForce = DimensioningResults?.UtilizationOfMaxPossibleForce;
        var utilElectrical = ElectricalBrakingChecksResult?.MotorMaxElectricalForceUtilization;
        // The braking point replaces the mechanical one only when both utilizations exist and the
        // electrical one is greater according to the Significance comparer. For example,
        // mechanical 0.8 against electrical 0.95 switches the row to the braking point, while an
        // equal or missing value keeps the mechanical numbers.
        if (pUtilMaxForce.HasValue && utilElectrical.HasValue && Siemens.Sizer.Significance.Compare.Double.IsGreater(utilElectrical.Value, pUtilMaxForce.Value))
        {
            // Velocity, utilization and required force are taken from the braking load point, but
            // the available force stays the mechanical AvailableMaxPossibleForce.
            numeric_MaxPossibleForce_Velocity =
                new NumericOutputValue(ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X, UnitGroupIdLib.Velocity, "");
            numeric_MaxPossibleForce_Utilization =
                new NumericOutputValue(utilElectrical, UnitGroupIdLib.Factor, "");
            numeric_MaxPossibleForce_Required =
                new NumericOutputValue(ElectricalBrakingChecksResult.MotorBrakingLoadPoint.Y, UnitGroupIdLib.Force, "");
        }

        // Four rows are appended: a header row holding the translated column titles, then the
        // thermal, peak and max-force points. The OperationPoint members named Torque carry force
        // strings for linear motors.
        result.DataRows.AddRange(new List<OperationPoint>
        {
            new()
            {
                // The header row has no legend symbol or state icon, only the column captions
                // placed in the value columns.
                LegendSymbol = null,
                Name = string.Empty,
                State = null,
                Speed = FormatHelper.GetTranslatedText("ID_Velocity"),
                AvailableTorque = FormatHelper.GetTranslatedText("ID_AvailableForce"),
                RequiredTorque = FormatHelper.GetTranslatedText("ID_RequiredeForce"),
                Utilization = FormatHelper.GetTranslatedText("ID_Utilization")
            },
            new()
            {
                LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray.Invoke(
                    () => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolRedCross4Print.xaml"),
                    96)),
                Name = FormatHelper.GetTranslatedText("ID_ThermalLoadPoint"),
                State = RenderToByteArray.Invoke(
                    () => StatusIconGenerate(DimensioningStatus.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Unknown),
                    96),
                Speed = FormatHelper.FormatValueUnit(numeric_ThermalAdmissibleForce_VelocityRow),
                AvailableTorque = FormatHelper.FormatValueUnit(numeric_ThermalAdmissibleForce_AvailableRow),
                RequiredTorque = FormatHelper.FormatValueUnit(numeric_ThermalAdmissibleForce_RequiredRow),
                Utilization = FormatHelper.FormatValueUnit(numeric_ThermalAdmissibleForce_UtilizationRow)
            },
            new()
            {
                LegendSymbol =
                    Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray.Invoke(
                        () => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolBlackPoint4Print.xaml"), 96)),
                Name = FormatHelper.GetTranslatedText("ID_PeakLoadPoint"),
                State = null,
                Speed = FormatHelper.FormatValueUnit(numeric_PeakForce_Velocity),
                AvailableTorque = FormatHelper.FormatValueUnit(numeric_PeakForce_Available),
                RequiredTorque = FormatHelper.FormatValueUnit(numeric_PeakForce_Required),
                Utilization = FormatHelper.FormatValueUnit(numeric_PeakForce_Utilization)
            },

          new()
            {
                LegendSymbol = null,
                Name = FormatHelper.GetTranslatedText("ID_MaxForceRelevantPoint"),
                State = RenderToByteArray.Invoke(
                  () => StatusIconGenerate(okMaxMechForceValue), 96),
                Speed = FormatHelper.FormatValueUnit(numeric_MaxPossibleForce_Velocity),
                AvailableTorque = FormatHelper.FormatValueUnit(numeric_MaxPossibleForce_Available),
                RequiredTorque = FormatHelper.FormatValueUnit(numeric_MaxPossibleForce_Required),
                Utilization = FormatHelper.FormatValueUnit(numeric_MaxPossibleForce_Utilization)
            }
        });

        // The returned list holds the header text plus the four appended rows, or only the empty
        // shape when a guard returned earlier.
        return result;
    }

    /// <inheritdoc cref="ISetMotorUtilization.CollectMotorUtilization" />
    public DataRowList<UtilizationDataRow> CollectMotorUtilization()
    {
        // Unlike the other sections, no header text is set here, so it keeps whatever the empty
        // shape provides.
        var result = EmptyData.CollectMotorUtilization();

        // The status is checked separately because complete data can exist while its
        // DimensioningStatus is null, and LoadMotor is read through it further down.
        if (DimensioningStatus == null)
        {
            return result;
        }

        // When the complete data is missing, DimensioningStatus is null too, so the check above
        // already returns; this check keeps the later reads explicit.
        if (CompleteDimensioningData == null)
        {
            return result;
        }

        // velocities
        var (valueForDisplayVelocity_Motor, valueForDisplayVelocity_Adjusted, _, okMaxVelocityValue) =
            ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(DimensioningResults?.MaxLoadVelocity,
                DimensioningStatus.LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Unknown,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalVelocity,
                MotorDataAdjusted?.MaxVelocityAdjusted, UnitGroupIdLib.Velocity);

        // The required static force comes from the load at low velocity; the available limit is
        // the adjusted, thermally derated static force.
        var motorStaticForce = CompleteDimensioningData?.DimensioningResults?.MaxStaticLoadForceAtLowVelocity;
        var AdjMotorStaticForce = MotorDataAdjusted?.ThermalStaticForceDerated;
        // The examination helper returns display strings, which are parsed back with the invariant
        // culture so that they can be reformatted with units. A null or unparseable string becomes
        // 0.0, so "2.5" gives 2.5, while null gives a shown zero rather than a blank.
        var formattedMotorMotorVelocity =
            double.TryParse(valueForDisplayVelocity_Motor, NumberStyles.Any, CultureInfo.InvariantCulture,
                out var d1)
                ? d1
                : 0.0;
        // The adjusted velocity limit is parsed the same way and falls back to 0.0 as well.
        var formattedVelocityAdjusted =
            double.TryParse(valueForDisplayVelocity_Adjusted, NumberStyles.Any, CultureInfo.InvariantCulture,
                out var d2)
                ? d2
                : 0.0;

        // DataRows is replaced rather than appended to, so any rows in the empty shape are
        // discarded. The new list holds a header row, the static force row and the max velocity
        // row, each with the default unit text translated into the Unit column.
        result.DataRows = new List<UtilizationDataRow>
        {
            new ()
            {
                // The header row uses ActualValue and LimitValue as the Required and Available
                // column captions.
                Name = string.Empty,
                ActualValue =
                    FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                LimitValue =
                    FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                Unit = string.Empty
            },
            new ()
            {
                Name = FormatHelper.GetTranslatedText("ID_ThermalStaticForceF0"),
                StatusIcon = RenderToByteArray.Invoke(
                    () => StatusIconGenerate(DimensioningStatus.LoadMotor?.Ok_Mot_Static_WorkLoad_Thermal ??
                                             ValidationResult.Unknown), 96),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(motorStaticForce,
                     UnitGroupIdLib.Force, null)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(AdjMotorStaticForce,
                     UnitGroupIdLib.Force, null)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupIdLib.Force))
            },
            new ()
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxVelocity"),
                StatusIcon = RenderToByteArray.Invoke(
                    () => StatusIconGenerate(okMaxVelocityValue), 96),
                ActualValue = FormatHelper
                    .FormatValueUnit(new NumericOutputValue(formattedMotorMotorVelocity, UnitGroupIdLib.Velocity,
                        null)),
                LimitValue = FormatHelper
                    .FormatValueUnit(new NumericOutputValue(formattedVelocityAdjusted, UnitGroupIdLib.Velocity, null)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupIdLib.Velocity))
            }
        };

        // The returned table holds the three rows built above, or only the empty shape when a
        // guard returned earlier.
        return result;
    }


    /// <inheritdoc cref="ISetGearBoxUtilization.CollectGearBoxUtilization" />
    public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
    {
        // No rows are added to this section; the empty shape is returned as is.
        return EmptyData.CollectGearBoxUtilization();
    }


    /// <inheritdoc cref="ISetMechanicalBrakeUtilization.CollectMechanicalBrakeUtilization" />
    public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
    {
        // The mechanical brake section is likewise returned as the empty shape.
        return EmptyData.CollectMechanicalBrakeUtilization();
    }

    /// <inheritdoc cref="ISetMotorInertia.CollectMotorInertia" />
    public DataRowList<ParameterRow> CollectMotorInertia()
    {
        // The inertia section is returned as the empty shape, with no linear-motor data added.
        return EmptyData.CollectMotorInertia();
    }

    /// <inheritdoc cref="ISetMotorSpeed.CollectMotorSpeed" />
    public DataRowList<ParameterRow> CollectMotorSpeed()
    {
        // Without a details result, the empty shape is returned without the velocity header,
        // because the header is assigned only after the guard.
        var result = EmptyData.CollectMotorSpeed();

        if (LinearMotorDetailsResult == null)
        {
            return result;
        }

        // The header is set only once a details result exists.
        result.HeaderText = FormatHelper.GetTranslatedText("ID_Velocity");

        // Wraps the complete dimensioning data so the maximum work-speed frequency can be read
        // from it.
        var motorSpeedData = new MotorWorkSpeedData(CompleteDimensioningData);

        // A single row is added: the maximum operating frequency at velocity, formatted in the
        // DoubleFrequency unit group.
        result.DataRows.AddRange(new List<ParameterRow>
        {
            new()
            {
                Name = FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequencyAtVelocity"),
                Value = FormatHelper
                    .FormatValueUnit(new NumericOutputValue(motorSpeedData.MaxWorkSpeedFrequency,
                        UnitGroupIdLib.DoubleFrequency, null))
            }
        });

        // The returned table holds the velocity header and the single frequency row, or only the
        // empty shape when no details result is loaded.
        return result;
    }


    /// <inheritdoc cref="ISetMotorCurrents.CollectMotorCurrents" />
    public DataRowList<ParameterRow> CollectMotorCurrents()
    {
        // As in CollectMotorSpeed, only the missing details result is guarded; the current values
        // come from the complete data through MotorCurrentsData.
        var result = EmptyData.CollectMotorCurrents();

        if (LinearMotorDetailsResult == null)
        {
            return result;
        }

        var motorCurrentsData = new MotorCurrentsData(CompleteDimensioningData);

        // The max-current row shows the larger of the motoring and regenerative peaks when both
        // are known; otherwise it shows MaxCurrent alone, even when that is null. For example, 12
        // and 15 give 15, while null and 15 give null.
        var currentForMeter = motorCurrentsData.MaxCurrent != null && motorCurrentsData.MaxRegenerativeCurrent != null
            ? Math.Max(motorCurrentsData.MaxCurrent.Value, motorCurrentsData.MaxRegenerativeCurrent.Value)
            : motorCurrentsData.MaxCurrent;

        // Four rows are added: RMS current, combined max current, regenerative max current and
        // stall current, all in the Current unit group.
        result.DataRows.AddRange(new List<ParameterRow>
        {
            new()
            {
                Name = FormatHelper.GetTranslatedText("ID_RMSCurrent"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrentsData.RmsCurrent,
                    UnitGroupIdLib.Current, null))
            },
            new()
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(currentForMeter,
                    UnitGroupIdLib.Current, null))
            },
            new()
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxRegenerativeCurrent"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrentsData.MaxRegenerativeCurrent,
                    UnitGroupIdLib.Current, null))
            },
            new()
            {
                Name = FormatHelper.GetTranslatedText("ID_StallCurrent"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrentsData.StallCurrent,
                    UnitGroupIdLib.Current, null))
            }
        });

        // The returned table holds the four current rows, or only the empty shape when no details
        // result is loaded.
        return result;
    }

    /// <inheritdoc cref="ISetBrakingResistorUtilization.CollectBrakingResistorUtilization" />
    public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization()
    {
        // The braking resistor utilization section is returned as the empty shape.
        return EmptyData.CollectBrakingResistorUtilization();
    }

    /// <inheritdoc cref="ISetBrakingResistorData.CollectBrakingResistorData" />
    public DataRowList<ParameterRow> CollectBrakingResistorData()
    {
        // The braking resistor data section is also returned as the empty shape.
        return EmptyData.CollectBrakingResistorData();
    }


    /// <inheritdoc cref="ISetChart.CollectChartData" />
    public ChartData CollectChartData()
    {
        // Stays null until the dispatcher callback below assigns it.
        ChartData chartData = null;

        // Returns null rather than an empty ChartData when no motor is selected, so callers must
        // handle a null chart.
        if (IsMotorSelected == false)
        {
            return null;
        }

        // CurrentDispatcher belongs to the calling thread, and Invoke runs the callback
        // synchronously, so chartData is assigned before the return below.
        Dispatcher.CurrentDispatcher.Invoke(() =>
        {
            chartData = new ChartData
            {
                Chart = RenderToByteArray.Invoke(CreateChartControl, 192)
            };
        });

        // Returns the rendered chart, or a ChartData whose Chart holds whatever the renderer
        // produced when CreateChartControl gave null.
        return chartData;
    }

    /// <summary>
    /// Passed as the factory to RenderToByteArray; it builds a 700 by 350 motor chart from the
    /// loaded details result, or returns null when there is nothing to draw.
    /// </summary>
    private object CreateChartControl()
    {
        try
        {
            // The curve creator is created before the null check, so it exists even when null is
            // returned.
            var chartCurveConverter = new MotorSpeedCurveCreator();

            if (LinearMotorDetailsResult == null)
            {
                return null;
            }

            // The chart is built from the whole details result at 700 by 350; the chart itself is
            // rendered with 192 as the second renderer argument.
            return chartCurveConverter.CreateMotorChart(LinearMotorDetailsResult, 700, 350);
        }
        catch (NullReferenceException ex)
        {
            // A NullReferenceException raised while building the chart is logged as a warning and
            // turned into a null chart, so the rest of printing goes on; any other exception
            // propagates to the caller.
            Logger?.Warning(ex, "NullReferenceException occurred in printing");
            return null;
        }
    }

    /// <summary>
    /// Appends the subscript inside sub tags, so ("F", "0") gives "F&lt;sub&gt;0&lt;/sub&gt;".
    /// </summary>
    protected static string BuildSymbol(string symbol, string subscript)
    {
        return symbol + "<sub>" + subscript + "</sub>";
    }
}
