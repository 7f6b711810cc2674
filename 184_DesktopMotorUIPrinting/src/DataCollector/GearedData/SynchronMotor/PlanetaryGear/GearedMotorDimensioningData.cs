/*
 * Collects the dimensioning results of a motor coupled to a gearbox and turns them into printable
 * rows for operation points, motor, gearbox and mechanical brake utilization, inertia, speed and
 * currents, plus a rendered chart. Each Collect method that returns a row list starts from the
 * default list of EmptyDimensioningData, and it returns that list unchanged or partly filled once
 * a needed part of GearedMotorDetailsResult is missing. Values reach the rows through
 * null-propagating properties that re-read GearedMotorDetailsResult on each access, are wrapped in
 * NumericOutputValue with a unit group, and are formatted and translated through FormatHelper.
 * Status icons, legend symbols and the chart are WPF objects that the injected RenderToByteArray
 * delegate turns into byte arrays. Gearbox rows pick either standard gearbox data or planetary
 * gearbox details, depending on GearboxCategory.
 */
using System.Windows.Threading;
using System;
using System.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Helpers;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using System.Windows.Controls;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using System.Collections.Generic;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using OperationPoint = Desktop.Common.Infrastructure.Commons.Printing.OperationPoint;
namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.PlanetaryGear
{
   public class GearedMotorDimensioningData : GearedMotorDataInitializer, IDimensioningData
   {
      /// <summary>
      /// Renders the object returned by the factory in the first argument into bytes for the
      /// printout. This class passes 96 for status icons and legend symbols and 192 for the chart.
      /// Because a factory is passed instead of a finished object, each WPF control is created when
      /// the delegate calls the factory.
      /// </summary>
      private Func<Func<object>, double, byte[]> RenderToByteArray { get; }


      /// <summary>
      /// Maps the validation status with ValidResult2CalcResType and asks FormatHelper for the
      /// matching icon as a WPF Image. It is called only inside RenderToByteArray factories, so the
      /// image is created when the renderer invokes the factory.
      /// </summary>
      private System.Windows.Controls.Image StatusIconGenerate(ValidationResult result)
      {
         return FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
      }

      /// <summary>
      /// These accessors form one null-propagating chain rooted in the inherited
      /// GearedMotorDetailsResult. Each read walks the chain again, so the values follow the
      /// current details result. A missing link yields null instead of throwing.
      /// </summary>
      private GearedMotorOrDriveSystemData? GearedMotorOrDriveSystemData => GearedMotorDetailsResult?.GearedMotorData;
      private PlanetaryGearboxDetailsResults? PlanetaryDetailsResults => GearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults;
      private GearBoxDimensioningStatus? GearBoxDimensioningStatus => GearedMotorOrDriveSystemData?.GearBoxDimensioningStatus;
      private GearBoxData? GearBoxData => GearedMotorOrDriveSystemData?.GearBoxData;
      private MotorCompleteDimensioningData? MotorCompleteDimensioningData => GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;
      private MotorDimensioningStatus? DimensioningStatus => MotorCompleteDimensioningData?.DimensioningStatus;
      private RotaryMotorDimensioningResults? ConnectedMotorDimResults => MotorCompleteDimensioningData?.DimensioningResults;
      private ElectricalBrakingChecksResult? ElectricalBrakingChecksResult => MotorCompleteDimensioningData?.ElectricalBrakingChecksResult;
      /// <summary>
      /// Reaches the braking details of the mechanical brake check and is null when any step from
      /// the dimensioning data down to the check result is absent.
      /// GetMotionProfileMovementIdentifiers passes it on as it is.
      /// </summary>
      private BrakingDetails? BrakingDetails => MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;
      /// <summary>
      /// Creates a new EmptyDimensioningData on every access, so each Collect method starts from
      /// its own default list instead of one shared with another call.
      /// </summary>
      private EmptyDimensioningData EmptyData => new EmptyDimensioningData(FormatHelper);
      /// <summary>
      /// Created once per instance and used to look up the default unit of a unit group; that
      /// unit's tech text is then translated for the Unit column.
      /// </summary>
      private IUnitGlobalization UnitGlobalization { get; } = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();


      /// <summary>
      /// Forwards every dependency except the render delegate to GearedMotorDataInitializer.
      /// Through inherited members this base supplies GearedMotorDetailsResult, Axis, Motor,
      /// Logger, FormatHelper and IsMotorSelected, all used below.
      /// </summary>
      public GearedMotorDimensioningData(IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService,
                                         IConfigurationResultsProviderFactory configResultsProviderFactory,
                                         ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
                                         IFormatHelper formatHelper,
                                         ISizerLogging logger,
                                         IReadOnlyAxis axis,
                                         Func<Func<object>, double, byte[]> renderToByteArray,
                                         IConfigInputBuilderFactory configInputBuilderFactory,
                                         IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(detailsService, configResultsProviderFactory, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
      {
         RenderToByteArray = renderToByteArray;
      }


      /// <summary>
      /// Builds the operation-point table: a caption row, then the thermal load point, the peak
      /// load point and the point relevant for maximum torque, each with speed, available torque,
      /// required torque and utilization. The header text is set before any check, so even an early
      /// return carries the table title.
      /// </summary>
      public DataRowList<OperationPoint> CollectOperationPoints()
      {
         var result = EmptyData.CollectOperationPoints();
         result.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ImportantMotorOperationsPoints_motorGearboxCombination");

         // Without motor status or connected motor results, only the titled default list is
         // returned. ElectricalBrakingChecksResult may still be null here and is handled by the
         // null-aware accesses below.
         if (DimensioningStatus is null || ConnectedMotorDimResults is null)
            return result;

         (string actualUtilizationValue, _, _, ValidationResult okMaxMechTorqueValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
            ConnectedMotorDimResults.UtilizationOfMaxPossibleTorque,
            DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Unknown,
            ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
            ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed ?? ValidationResult.Unknown,
            100.0,
            UnitGroupId.PercentageDouble0100);

         // The examination just above weighs motor torque utilization against electrical braking
         // utilization with 100 as the limit; its status okMaxMechTorqueValue later becomes the
         // icon of the max-torque row. Each load point is split into X as speed and Y as required
         // torque, each wrapped with its unit group and an empty fallback text. A null point gives
         // null values.
         NumericOutputValue speedthermalLoadPointValue = new(ConnectedMotorDimResults.ThermalLoadPoint?.X, UnitGroupId.TorqueSpeedCurvePointX_Id33, "");
         NumericOutputValue utilizationAdisplayedAsThermalLoadPointValue = new(ConnectedMotorDimResults.ThermalUtilization, UnitGroupId.PercentageDouble0100, "");
         NumericOutputValue requiredtorquethermalLoadPointValue = new(ConnectedMotorDimResults.ThermalLoadPoint?.Y, UnitGroupId.TorqueSpeedCurvePointY_Id37, "");
         NumericOutputValue availabletorquothermalLoadPointValue = new(ConnectedMotorDimResults.AvailableThermalTorque, UnitGroupId.TorqueSpeedCurvePointY_Id37, "");

         // Peak load values follow the same pattern as the thermal ones. The peak row gets no
         // status icon later.
         NumericOutputValue speedpeakLoadPointValue = new(ConnectedMotorDimResults.PeakLoadPoint?.X, UnitGroupId.TorqueSpeedCurvePointX_Id33, "");
         NumericOutputValue utilizationAtPeakLoadPointValue = new(ConnectedMotorDimResults.UtilizationAtPeakLoadPoint, UnitGroupId.PercentageDouble0100, "");
         NumericOutputValue requiredtorquepeakLoadPointValue = new(ConnectedMotorDimResults.PeakLoadPoint?.Y, UnitGroupId.TorqueSpeedCurvePointY_Id37, "");
         NumericOutputValue availabletorquoepeakLoadPointValue = new(ConnectedMotorDimResults.AvailablePeakLoad, UnitGroupId.TorqueSpeedCurvePointY_Id37, "");

         // Defaults for the max-torque row come from the mechanical maximum-torque results and may
         // be replaced by the electrical braking values just below.
         NumericOutputValue totalTorquespeedMaxMechPossT = new(ConnectedMotorDimResults.SpeedAtMaxPossibleTorque, UnitGroupId.TorqueSpeedCurvePointX_Id33, "");
         NumericOutputValue totalTorqueUtilizationAtMaxMechPossT = new(ConnectedMotorDimResults.UtilizationOfMaxPossibleTorque, UnitGroupId.PercentageDouble0100, "");
         NumericOutputValue totalTorqueRequiredMaxMechPossT = new(ConnectedMotorDimResults.MaxPossibleTorque, UnitGroupId.TorqueSpeedCurvePointY_Id37, "");
         NumericOutputValue totalTorqueAvailableMaxMechPossT = new(ConnectedMotorDimResults.AvailabeMaxPossibleTorque, UnitGroupId.TorqueSpeedCurvePointY_Id37, "");

         /*Set speed, required torque & utilization as braking in case of EOFF*/
         double? ut = ConnectedMotorDimResults.UtilizationOfMaxPossibleTorque;
         // utEOff is the motor torque utilization during electrical braking. It is null when no
         // electrical braking check result exists.
         double? utEOff = ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization;

         // The braking point replaces speed, required torque and utilization only when its
         // utilization is greater under the significance comparison; available torque keeps the
         // mechanical value. Example: ut 80 and utEOff 95 give the braking point's X, its Y and
         // 95. With utEOff 70, or either value null, the mechanical values stay. A non-null utEOff
         // implies ElectricalBrakingChecksResult is not null, which the null-forgiving access
         // relies on.
         if (ut is not null && utEOff is not null && Siemens.Sizer.Significance.Compare.Double.IsGreater(utEOff.Value, ut.Value))
         {
            totalTorquespeedMaxMechPossT = new NumericOutputValue(ElectricalBrakingChecksResult!.MotorBrakingLoadPoint.X, UnitGroupId.TorqueSpeedCurvePointX_Id33, "");
            totalTorqueUtilizationAtMaxMechPossT = new NumericOutputValue(utEOff, UnitGroupId.PercentageDouble0100, "");
            totalTorqueRequiredMaxMechPossT = new NumericOutputValue(ElectricalBrakingChecksResult.MotorBrakingLoadPoint.Y, UnitGroupId.TorqueSpeedCurvePointY_Id37, "");
         }

         // Four rows are added in fixed order. The first is a caption row whose column texts are
         // literal strings; the thermal, peak and max-torque rows that follow take their Name from
         // translation keys.
         result.DataRows.AddRange(new List<OperationPoint>
         {
            new()
            {
               // The caption row carries no symbol or state bytes. The legend symbols of the next
               // two rows are rendered from XAML resources inside an Invoke on the calling
               // thread's dispatcher, while status icons are rendered directly.
               LegendSymbol = null,
               Name = string.Empty,
               State = null,
               Speed = "Speed",
               AvailableTorque = "Available Torque",
               RequiredTorque = "Required Torque",
               Utilization = "Utilization"
            },
            new()
            {
               LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolRedCross4Print.xaml"), 96)),
               Name =  FormatHelper.GetTranslatedText("ID_ThermalLoadPoint"),
               State = RenderToByteArray(() => StatusIconGenerate(DimensioningStatus.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Unknown), 96),
               Speed = FormatHelper.FormatValueUnit(speedthermalLoadPointValue),
               AvailableTorque = FormatHelper.FormatValueUnit(availabletorquothermalLoadPointValue),
               RequiredTorque = FormatHelper.FormatValueUnit(requiredtorquethermalLoadPointValue),
               Utilization = FormatHelper.FormatValueUnit(utilizationAdisplayedAsThermalLoadPointValue),
            },
            new()
            {
               LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() => RenderToByteArray(() => XamlImageHelper.GetImageObject("Siemens.Sizer.Desktop.Common.UI\\Controls.CurveSymbolBlackPoint4Print.xaml"), 96)),
               Name =  FormatHelper.GetTranslatedText("ID_PeakLoadPoint"),
               State = null,
               Speed = FormatHelper.FormatValueUnit(speedpeakLoadPointValue),
               AvailableTorque = FormatHelper.FormatValueUnit(availabletorquoepeakLoadPointValue),
               RequiredTorque = FormatHelper.FormatValueUnit(requiredtorquepeakLoadPointValue),
               Utilization = FormatHelper.FormatValueUnit(utilizationAtPeakLoadPointValue),
            },
            new()
            {
               LegendSymbol = null,
               Name =  FormatHelper.GetTranslatedText("ID_MaxTorqueRelevantPoint"),
               State = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue), 96),
               Speed = FormatHelper.FormatValueUnit(totalTorquespeedMaxMechPossT),
               AvailableTorque = FormatHelper.FormatValueUnit(totalTorqueAvailableMaxMechPossT),
               RequiredTorque = FormatHelper.FormatValueUnit(totalTorqueRequiredMaxMechPossT),
               Utilization = FormatHelper.FormatValueUnit(totalTorqueUtilizationAtMaxMechPossT),
            },
         });

         return result;
      }

      /// <summary>
      /// Builds the motor utilization table: a Required/Available caption row, an optional firmware
      /// overload row, then maximum mechanical torque and maximum speed. In the last two rows the
      /// actual value is the larger of the normal value and the electrical braking value.
      /// </summary>
      public DataRowList<UtilizationDataRow> CollectMotorUtilization()
      {
         var result = EmptyData.CollectMotorUtilization();
         // If any of the four checked values is null, the default list is returned unchanged.
         // LoadMotor and ElectricalBrakingChecksResult may still be null and fall back to Unknown
         // or null below.
         if (DimensioningStatus is null) return result;

         if (GearedMotorOrDriveSystemData is null)
         {
            return result;
         }

         if (MotorCompleteDimensioningData is null)
         {
            return result;
         }

         if (ConnectedMotorDimResults is null)
         {
            return result;
         }

         // The default rows are replaced rather than appended to, so this table contains only the
         // rows built here, starting with the caption row.
         result.DataRows = new List<UtilizationDataRow>();

         result.DataRows.Add(new UtilizationDataRow
         {
            Name = string.Empty,
            ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
            LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
            Unit = string.Empty,

         });

         /* Create result list for motor utilization.*/
         ValidationResult statusOverloadUtilization = DimensioningStatus.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Unknown;
         // The firmware overload row appears only when the overload check actually ran; both
         // Irrelevant (not checked) and a missing LoadMotor (Unknown) leave the row out.
         if (statusOverloadUtilization is not ValidationResult.Unknown and not ValidationResult.Irrelevant)
         {
            // The overload utilization is formatted with 120 passed as the upper display limit in
            // the percentage unit group. The limit column shows the overload error limit from the
            // same overload results.
            var limitedOverloadUtilizationToShow = FormatHelper.FormatValueUpToMaxLimit(ConnectedMotorDimResults.OverloadResults?.OverloadUtilization, 120,
                                                                                        UnitGroupId.PercentageDouble0100);

            result.DataRows.Add(new UtilizationDataRow
            {
               Name = FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware"),
               StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusOverloadUtilization), 96),
               ActualValue = limitedOverloadUtilizationToShow,
               LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(ConnectedMotorDimResults.OverloadResults?.OverloadUtilizationErrorLimit, UnitGroupId.PercentageDouble0100)),
               Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.PercentageDouble0100)),
            });
         }

         /*Calculate Max MechanicalTorque, Actual & Limit*/

         (string rawValue, string rawLimitValue, string? _, ValidationResult okMaxMechTorqueValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                     ConnectedMotorDimResults.MaxLoadTorque,
                     DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Unknown,
                     ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                     ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque,
                     MotorCompleteDimensioningData.AdjustedData?.MaxTorque?.Value,
                     UnitGroupId.TorqueSpeedCurvePointY_Id37);

         // The examination returns formatted strings, which are parsed back with the invariant
         // culture and NumberStyles.Any so they can be reformatted with units. Any string that
         // does not parse becomes 0.0. Example: "12.5" gives 12.5, while text that is not a number
         // shows as 0.
         double actualMechaCrueTorquValue = double.TryParse(rawValue,
                                                            NumberStyles.Any,
                                                            CultureInfo.InvariantCulture,
                                                            out double actualMechaTorquValue) ? actualMechaTorquValue : 0.0;

         // The limit string is parsed the same way; it comes from the adjusted maximum torque
         // passed to the examination.
         double limitMechaCrueTorquValue = double.TryParse(rawLimitValue,
                                                           NumberStyles.Any,
                                                           CultureInfo.InvariantCulture,
                                                           out double limitValue) ? limitValue : 0.0;


         // The status icon of this row is the combined status returned for the larger of the two
         // torques.
         result.DataRows.Add(new UtilizationDataRow
         {

            Name = FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
            StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxMechTorqueValue), 96),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(actualMechaCrueTorquValue, UnitGroupId.TorqueSpeedCurvePointY_Id37)),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitMechaCrueTorquValue, UnitGroupId.TorqueSpeedCurvePointY_Id37)),
            Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.TorqueSpeedCurvePointY_Id37)),
         });

         /*Calculate Max Speed, Actual & Limit*/
         (string rawValue1Original, string rawValue2Original, string? _, ValidationResult okMaxSpeedValue) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                     ConnectedMotorDimResults.MaxLoadSpeed,
                     DimensioningStatus.LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Unknown,
                     ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                     ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                     MotorCompleteDimensioningData.AdjustedData?.MaxSpeedWithVpm.Value,
                     UnitGroupId.TorqueSpeedCurvePointX_Id33);

         // Speed uses the same examination and parsing, comparing MaxLoadSpeed against the braking
         // point X with the adjusted maximum speed as the limit. Strings that do not parse again
         // become 0.0.
         double actualSpeedValue = double.TryParse(rawValue1Original,
                                                   NumberStyles.Any,
                                                   CultureInfo.InvariantCulture,
                                                   out double outActualSpeedValue) ? outActualSpeedValue : 0.0;

         double limitSpeedValue = double.TryParse(rawValue2Original,
                                                  NumberStyles.Any,
                                                  CultureInfo.InvariantCulture,
                                                  out double rawLimitSpeedValue) ? rawLimitSpeedValue : 0.0;

         // Actual and limit share the speed unit group, and the Unit column repeats that group's
         // translated default unit.
         result.DataRows.Add(new UtilizationDataRow
         {

            Name = FormatHelper.GetTranslatedText("ID_MaxSpeed"),
            StatusIcon = RenderToByteArray(() => StatusIconGenerate(okMaxSpeedValue), 96),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(actualSpeedValue, UnitGroupId.TorqueSpeedCurvePointX_Id33)),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitSpeedValue, UnitGroupId.TorqueSpeedCurvePointX_Id33)),
            Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.TorqueSpeedCurvePointX_Id33)),
         });

         return result;
      }


      /// <summary>
      /// Builds the gearbox utilization table and returns only the default list when planetary
      /// details are missing. Rows come in this order: header, output torque, output torque at
      /// emergency off, input speed, input speed at braking, radial force, tilting torque, service
      /// life and output bearing life. The emergency-off, braking and bearing rows can be skipped.
      /// </summary>
      public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
      {
         var result = EmptyData.CollectGearBoxUtilization();

         if (PlanetaryDetailsResults is null)
         {
            return result;
         }

         // A NullReferenceException anywhere in this sequence is logged as a warning, and the rows
         // added so far are kept, so a partly filled table is returned.
         try
         {
            result.DataRows.Add(GetGearBoxUtilizationDataHeaderRow());
            double? maxLoadTorqueGearbox = GetMaxLoadTorqueGearbox();
            double? outputTorqueGearbox = GetOutputTorqueGearbox();
            ValidationResult? maxLoadTorqueGearboxStatus = GetMaxTorqueGearBoxStatus();

            // The argument roles matter: the max load torque is shown as the actual value and the
            // output torque as the limit.
            AddGearBoxUtilizationRowForOutputTorque(result, maxLoadTorqueGearbox, outputTorqueGearbox, maxLoadTorqueGearboxStatus);
            AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(result, maxLoadTorqueGearbox);
            AddGearBoxUtilizationRowForInputSpeed(result);
            AddGearBoxUtilizationRowForInputSpeedEmergencyOff(result);

            // Radial force and tilting torque come straight from the planetary details, each with
            // an actual value, an upper range limit and a status, any of which may be null.
            AddGearBoxUtilizationRowForMaxRadialForce(result,
                                                      PlanetaryDetailsResults.MaxRadialForce?.Actual?.Value,
                                                      PlanetaryDetailsResults.MaxRadialForce?.RangeMaxLimit?.Value,
                                                      PlanetaryDetailsResults.MaxRadialForce?.Status);

            AddGearBoxUtilizationRowForMaxTiltingTorque(result,
                                                        PlanetaryDetailsResults.MaxTiltingTorque?.Actual?.Value,
                                                        PlanetaryDetailsResults.MaxTiltingTorque?.RangeMaxLimit?.Value,
                                                        PlanetaryDetailsResults.MaxTiltingTorque?.Status);

            // The lifetime status is kept only when it is Error, so the service life row gets an
            // icon only for a failed lifetime check.
            var lifetimeStatus = GetGearboxLifetimeStatus();
            AddGearBoxUtilizationRowForServiceLife(result,
                                                   PlanetaryDetailsResults.LifetimeResults?.GearboxLifetime,
                                                   lifetimeStatus);

            AddGearBoxUtilizationRowForOutputBearingLife(result, PlanetaryDetailsResults.LifetimeResults?.OutputBearingLifetime);
         }
         catch (NullReferenceException ex)
         {
            Logger?.Warning(ex, "NullReferenceException occurred in printing");
         }
         return result;
      }

      /// <summary>
      /// Builds the mechanical brake suitability table. It returns the default list unless the axis
      /// motor demands a brake for the selected control mode and brake catalog data exist. Which
      /// rows appear depends on whether the motion profile and mechanics are specified and whether
      /// the mechanics are linear.
      /// </summary>
      public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
      {
         var result = EmptyData.CollectMechanicalBrakeUtilization();

         // Any null on the way to BrakeRequired compares unequal to Yes, so a missing axis, motor
         // or specification also returns the default list.
         if (Axis?.GetMotor()?.GetMotorDimensioningSpecifications(Axis.GetSelectedControlMode())?.BrakeRequired != BrakeRequired.Yes)
            return result;

         if (MotorCompleteDimensioningData is null)
            return result;

         // The mechanical brake dimensioning data are held in brakingResistorData. Without catalog
         // data, no brake table is built.
         var brakingResistorData = MotorCompleteDimensioningData.MechanicalBrakeDimensioningData;

         if (brakingResistorData?.MechanicalBrakeCatalogData is null)
         {
            return result;
         }
         // The brake requirement is read again through a service input reader built from Axis and
         // Motor. It is passed, together with the profile flag, to the braking energy helper.
         var serviceInputReader = new ServiceInputReaderFromAdapter(Axis, Motor);
         bool isBrakeRequired = serviceInputReader.ReadDimensioningSpecifications().BrakeRequired == BrakeRequired.Yes;
         bool isMotionProfileAndMechanicsSpecified = Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified();

         // A tuple of a zero-based move index and an optional move name, taken from the braking
         // details. Null or a negative index leaves the header without a move reference.
         var motionProfileMovementIdentifiers = GetMotionProfileMovementIdentifiers();

         result.HeaderText = FormatHelper.GetTranslatedText("ID_MechanicalBrakeSuitability");

         // A null tuple makes this comparison false. Example: Item1 2 with Item2 "Lift" formats
         // move number 3 into the translated pattern, appends ": Lift", and adds the result in
         // parentheses after the header text.
         if (motionProfileMovementIdentifiers?.Item1 >= 0)
         {
            var movementHeader = FormatHelper.GetTranslatedText("ID_Brake_CriticalMoveNumber_With_Move_Prefix");
            movementHeader = string.Format(movementHeader ?? string.Empty, motionProfileMovementIdentifiers.Item1 + 1);
            if (!string.IsNullOrEmpty(motionProfileMovementIdentifiers.Item2))
            {
               movementHeader += ": " + motionProfileMovementIdentifiers.Item2;
            }
            result.HeaderText += $" ({movementHeader}) ";
         }

         // Caption row whose column titles come from the ID_Actual and ID_Limit keys, unlike the
         // Required/Available captions of the other utilization tables.
         result.DataRows.Add(new UtilizationDataRow
         {
            Name = string.Empty,
            ActualValue = FormatHelper.GetTranslatedText("ID_Actual"),
            LimitValue = FormatHelper.GetTranslatedText("ID_Limit"),
            Unit = string.Empty,
         });

         (byte[] image, string energyLimit, string actualEnergy) = MotorDataCollectorHelper.BrakingEnergyData(FormatHelper, UnitGlobalization, 96, RenderToByteArray!,
                                                                          brakingResistorData, isMotionProfileAndMechanicsSpecified, isBrakeRequired);

         // The braking energy helper runs before this block, so only the row building here is
         // covered by the NullReferenceException handler. That handler logs a warning and keeps
         // the rows added so far.
         try
         {
            // Rotor speed limits and their icons are shown only when the maximum rotor speed limit
            // is positive. A zero limit leaves both limit cells empty and the icons null.
            var maxStaticShowLimits = brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit.Value > 0;
            var gravitationalTorque = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.GravitationalTorque, UnitGroupId.TorqueSpeedCurvePointY_Id37);
            var gravitationalLimit = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.GravitationalTorqueLimit, UnitGroupId.TorqueSpeedCurvePointY_Id37);
            var staticSafetyMotor = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult?.SafetyFactorMotor, UnitGroupId.NumDouble2Digit);
            var staticSafetyPayload = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult?.SafetyFactorLoad, UnitGroupId.NumDouble2Digit);
            // brakeDelay holds the rotor speed at the start of the brake delay, and
            // speedAtBrakeDelay holds the delay until brake application. Their unit groups follow
            // the values: speed for the first, duration for the second.
            var brakeDelay = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.RotorSpeedAtStartOfBrakeDelay, UnitGroupId.TorqueSpeedCurvePointX_Id33);
            var brakeDelayLimit = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.TorqueSpeedCurvePointX_Id33);
            var speedAtBrakeDelay = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.DelayUntilBrakeApplication, UnitGroupId.DurationSingle0);
            var speedAtBrakeActivation = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.RotorSpeedAtActivation, UnitGroupId.TorqueSpeedCurvePointX_Id33);
            var speedAtBrakeActivationLimit = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckLimits.MaximumRotorSpeedLimit, UnitGroupId.TorqueSpeedCurvePointX_Id33);
            // Linear mechanics decide two things below: the deceleration unit switches between
            // linear and angular, and the gravitational torque row is left out.
            var isLinearMechanik = brakingResistorData.MechanicalBrakeCheckResult?.BrakingDetails?.MechanicalSystemModelType == ModelType.LinearModel;
            var accelerationPayload = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.PayloadDeceleration,
                                                                      isLinearMechanik ? UnitGroupId.LinearAcceleration_Id35 : UnitGroupId.AngularDeceleration_Id31);
            MechanicalBrakeCheckStatus? brakingStatus = brakingResistorData.MechanicalBrakeCheckStatus;
            var brakingDuration = new NumericOutputValue(brakingResistorData.MechanicalBrakeCheckResult.BrakingDetails.StoppingDuration, UnitGroupId.DurationSingle0);

            // Gravitational torque is listed only for rotary mechanics with a specified profile.
            // Its icon falls back to Unknown when the status is missing.
            if (isMotionProfileAndMechanicsSpecified && !isLinearMechanik)
            {
               result.DataRows.Add(new UtilizationDataRow
               {
                  Name = FormatHelper.GetTranslatedText("ID_Printing_MechanicalBrakeUtilization_TorqueAtRotorGravPull"),
                  ActualValue = FormatHelper.FormatValueUnit(gravitationalTorque),
                  LimitValue = FormatHelper.FormatValueUnit(gravitationalLimit),
                  Unit = string.Empty,
                  StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakingResistorData.MechanicalBrakeCheckStatus?.Ok_GravitationalTorque ?? ValidationResult.Unknown), 96),
               });
            }

            // The braking energy row is always added, using the strings and icon bytes prepared by
            // the helper.
            result.DataRows.Add(new UtilizationDataRow
            {
               Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakingEnergy"),
               ActualValue = actualEnergy,
               LimitValue = energyLimit,
               Unit = string.Empty,
               StatusIcon = image,

            });

            // The motor stall safety factor is shown without a limit or icon, even when no motion
            // profile is specified.
            result.DataRows.Add(new UtilizationDataRow
            {
               Name = FormatHelper.GetTranslatedText("Sizer_ID_Printing_MechBrake_SafetyFactorMotorStall"),
               ActualValue = FormatHelper.FormatValueUnit(staticSafetyMotor),
               LimitValue = string.Empty,
               Unit = string.Empty,
               StatusIcon = null,
            });

            // Six rows follow only when the motion profile and mechanics are specified: payload
            // safety factor, rotor speed at brake delay, brake delay, rotor speed at activation,
            // payload deceleration and stopping duration.
            if (isMotionProfileAndMechanicsSpecified)
            {
               result.DataRows.Add(new UtilizationDataRow
               {
                  Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_SafetyFactorMaxStatic"),
                  ActualValue = FormatHelper.FormatValueUnit(staticSafetyPayload),
                  LimitValue = string.Empty,
                  Unit = string.Empty,
                  StatusIcon = null,
               });
               result.DataRows.Add(new UtilizationDataRow
               {
                  Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeDelay"),
                  ActualValue = FormatHelper.FormatValueUnit(brakeDelay),
                  LimitValue = maxStaticShowLimits ? FormatHelper.FormatValueUnit(brakeDelayLimit) : string.Empty,
                  Unit = string.Empty,
                  StatusIcon = maxStaticShowLimits ? RenderToByteArray(() => StatusIconGenerate(brakingResistorData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeDelay ?? ValidationResult.Unknown), 96) : null,
               });
               result.DataRows.Add(new UtilizationDataRow
               {
                  Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakeDelay"),
                  ActualValue = FormatHelper.FormatValueUnit(speedAtBrakeDelay),
                  LimitValue = string.Empty,
                  Unit = string.Empty,
                  StatusIcon = null,
               });
               result.DataRows.Add(new UtilizationDataRow
               {
                  Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeActivation"),
                  ActualValue = FormatHelper.FormatValueUnit(speedAtBrakeActivation),
                  LimitValue = maxStaticShowLimits ? FormatHelper.FormatValueUnit(speedAtBrakeActivationLimit) : string.Empty,
                  Unit = string.Empty,
                  StatusIcon = maxStaticShowLimits ? RenderToByteArray(() => StatusIconGenerate(brakingResistorData.MechanicalBrakeCheckStatus?.Ok_RotorSpeedAtBrakeActivation ?? ValidationResult.Unknown), 96) : null,
               });
               // Payload deceleration always gets an icon, which is Unknown when no brake check
               // status exists.
               result.DataRows.Add(new UtilizationDataRow
               {
                  Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_DecelerationOfPayload"),
                  ActualValue = FormatHelper.FormatValueUnit(accelerationPayload),
                  LimitValue = string.Empty,
                  Unit = string.Empty,
                  StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_DecelerationOfPayload ?? ValidationResult.Unknown), 96),
               });
               result.DataRows.Add(new UtilizationDataRow
               {
                  Name = FormatHelper.GetTranslatedText("ID_Printing_MechBrake_StoppingDuration"),
                  ActualValue = FormatHelper.FormatValueUnit(brakingDuration),
                  LimitValue = string.Empty,
                  Unit = string.Empty,
                  StatusIcon = null,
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
      /// Builds three parameter rows: external load inertia and summed motor inertia, both with the
      /// same fixed unit id, followed by their ratio formatted without a unit group.
      /// </summary>
      public DataRowList<ParameterRow> CollectMotorInertia()
      {
         var result = EmptyData.CollectMotorInertia();
         if (MotorCompleteDimensioningData is null)
         {
            return result;
         }

         // MotorInertiaData derives its values from the complete dimensioning data, whose absence
         // already returned the default list above.
         MotorInertiaData motorInertiaData = new(MotorCompleteDimensioningData);
         result.DataRows.AddRange(new List<ParameterRow>()
                                    {
                                       new()
                                          {
                                             Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_External_Symbol"),
                                             Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_External"),
                                             Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertiaData.LoadInertia, UnitGroupId.RotaryMoment_Id101, fallbackText: null, unitId: UnitId.KilogramSquareMillimeter1000000)),
                                          },
                                       new()
                                          {
                                             Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_Internal_Symbol"),
                                             Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_Internal"),
                                             Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertiaData.SumOfMotorInertia, UnitGroupId.RotaryMoment_Id101, fallbackText: null, unitId: UnitId.KilogramSquareMillimeter1000000)),
                                          },
                                       new()
                                          {
                                             Symbol = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio_Symbol"),
                                             Name = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio"),
                                             Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertiaData.InertiaRatio)),
                                          }
                                    });
         return result;
      }

      /// <summary>
      /// Builds two parameter rows: the field weakening factor without a unit group, and the
      /// maximum operating frequency in the frequency unit group.
      /// </summary>
      public DataRowList<ParameterRow> CollectMotorSpeed()
      {
         var result = EmptyData.CollectMotorSpeed();
         if (MotorCompleteDimensioningData is null)
         {
            return result;
         }
         MotorWorkSpeedData motorWorkSpeedData = new(MotorCompleteDimensioningData);
         result.DataRows.AddRange(new List<ParameterRow>()
                                     {
                                        new()
                                        {
                                           Name = FormatHelper.GetTranslatedText("ID_FieldWeakeningFactor"),
                                           Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorWorkSpeedData.FieldWeakeningFactor)),
                                        },
                                        new() 
                                        {
                                             Name = FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
                                             Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorWorkSpeedData.MaxWorkSpeedFrequency, UnitGroupId.FrequencyDouble3)),
                                        }
                                     });

         return result;
      }

      /// <summary>
      /// Builds four current rows (RMS, maximum, maximum regenerative and stall current), all in
      /// the same current unit group.
      /// </summary>
      public DataRowList<ParameterRow> CollectMotorCurrents()
      {
         var result = EmptyData.CollectMotorCurrents();
         if (MotorCompleteDimensioningData is null)
         {
            return result;
         }
         MotorCurrentsData motorCurrentsData = new(MotorCompleteDimensioningData);
         // The maximum current row shows the larger of the motor and regenerative maximum currents
         // when both exist, and otherwise the motor value alone. Example: 10 and 12 give 12; 10
         // and null give 10; null and 12 give null, while the regenerative row still shows 12.
         double? MaxApparenCurrent = (motorCurrentsData.MaxCurrent is not null && motorCurrentsData.MaxRegenerativeCurrent is not null)
                                        ? Math.Max(motorCurrentsData.MaxCurrent.Value, motorCurrentsData.MaxRegenerativeCurrent.Value)
                                        : motorCurrentsData.MaxCurrent;

         result.DataRows.AddRange(new List<ParameterRow>()
            {
               new()
               {
                  Name = FormatHelper.GetTranslatedText("ID_RMSCurrent"),
                  Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrentsData.RmsCurrent, UnitGroupId.CurrentDouble3)),
               },
               new()
               {
                  Name = FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                  Value = FormatHelper.FormatValueUnit(new NumericOutputValue(MaxApparenCurrent, UnitGroupId.CurrentDouble3)),
               },
               new()
               {
                  Name = FormatHelper.GetTranslatedText("ID_MaxRegenerativeCurrent"),
                  Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrentsData.MaxRegenerativeCurrent, UnitGroupId.CurrentDouble3)),
               },
               new()
               {
                  Name = FormatHelper.GetTranslatedText("ID_StallCurrent"),
                  Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorCurrentsData.StallCurrent, UnitGroupId.CurrentDouble3)),
               }
            });
         return result;
      }

      /// <summary>
      /// No braking resistor rows are produced here; the empty default is returned as it is.
      /// </summary>
      public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization()
      {
         return EmptyData.CollectBrakingResistorUtilization();
      }

      /// <summary>
      /// Like the utilization table, the braking resistor parameter table stays at its empty
      /// default.
      /// </summary>
      public DataRowList<ParameterRow> CollectBrakingResistorData()
      {
         return EmptyData.CollectBrakingResistorData();
      }

      /// <summary>
      /// Returns null when no motor is selected. Otherwise the chart control is created and
      /// rendered with 192 as the second argument, inside a dispatcher call on the calling thread.
      /// </summary>
      public ChartData? CollectChartData()
      {
         ChartData? chartData = null;
         if (!IsMotorSelected)
         {
            return null;
         }

         // Invoke runs the lambda synchronously, so chartData is assigned before it is returned.
         // If CreateChartControl returns null, the renderer receives that null from its factory.
         Dispatcher.CurrentDispatcher.Invoke(() =>
         {
            chartData = new ChartData
            {
               Chart = RenderToByteArray(CreateChartControl, 192)
            };
         });

         return chartData;
      }


      /// <summary>
      /// Inserts the output torque row with the caller's max load torque as the actual value and
      /// output torque as the limit, both in the torque unit group. A null status renders the
      /// Unknown icon.
      /// </summary>
      private void AddGearBoxUtilizationRowForOutputTorque(DataRowList<UtilizationDataRow> result,
                                                           double? maxLoadTorqueGearbox, double? outputTorqueGearbox, ValidationResult? maxLoadTorqueGearboxStatus)
      {
         InsertUtilizationDataRow(result, "ID_OutputTorque",
                                  maxLoadTorqueGearbox, maxLoadTorqueGearboxStatus, outputTorqueGearbox,
                                  UnitGroupId.TorqueSpeedCurvePointY_Id37, FormatHelper.GetCurrentCulture());
      }

      /// <summary>
      /// Standard gearboxes take the maximum mechanical torque check from the gearbox dimensioning
      /// status. Any other or missing category uses the planetary output torque status.
      /// </summary>
      private ValidationResult? GetMaxTorqueGearBoxStatus()
      {
         var isLinear = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard;
         return isLinear ? GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Torque_Max_Mechanic : PlanetaryDetailsResults?.OutputTorque?.Status;
      }

      /// <summary>
      /// For a standard gearbox this is the peak load point torque from the gearbox details;
      /// otherwise it is the planetary output torque's actual value.
      /// </summary>
      private double? GetMaxLoadTorqueGearbox()
      {
         var isLinear = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard;
         return isLinear ? GearedMotorOrDriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y : PlanetaryDetailsResults?.OutputTorque?.Actual?.Value;
      }

      /// <summary>
      /// Gives the limit for the output torque row: the rated output torque of a standard gearbox,
      /// or otherwise the upper range limit of the planetary output torque.
      /// </summary>
      private double? GetOutputTorqueGearbox()
      {
         var isLinear = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard;
         return isLinear ? GearBoxData?.RatedOutputTorque.Value : PlanetaryDetailsResults?.OutputTorque?.RangeMaxLimit?.Value;
      }

      /// <summary>
      /// Adds the emergency-off output torque row only when the gearbox braking load point has a
      /// torque value. The pattern match both tests for null and unwraps the value.
      /// </summary>
      private void AddGearBoxUtilizationRowForOutputTorqueEmergencyOff(DataRowList<UtilizationDataRow> result, double? maxLoadTorqueGearbox)
      {
         if (ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y is double gearboxPeakTorqueY)
         {
            // Example: a max load torque of 50 and a braking torque of 60 give 60. With an
            // emergency output torque of 55 the status is Error; with 65 it is Ok.
            double? actualYGB2show = maxLoadTorqueGearbox > gearboxPeakTorqueY ? maxLoadTorqueGearbox : gearboxPeakTorqueY;
            // The row is marked CheckFailed when the larger of the max load torque and the braking
            // torque is above the emergency output torque, and Ok otherwise; a null max load
            // torque compares false with ">" so the braking torque is used. This status is passed
            // as the first value's status, while the braking point carries its own
            // Ok_GearboxMaxMechanicalOutputTorque.
            ValidationResult? statusGearbox = actualYGB2show > GearBoxData!.EmergencyOutputTorque.Value ? ValidationResult.Error : ValidationResult.Ok;

            // The helper picks the larger of the two torques together with its status. If it finds
            // none, the row shows the not-available text instead.
            InsertUtilizationDataRowWithCheck(result, "ID_OutputTorqueEmergencyOff",
               maxLoadTorqueGearbox,
               statusGearbox,
               ElectricalBrakingChecksResult.GearboxBrakingLoadPoint?.Y,
               ElectricalBrakingChecksResult.Ok_GearboxMaxMechanicalOutputTorque,
               GearBoxData?.EmergencyOutputTorque,
               UnitGroupId.TorqueSpeedCurvePointY_Id37,
               FormatHelper.GetCurrentCulture());
         }
      }

      /// <summary>
      /// Input speed compares the motor's max load speed with the gearbox speed limit. A standard
      /// gearbox supplies its maximum input speed and mechanical status; other categories use the
      /// planetary input speed range limit and status.
      /// </summary>
      private void AddGearBoxUtilizationRowForInputSpeed(DataRowList<UtilizationDataRow> result)
      {
         var isLinear = GearedMotorOrDriveSystemData?.GearboxCategory == GearboxCategory.Standard;
         ValidationResult? statusGB = isLinear ? GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Speed_Max : PlanetaryDetailsResults?.InputSpeed?.Status;
         double? maxLoadSpeedGB = isLinear ? GearBoxData?.MaxInputSpeed.Value : PlanetaryDetailsResults?.InputSpeed?.RangeMaxLimit?.Value;

         InsertUtilizationDataRow(result, "ID_InputSpeed",
            ConnectedMotorDimResults?.MaxLoadSpeed, statusGB, maxLoadSpeedGB,
            UnitGroupId.TorqueSpeedCurvePointX_Id33, FormatHelper.GetCurrentCulture());
      }

      /// <summary>
      /// Adds the braking input speed row only when the motor braking load point has a speed. Its
      /// limit is always GearBoxData's maximum input speed, whatever the gearbox category.
      /// </summary>
      private void AddGearBoxUtilizationRowForInputSpeedEmergencyOff(DataRowList<UtilizationDataRow> result)
      {
         if (ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X is not null)
         {
            ValidationResult? statusGB = ElectricalBrakingChecksResult.Ok_GearboxMaxInputSpeed;

            InsertUtilizationDataRow(result, "Sizer_ID_InputSpeed_Braking",
                ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X,
                statusGB,
                GearBoxData?.MaxInputSpeed.Value,
                UnitGroupId.TorqueSpeedCurvePointX_Id33,
                FormatHelper.GetCurrentCulture());
         }
      }
      /// <summary>
      /// Fixes the label key and the force unit group for the radial force row, and passes actual,
      /// status and limit through unchanged.
      /// </summary>
      private void AddGearBoxUtilizationRowForMaxRadialForce(DataRowList<UtilizationDataRow> result, double? actual, double? limit, ValidationResult? status)
      {
         InsertUtilizationDataRow(result, "ID_MechanicalUtilization_MaxRadialForce",
            actual, status, limit,
            UnitGroupId.ForceDouble3, FormatHelper.GetCurrentCulture());
      }
      /// <summary>
      /// Tilting torque uses the same torque unit group as the output torque rows.
      /// </summary>
      private void AddGearBoxUtilizationRowForMaxTiltingTorque(DataRowList<UtilizationDataRow> result, double? actual, double? limit, ValidationResult? status)
      {
         InsertUtilizationDataRow(result, "ID_MechanicalUtilization_MaxTiltingTorque",
            actual, status, limit,
            UnitGroupId.TorqueSpeedCurvePointY_Id37, FormatHelper.GetCurrentCulture());
      }

      /// <summary>
      /// Returns Error only when the planetary lifetime status is Error. Ok, any other status, or a
      /// missing result all return null, which suppresses the icon.
      /// </summary>
      private ValidationResult? GetGearboxLifetimeStatus()
      {
         const ValidationResult statusNotOkLifeTime = ValidationResult.Error;
         ValidationResult? lifetimeStatus = PlanetaryDetailsResults?.LifetimeResults?.LifetimeStatus;
         if (lifetimeStatus is not null && lifetimeStatus == statusNotOkLifeTime)
         {
            return lifetimeStatus;
         }

         return null;
      }

      /// <summary>
      /// Service life is shown in the limit column with an empty actual column, in the hour unit id
      /// given. This row is added even when the lifetime value is null.
      /// </summary>
      private void AddGearBoxUtilizationRowForServiceLife(DataRowList<UtilizationDataRow> result, SZDouble? limitValue, ValidationResult? statusIconToShow)
      {
         result.DataRows.Add(new UtilizationDataRow
         {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_ServiceLifeGearbox"),
            ActualValue = string.Empty,
            LimitValue = FormatHelper.FormatValueUnit(limitValue?.Value,
                                                      3, UnitGroupId.DurationSingle0, UnitId.Hour42),
            Unit = string.Empty,
            StatusIcon = statusIconToShow is not null ? RenderToByteArray(() => StatusIconGenerate(statusIconToShow.Value), 96) : null,

         });
      }

      /// <summary>
      /// Unlike the service life row, the output bearing row is skipped entirely when no lifetime
      /// value exists, and it never carries an icon.
      /// </summary>
      private void AddGearBoxUtilizationRowForOutputBearingLife(DataRowList<UtilizationDataRow> result, SZDouble? limitValue)
      {
         if (limitValue is null) return;
         result.DataRows.Add(new UtilizationDataRow
         {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_ServiceLifeOutputBearing"),
            ActualValue = string.Empty,
            LimitValue = FormatHelper.FormatValueUnit(limitValue?.Value,
                                                      3, UnitGroupId.DurationSingle0, UnitId.Hour42),
            Unit = string.Empty,
            StatusIcon = null,
         });
      }

      /// <summary>
      /// Caption row with the same Required and Available texts as the motor utilization table.
      /// </summary>
      private UtilizationDataRow GetGearBoxUtilizationDataHeaderRow()
      {
         UtilizationDataRow dataRow = new()
         {
            Name = string.Empty,
            ActualValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Required"),
            LimitValue = FormatHelper.GetTranslatedText("ID_Printing_Header_Available"),
            Unit = string.Empty
         };

         return dataRow;
      }

      /// <summary>
      /// Delegates to the provider with the braking details, which may be null, and with the axis
      /// under the null-forgiving operator.
      /// </summary>
      private Tuple<int, string>? GetMotionProfileMovementIdentifiers()
      {
         return MotionProfileMovementIdentifiersProvider.GetMotionProfileMovementIdentifiersForBrakingDetails(BrakingDetails, Axis!);
      }

      /// <summary>
      /// Chart factory handed to RenderToByteArray, requesting a chart of 700 by 350. It returns
      /// null when no details result exists or when a NullReferenceException is raised while
      /// building; the exception case is logged as a warning.
      /// </summary>
      private object? CreateChartControl()
      {
         try
         {
            MotorSpeedCurveCreator chartCreator = new();
            if (GearedMotorDetailsResult is null)
            {
               return null;
            }

            return chartCreator.CreateMotorChart(GearedMotorDetailsResult, 700, 350);
         }
         catch (NullReferenceException ex)
         {
            Logger?.Warning(ex, "NullReferenceException occured in printing");
            return null;
         }
      }

      /// <summary>
      /// Wraps the subscript in sub tags after the symbol. Example: BuildSymbol("J", "Load")
      /// returns "J&lt;sub&gt;Load&lt;/sub&gt;".
      /// </summary>
      protected static string BuildSymbol(string symbol, string subscript)
      {
         return symbol + "<sub>" + subscript + "</sub>";
      }

      /// <summary>
      /// Adds one row with actual and limit in the same unit group and that group's translated
      /// default unit. A null status shows the Unknown icon.
      /// </summary>
      private void InsertUtilizationDataRow(DataRowList<UtilizationDataRow> result, string labelId, double? valueToShow,
                                        ValidationResult? statusIconToShow, double? limitValue, UnitGroupId unitGroup, CultureInfo culture)
      {
         result.DataRows.Add(new UtilizationDataRow
         {
            Name = FormatHelper.GetTranslatedText(labelId),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(valueToShow, unitGroup)),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitValue, unitGroup)),
            Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
            StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow ?? ValidationResult.Unknown), 96),
         });
      }

      /// <summary>
      /// Examines two candidate values with their statuses. When a maximum is found, it shows that
      /// value with the combined status against the limit; otherwise it adds a row built from the
      /// translated label and the not-available text in the other three cells.
      /// </summary>
      private void InsertUtilizationDataRowWithCheck(DataRowList<UtilizationDataRow> result, string labelId,
                                                    double? valueOne, ValidationResult? okValueOne,
                                                    double? valueTwo, ValidationResult? okValueTwo,
                                                    SZDouble? limitValue, UnitGroupId unitGroup, CultureInfo culture)
      {
         // Translated once, so the same text fills all three cells of the fallback row.
         var notAvailableValue = FormatHelper.GetTranslatedText("ID_NotAvailable");
         (bool foundForMaximumValue, double maxValue, ValidationResult statusIconToShow) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(valueOne, okValueOne,
                                                                                                                                                      valueTwo, okValueTwo);

         if (foundForMaximumValue)
         {
            result.DataRows.Add(new UtilizationDataRow
            {
               Name = FormatHelper.GetTranslatedText(labelId),
               ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxValue, unitGroup)),
               LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitValue, unitGroup)),
               Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
               StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow), 96),
            });
         }
         else
         {
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText(labelId),
                                                       notAvailableValue, notAvailableValue, notAvailableValue));
         }
      }
   }
}
