/*
 * Fills the dimensioning part of an alien motor report: operation points, motor utilization,
 * maximum operating frequency and currents. It works from the details fetched by the base class
 * Initialize. Every Collect method starts from a new EmptyDimensioningData section. When no motor
 * is selected or no details were fetched, the method clears the section's header so the section is
 * hidden. Rotary motors are printed with torque and speed, linear ones with force and velocity,
 * chosen by the active technology. The gearbox, mechanical brake, inertia and braking resistor
 * sections are always the empty defaults, and no chart data is supplied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using XamlImageHelper = Desktop.Common.Infrastructure.Commons.XamlImageHelper.XamlImageHelper;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Common.Infrastructure.Globalization;
using TechId = Siemens.Sizer.UnitHandling.TechId;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.UI.Printing.Helpers;

namespace Desktop.Motor.UI.Printing.DataCollector.Alien
{
    /// <summary>
    /// Inherits fetching and state from the base class, and each Collect call is independent, so
    /// they can run in any order between Initialize and Deinitialize.
    /// </summary>
    public class AlienMotorDimensioningData : AlienMotorDataInitializer, IDimensioningData
    {
        /// <summary>
        /// Passed as the resolution to every render call, so legend symbols and status icons come
        /// out at the same scale.
        /// </summary>
        private const double DefaultResolution = 96.0; // DPI
        public Func<Func<object>, double, byte[]> RenderToByteArray { get; }
        /// <summary>
        /// Creates a new empty-section provider on every access, so each Collect method gets its
        /// own list and header to change.
        /// </summary>
        private EmptyDimensioningData EmptyData => new EmptyDimensioningData(FormatHelper);
        /// <summary>
        /// Maps the validation result to a calculation result type and returns the matching icon.
        /// It is called inside the render callback, so the image control is created during
        /// rendering.
        /// </summary>
        private System.Windows.Controls.Image StatusIconGenerate(ValidationResult result)
        {
            return FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
        }


        /// <summary>
        /// Supplies the default unit text for a unit group, used in the Unit column of the
        /// utilization rows.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();


        public AlienMotorDimensioningData(IReadOnlyAxis axis,
            Func<Func<object>, double, byte[]> renderToByteArray,
            IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> detailsService,
            IConverterDataProviderFactory converterDataProviderFactory,
            IFormatHelper formatHelper, ISizerLogging logger)
            : base(detailsService, formatHelper, logger, axis, converterDataProviderFactory)
        {
            RenderToByteArray = renderToByteArray;
        }

        public DataRowList<OperationPoint> CollectOperationPoints()
        {
            var data = EmptyData.CollectOperationPoints();

            // Hides the section: the header is cleared and the rows are left as the empty default.
            if (!IsMotorSelected || AlienMotorDetailsResult == null)
            {
                data.HeaderText = null;
                return data;
            }
            // The technology picks the unit group for both load points: mechanical torque for
            // rotary motors, mechanical force for linear ones.
            var isRotaryTech = AlienMotorDetailsInput!.ActiveFeatureInfo.Technology.IsRotaryTechnology();
            var unitGroupId = isRotaryTech ?
                TechId.Reactive.TMech.UnitGroupId : // Sizer_ID_RequiredeTorque
                TechId.Reactive.FMech.UnitGroupId; // ID_RequiredeForce
            // The base load and overload values come from the details result, tagged with that
            // unit group so FormatValueUnit prints them with the matching unit.
            var exValB = new NumericOutputValue(AlienMotorDetailsResult!.OperatingPoints.BaseLoadPoint, unitGroupId);
            var exValC = new NumericOutputValue(AlienMotorDetailsResult!.OperatingPoints.OverloadPoint, unitGroupId);

            data.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ImportantMotorOperationsPoints");
            // The first row acts as a column heading and carries only the required-torque or
            // required-force label.
            data.DataRows.Add(new OperationPoint
            {
                LegendSymbol = null, // No legend symbol
                Name = string.Empty,
                State = null, // No state
                Speed = string.Empty,
                AvailableTorque = string.Empty,
                RequiredTorque = FormatHelper.GetTranslatedText(isRotaryTech ? "Sizer_ID_RequiredeTorque" : "ID_RequiredeForce"),
                Utilization = string.Empty
            });
            // The legend symbol is built and rendered to bytes synchronously through the
            // dispatcher of the calling thread. The red cross marks the thermal (base load) row
            // and the black point marks the peak (overload) row below.
            data.DataRows.Add(new OperationPoint
            {
                LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolRedCross4Print.xaml"), DefaultResolution)),
                Name = FormatHelper.GetTranslatedText("ID_ThermalLoadPoint"),
                State = null, // No state
                Speed = string.Empty,
                AvailableTorque = string.Empty,
                RequiredTorque = FormatHelper.FormatValueUnit(exValB)!,
                Utilization = string.Empty
            });
            data.DataRows.Add(new OperationPoint
            {
                LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolBlackPoint4Print.xaml"), DefaultResolution)),
                Name = FormatHelper.GetTranslatedText("ID_PeakLoadPoint"),
                State = null, // No state
                Speed = string.Empty,
                AvailableTorque = string.Empty,
                RequiredTorque = FormatHelper.FormatValueUnit(exValC)!,
                Utilization = string.Empty
            });

            return data;
        }

        public DataRowList<UtilizationDataRow> CollectMotorUtilization()
        {
            var data = EmptyData.CollectMotorUtilization();

            if (!IsMotorSelected || AlienMotorDetailsResult == null)
            {
                data.HeaderText = null;
                return data;
            }

            // Two unit groups are needed: load as torque or force, and speed as rotational speed
            // or velocity.
            var isRotaryTech = AlienMotorDetailsInput!.ActiveFeatureInfo.Technology.IsRotaryTechnology();
            var unitGroupId = isRotaryTech ?
                TechId.Reactive.TMech.UnitGroupId : // Sizer_ID_RequiredeTorque
                TechId.Reactive.FMech.UnitGroupId; // ID_RequiredeForce
            var unitGroupId2 = isRotaryTech ?
                TechId.Reactive.Speed.UnitGroupId : // Sizer_ID_MaximumSpeed
                TechId.Reactive.Velocity.UnitGroupId; // Sizer_ID_MaximumVelocity
            // Required values come from the details result and available limits from the input's
            // product data. For a rotary motor, for example, the torque row prints the relevant
            // workload against GeneralData.MaxTorque, and the speed row prints MaxWorkSpeed
            // against MaxSpeed.
            var exVal = new NumericOutputValue(AlienMotorDetailsResult!.OperatingPoints.RelevantWorkLoad4MaxWorkLoadCheck, unitGroupId);
            var exVal2 = new NumericOutputValue(isRotaryTech ? AlienMotorDetailsInput.ProductData.GeneralData.MaxTorque : AlienMotorDetailsInput.ProductData.GeneralData.MaxForce, unitGroupId);
            var exVal3 = new NumericOutputValue(AlienMotorDetailsResult!.OperatingPoints.MaxWorkSpeed, unitGroupId2);
            var exVal4 = new NumericOutputValue(isRotaryTech ? AlienMotorDetailsInput.ProductData.GeneralData.MaxSpeed : AlienMotorDetailsInput.ProductData.GeneralData.MaxVelocity, unitGroupId2);


            // Column heading row: Required over the actual-value column and Available over the
            // limit column.
            data.DataRows.Add(new UtilizationDataRow
            {
                Name = string.Empty,
                ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
                LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
                Unit = string.Empty
            });
            // The status icon shows the service's maximum workload check and is rendered to bytes
            // at DefaultResolution.
            data.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText(isRotaryTech ? "Sizer_ID_MaximumTorque" : "ID_MaxForce"),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(AlienMotorDetailsResult.DimensioningStatus.Ok_MaxMechWorkload), DefaultResolution),
                ActualValue = FormatHelper.FormatValueUnit(exVal)!,
                LimitValue = FormatHelper.FormatValueUnit(exVal2)!,
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroupId))
            });
            // The speed row's icon shows the maximum work speed check.
            data.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText(isRotaryTech ? "Sizer_ID_MaximumSpeed" : "Sizer_ID_MaximumVelocity"),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(AlienMotorDetailsResult.DimensioningStatus.Ok_MaxMotorWorkspeed), DefaultResolution),
                ActualValue = FormatHelper.FormatValueUnit(exVal3)!,
                LimitValue = FormatHelper.FormatValueUnit(exVal4)!,
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroupId2))
            });

            return data;
        }

        /// <summary>
        /// This section and the ones that follow without a guard return the empty default
        /// unchanged, keeping the header EmptyDimensioningData sets.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
        {
            return EmptyData.CollectGearBoxUtilization();
        }

        public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
        {
            return EmptyData.CollectMechanicalBrakeUtilization();
        }

        public DataRowList<ParameterRow> CollectMotorInertia()
        {
            return EmptyData.CollectMotorInertia();
        }

        public DataRowList<ParameterRow> CollectMotorSpeed()
        {
            var data = EmptyData.CollectMotorSpeed();

            // Unlike the other sections, this guard checks the input as well as the result, and
            // it also hides the section when operating frequency is not relevant for this motor.
            if (!IsMotorSelected || AlienMotorDetailsInput == null || AlienMotorDetailsResult == null ||
                !ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.FrequencyAtMaxSpeed))
            {
                data.HeaderText = null;
                return data;
            }

            // The technology is read here from the result's feature info, while the other sections
            // read it from the input's.
            var isRotaryTech = AlienMotorDetailsResult.ActiveFeatureInfo.Technology.IsRotaryTechnology();

            // Linear motors get the velocity heading; rotary motors keep the empty section's
            // default header.
            if (!isRotaryTech)
            {
                data.HeaderText = FormatHelper.GetTranslatedText("ID_Velocity");
            }

            // A single row: the maximum operating frequency, labelled for the technology and
            // printed in frequency units.
            data.DataRows.AddRange(new List<ParameterRow>() {new ParameterRow
                {
                    Name = isRotaryTech ? FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency") : FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequencyAtVelocity"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(AlienMotorDetailsResult.OperatingPoints.MaxFrequency, TechId.Reactive.Frequency.UnitGroupId))!
                }}
            );

            return data;
        }

        public DataRowList<ParameterRow> CollectMotorCurrents()
        {
            var data = EmptyData.CollectMotorCurrents();

            if (!IsMotorSelected || AlienMotorDetailsResult == null)
            {
                data.HeaderText = null;
                return data;
            }

            // Three fixed rows: RMS, maximum and maximum regenerative current, all printed in
            // current units.
            data.DataRows.AddRange(new List<ParameterRow>() {new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_RMSCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(AlienMotorDetailsResult.Currents.RmsCurrent, TechId.Reactive.Current.UnitGroupId))!
                },new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(AlienMotorDetailsResult.Currents.MaxCurrent, TechId.Reactive.Current.UnitGroupId))!
                },
                new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_MaxRegenerativeCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(AlienMotorDetailsResult.Currents.MaxRegenCurrent, TechId.Reactive.Current.UnitGroupId))!
                }
            });

            // Stall current is added as a fourth row only when the motor's item dependencies mark
            // it as relevant.
            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.StallCurrent))
            {
                data.DataRows.Add(new ParameterRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_StallCurrent"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(AlienMotorDetailsResult.Currents.StallCurrent, TechId.Reactive.Current.UnitGroupId))!
                });
            }
            return data;
        }

        /// <summary>
        /// Braking resistor utilization and data are both returned as empty defaults.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization()
        {
            return EmptyData.CollectBrakingResistorUtilization();
        }

        public DataRowList<ParameterRow> CollectBrakingResistorData()
        {
            return EmptyData.CollectBrakingResistorData();
        }

        /// <summary>
        /// No chart is built; callers receive null for the chart data.
        /// </summary>
        public ChartData CollectChartData()
        {
            return null;
        }
    }
}
