/*
 * Builds the rows for the printed catalog data sheet of a geared motor with a planetary gearbox,
 * with one method per sheet block: upper left, middle left, middle right, upper right and lower
 * left. Every private property re-reads the details result kept by the base class through a
 * null-propagating chain, so each block shows what that result holds at call time. Most methods
 * start from the matching block of an empty catalog sheet and append rows made by the injected row
 * builder, with translated texts and the current culture. When required data is missing, a method
 * returns the empty block instead of throwing. Where both catalog and available values at the
 * gearbox output exist, the motor rows pair them; otherwise they come from a non-systemic helper.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.Common;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.PlanetaryGear
{
    /// <summary>
    /// Geared motor catalog data
    /// </summary>
    /// <!-- wird von GearedMotorDataInitializer Abgeleitet -->
    public class GearedMotorCatalogData : GearedMotorDataInitializer, ICatalogData
    {
        /// <summary>
        /// Creates a new EmptyCatalogData instance on every access, so each Collect call starts
        /// from its own empty block template.
        /// </summary>
        private EmptyCatalogData EmptyData => new EmptyCatalogData(FormatHelper);

        /// <summary>
        /// Injected builder that makes every row and formula symbol below. Only this class keeps
        /// it; the base class does not receive it.
        /// </summary>
        public ICatalogDataRowBuilder CatalogDataRowBuilder { get; }
        
        /// <summary>
        /// Holds the motor's catalog operating values, such as the reference voltage. It is null if
        /// any link in the chain below the details result is missing.
        /// </summary>
        private MotorOperationalData OperationalData => GearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.OperationalData;

        private MotorBasicData MotorBasicData => GearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.BasicData;

        private MotorCompleteDimensioningData CompleteDimensioningData => GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData;

        private MotorDataAdjusted MotorDataAdjusted => CompleteDimensioningData?.AdjustedData;

        private Shared.Motor.ApplicationServices.Common.GearedMotorCatalogData gearedMotorCatalogData => GearedMotorDetailsResult?.GearedMotorCatalogData;

        /// <summary>
        /// Brake catalog data and brake check results. Only the lower-left block reads them, and
        /// that block is left empty when this is null.
        /// </summary>
        private MechanicalBrakeDimensioningData MechanicalBrakeDimensioningData => GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;

        private GearBoxData GearBoxData => GearedMotorDetailsResult?.GearedMotorData?.GearBoxData;

        /// <summary>
        /// Gives the planetary gearbox values for tilting torque, backlash, torsional stiffness and
        /// bending moment. The middle-right block stays empty without them.
        /// </summary>
        private PlanetaryGearboxCatalogValues PlanetaryGearboxCatalogValues => GearedMotorDetailsResult?.GearedMotorData?.PlanetaryGearboxResults?.CatalogValues;

        /// <summary>
        /// Catalog-side values at the gearbox output. This and SystemicDataAvailable must both be
        /// non-null before the blocks use the systemic catalog/available layout.
        /// </summary>
        private SystemicDataAtGearboxOutput SystemicData => GearedMotorDetailsResult?.GearedMotorData?.SystemicData?.SystemicDataAtGearboxOutput;

        /// <summary>
        /// Available values at the gearbox output, printed in the second value column next to the
        /// matching SystemicData value.
        /// </summary>
        private SystemicDataCalculatedAtGearboxOutput SystemicDataAvailable => GearedMotorDetailsResult?.GearedMotorData?.SystemicData?.SystemicDataCalculatedAtGearboxOutput;

        /// <summary>
        /// Gives the motor terminal voltage, which is printed as the available value beside the
        /// catalog reference voltage.
        /// </summary>
        private MotorVoltageData MotorVoltageData => GearedMotorDetailsResult?.MotorVoltageData;

        /// <summary>
        /// Passes every dependency except the row builder on to the base class, which supplies
        /// Axis, FormatHelper, Motor and the details result used here.
        /// </summary>
        public GearedMotorCatalogData(IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService,
            ICatalogDataRowBuilder builder,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IFormatHelper formatHelper,
            ISizerLogging logger,
            IReadOnlyAxis axis,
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
            CatalogDataRowBuilder = builder;
        }


        /// <summary>
        /// Motor block: reference voltage, size, inertia class and cooling method, either as
        /// catalog/available pairs or as non-systemic rows.
        /// </summary>
        public Desktop.Common.Infrastructure.Commons.Printing.DataRowList<Desktop.Common.Infrastructure.Commons.Printing.CatalogDataRow> CollectMotorDataBlockUpperLeft()
        {
            var result = EmptyData.CollectMotorDataBlockUpperLeft();
            // Without operational, basic or voltage data, the empty block is returned with its
            // header cleared, so no motor heading is printed above empty rows.
            if (OperationalData is null ||
                MotorBasicData is null ||
                MotorVoltageData is null)
            {
                result.HeaderText = null;
                return result;
            }

            // When either systemic object is missing, the non-systemic helper is given the empty
            // block together with the same motor, voltage and gearbox data. Its return value
            // becomes this block.
            if (SystemicDataAvailable is null ||
                SystemicData is null)
            {
                return NonSystemicCatalogData.GetNonSystemicMotorCatalogData(
                    MotorVoltageData,
                    Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution,
                    MotorBasicData, OperationalData,
                    GearedMotorDetailsResult.GearboxDataForPrinting,
                    FormatHelper,
                    CatalogDataRowBuilder, result);
            }

            // From here on, systemic data is present. The header is set, then a local header row
            // labels the two value columns as catalog and available.
            result.HeaderText = FormatHelper.GetTranslatedText("ID_Motor");
            // The size row's text id depends on the portfolio's motor solution. The inertia class
            // is printed from DeviceVersion, and the cooling method is printed through its text id
            // with an empty second column.
            result.DataRows.AddRange(new List<CatalogDataRow>
            {
                CatalogDataRowBuilder.BuildLocalHeader("ID_Catalog", "ID_Available",
                    FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_ReferenceVoltage", CheckValue(OperationalData.ReferenceVoltage), CheckValue(MotorVoltageData.MotorTerminalVoltage),
                    UnitGroupId.UNIT_GROUP_VOLTAGE, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow(SpecialUiTexts.GetTextIdForMotorSize(Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution), CheckValue(MotorBasicData.ShaftHeight), null, UnitGroupId.UNIT_GROUP_LENGTH, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_InertiaClass", MotorBasicData.DeviceVersion, "", FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_CoolingMethod", MotorBasicData.CoolingMethod.GetTextId(), string.Empty, FormatHelper.GetCurrentCulture())
            });

            return result;
        }

        /// <summary>
        /// Output block: torques, currents, power and speeds at the gearbox output.
        /// </summary>
        public Desktop.Common.Infrastructure.Commons.Printing.DataRowList<Desktop.Common.Infrastructure.Commons.Printing.CatalogDataRow> CollectMotorDataBlockMiddleLeft()
        {
            var result = EmptyData.CollectMotorDataBlockMiddleLeft();
            // No gearbox data means there are no output values, so the empty block is returned in
            // both layouts.
            if (GearBoxData is null)
            {
                return result;
            }

            // In the non-systemic layout, rows are added only when gearbox printing data exists;
            // otherwise the block stays empty. The static torque pairs catalog stall torque with
            // available static torque. Maximum dynamic torque and maximum output speed come from
            // the gearbox and have no available value.
            if (SystemicDataAvailable is null || SystemicData is null)
            {
                if (GearedMotorDetailsResult.GearboxDataForPrinting is not null)
                {
                    result.DataRows.AddRange(new List<CatalogDataRow>()
                    {
                         CatalogDataRowBuilder.BuildCatalogDataRow("ID_StaticOutputTorque", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.StallOutputTorque,
                            CatalogDataRowBuilder.BuildSymbol("M", "2,0"),
                            GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.StaticOutputTorque,
                            UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                         CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Torque", new SZDouble(GearBoxData.MaxDynamicOutputTorque),
                        CatalogDataRowBuilder.BuildSymbol("M", "2dyn,max"), null, UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                        CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Speed", new SZDouble(GearBoxData.MaxOutputSpeed),
                        CatalogDataRowBuilder.BuildSymbol("n", "2max"), null, UnitGroupId.UNIT_GROUP_SPEED, FormatHelper.GetCurrentCulture())
                    });
                }

                return result;
            }

            // Systemic rows pair SystemicData with SystemicDataAvailable. The available stall and
            // rated current are passed as null when their value equals -1 under
            // Compare.Double.IsEqual, so that column stays blank. Rated speed and the two gearbox
            // maximums have no available value.
            result.DataRows.AddRange(new List<CatalogDataRow>()
            {
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_StaticOutputTorque", SystemicData.TorqueM2AtSpeed0,
                    CatalogDataRowBuilder.BuildSymbol("M", "2,0"), SystemicDataAvailable.TorqueM2AtSpeed0Available,
                    UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_StallCurrent", SystemicData.StallCurrent,
                    CatalogDataRowBuilder.BuildSymbol("I", "0"),
                    Siemens.Sizer.Significance.Compare.Double.IsEqual(SystemicDataAvailable.StallCurrentAvailable.Value, -1) ? null : SystemicDataAvailable.StallCurrentAvailable,
                    UnitGroupId.UNIT_GROUP_CURRENT, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_Power", SystemicData.RatedPower,
                    CatalogDataRowBuilder.BuildSymbol("P", "rated"), SystemicDataAvailable.RatedPowerAvailable,
                    UnitGroupId.UNIT_GROUP_POWER, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedSpeed", SystemicData.RatedSpeedN2,
                    CatalogDataRowBuilder.BuildSymbol("n", "2rated"), null, UnitGroupId.UNIT_GROUP_SPEED, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedTorque", SystemicData.RatedTorqueM2,
                    CatalogDataRowBuilder.BuildSymbol("M", "2rated"), SystemicDataAvailable.RatedTorqueM2Available,
                    UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedCurrent", SystemicData.RatedCurrent,
                    CatalogDataRowBuilder.BuildSymbol("I", "rated"),
                    Siemens.Sizer.Significance.Compare.Double.IsEqual(SystemicDataAvailable.RatedCurrentAvailable.Value, -1) ? null : SystemicDataAvailable.RatedCurrentAvailable,
                    UnitGroupId.UNIT_GROUP_CURRENT, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Torque", new SZDouble(GearBoxData.MaxDynamicOutputTorque),
                    CatalogDataRowBuilder.BuildSymbol("M", "2dyn,max"), null, UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Speed", new SZDouble(GearBoxData.MaxOutputSpeed),
                    CatalogDataRowBuilder.BuildSymbol("n", "2max"), null, UnitGroupId.UNIT_GROUP_SPEED, FormatHelper.GetCurrentCulture())
            });

            return result;
        }

        /// <summary>
        /// Gearbox block: type, ratio, stages, lubricant, torque limits, input speed, planetary
        /// stiffness values and output shaft dimensions.
        /// </summary>
        public Desktop.Common.Infrastructure.Commons.Printing.DataRowList<Desktop.Common.Infrastructure.Commons.Printing.CatalogDataRow> CollectMotorDataBlockMiddleRight()
        {
            var result = EmptyData.CollectMotorDataBlockMiddleRight();
            // Both gearbox data and planetary catalog values are needed. If either one is missing,
            // no gearbox rows appear at all.
            if (GearBoxData is null ||
                PlanetaryGearboxCatalogValues is null)
            {
                return result;
            }

            // The ratio is formatted through NumericOutputValue with 2 as its second argument, and
            // the stage count is printed as plain text. Backlash and torsional stiffness rows are
            // built by hand as text. For example, a backlash of 3 prints "≤ 3" followed by the
            // translated unit text, while a null value prints the translated "not available".
            // Stiffness gets no "≤" prefix.
            result.DataRows.AddRange(new List<CatalogDataRow>()
                {
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_Gearbox", GearBoxData.ShortType, string.Empty, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRowWithStringValue("ID_GearboxRatio",FormatHelper.FormatValueUnit(new NumericOutputValue(GearBoxData.Ratio, 2), null),  CatalogDataRowBuilder.BuildSymbol("i",string.Empty),FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_GearboxStages", $"{GearBoxData.Stages}", string.Empty, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("Sizer_ID_Printing_GearLubricant", Motor.GetRequiredGearLubricant()?.GetTextId(), string.Empty, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedOutputTorque", GearBoxData.RatedOutputTorque,CatalogDataRowBuilder.BuildSymbol("M","2rated"),null, UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_GearRatio_MaxOutputTorque", CheckValue(GearBoxData.MaxOutputTorque),CatalogDataRowBuilder.BuildSymbol("M","2Max"),null, UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_MaxOutputTorqueEmergencyOff", CheckValue(GearBoxData.EmergencyOutputTorque),CatalogDataRowBuilder.BuildSymbol("M","2Em.Off"),null, UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxInputSpeed", CheckValue(GearBoxData?.MaxInputSpeed), CatalogDataRowBuilder.BuildSymbol("n","1max"),null, UnitGroupId.UNIT_GROUP_SPEED, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_TiltingTorque", CheckValue(PlanetaryGearboxCatalogValues.TiltingTorque), string.Empty,null, UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture()),
                    new CatalogDataRow(string.Empty, string.Empty, string.Empty, string.Empty){
                        Value = PlanetaryGearboxCatalogValues.StandardBacklash != null ? $"≤ {PlanetaryGearboxCatalogValues.StandardBacklash} {FormatHelper.GetTranslatedText("ID_Backlash_arcmin")}" : FormatHelper.GetTranslatedText("ID_NotAvailable"),
                        DeratedValue = string.Empty,
                        Name = FormatHelper.GetTranslatedText("ID_Backlash"),
                        Symbol = string.Empty},
                    new CatalogDataRow(string.Empty, string.Empty, string.Empty, string.Empty){
                        Value = PlanetaryGearboxCatalogValues.TorsionalStiffness != null ? $"{PlanetaryGearboxCatalogValues.TorsionalStiffness} {FormatHelper.GetTranslatedText("ID_TorsionalStiffness_Nm_per_arcmin")}" : FormatHelper.GetTranslatedText("ID_NotAvailable"),
                        DeratedValue = string.Empty,
                        Name = FormatHelper.GetTranslatedText("ID_TorsionalStifness"),
                        Symbol = string.Empty},
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxBendingMoment",PlanetaryGearboxCatalogValues.MaxBendingMoment,string.Empty, null, UnitGroupId.UNIT_GROUP_TORQUE, FormatHelper.GetCurrentCulture())
                });

            // These two shaft rows always follow the bending moment row. A flange output has no
            // shaft, so length and diameter are printed as not available instead of being read
            // from GearBoxData.
            if (GearBoxData?.OutputType == GearboxOutputType.Flange)
            {
                result.DataRows.AddRange(new List<CatalogDataRow>()
                {
                    new CatalogDataRow(string.Empty, string.Empty, string.Empty, string.Empty){
                        Value = FormatHelper.GetTranslatedText("ID_NotAvailable"),
                        DeratedValue = string.Empty,
                        Name = FormatHelper.GetTranslatedText("ID_Printing_ShaftLength"),
                        Symbol = string.Empty},
                    new CatalogDataRow(string.Empty, string.Empty, string.Empty, string.Empty){
                        Value = FormatHelper.GetTranslatedText("ID_NotAvailable"),
                        DeratedValue = string.Empty,
                        Name = FormatHelper.GetTranslatedText("ID_MechanicalUtilization_ShaftDiameter"),
                        Symbol = string.Empty}
                });
            }
            else
            {
                // Any other output type prints the shaft length and diameter from the gearbox data
                // as lengths.
                result.DataRows.AddRange(new List<CatalogDataRow>()
                {
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_ShaftLength",  CheckValue(GearBoxData?.ShaftLength),null, UnitGroupId.UNIT_GROUP_LENGTH, FormatHelper.GetCurrentCulture()),
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_MechanicalUtilization_ShaftDiameter",  CheckValue(GearBoxData?.ShaftDiameter),null, UnitGroupId.UNIT_GROUP_LENGTH, FormatHelper.GetCurrentCulture())
                });
            }

            return result;
        }

        /// <summary>
        /// Operating-conditions block listing ambient temperature and installation altitude from
        /// the axis portfolio settings.
        /// </summary>
        public Desktop.Common.Infrastructure.Commons.Printing.DataRowList<Desktop.Common.Infrastructure.Commons.Printing.CatalogDataRow> CollectMotorDataBlockUpperRight()
        {
            // The block is printed only once dimensioning data exists, even though its values come
            // from the portfolio settings and not from the details result.
            if (CompleteDimensioningData == null)
            {
                return EmptyData.CollectMotorDataBlockUpperRight();
            }

            var portfolioSettings = Axis.GetPortfolioSettings();
            // Missing motor ambient conditions also give the empty block rather than rows with
            // undefined values.
            AmbientConditionsMotor ambientConditionsMotor = portfolioSettings.GetAmbientConditions4Motor();
            if (ambientConditionsMotor == null)
            {
                return EmptyData.CollectMotorDataBlockUpperRight();
            }

            // Copies the two common conditions into an operating-conditions object, which the rows
            // then read.
            MotorOperatingConditionsData data = new MotorOperatingConditionsData
            {
                AmbientTemperature = ambientConditionsMotor.CommonConditions.AmbientTemperature,
                InstallationAltitude = ambientConditionsMotor.CommonConditions.InstallationAltitude
            };

            // Builds a new list instead of starting from EmptyData, so this block holds exactly
            // the header and these two rows.
            var result = new Desktop.Common.Infrastructure.Commons.Printing.DataRowList<Desktop.Common.Infrastructure.Commons.Printing.CatalogDataRow>();
            result.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions");
            result.DataRows = new List<CatalogDataRow>()
            {
                // Ambient
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_AmbientTemperature", new SZDouble(data.AmbientTemperature), null, UnitGroupId.UNIT_GROUP_TEMPERATURE, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_InstallationAltitude", new SZDouble(data.InstallationAltitude), null, UnitGroupId.UNIT_GROUP_LENGTH, FormatHelper.GetCurrentCulture())
            };

            return result;
        }

        /// <summary>
        /// Mechanical brake block. Each row carries a catalog value and, for some rows, a value
        /// under operating conditions.
        /// </summary>
        public DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft()
        {
            var result = EmptyData.CollectMotorDataBlockLowerLeft();
            // A missing FormatHelper or missing brake data leaves the empty block, because every
            // row needs translation and formatting.
            if (FormatHelper == null ||
                this.MechanicalBrakeDimensioningData == null)
            {
                return result;
            }

            MechanicalBrakeCatalogData mechanicalBrakeCatalogData = this.MechanicalBrakeDimensioningData.MechanicalBrakeCatalogData;
            BrakingDetails brakingDetails =
                this.MechanicalBrakeDimensioningData.MechanicalBrakeCheckResult.BrakingDetails;

            // Both the catalog data and the braking details are dereferenced below, so either one
            // being null ends the block early.
            if (mechanicalBrakeCatalogData == null || brakingDetails == null)
            {
                return result;
            }

            // The maximum brake torque defaults to the catalog braking torque and is replaced by
            // BrakingTorqueMax when that is set. For example, with torque 10 and no maximum, 10 is
            // printed as the maximum.
            var brakeTorqueMax = mechanicalBrakeCatalogData.BrakingTorque.Value;
            if (mechanicalBrakeCatalogData.BrakingTorqueMax.HasValue)
            {
                brakeTorqueMax = mechanicalBrakeCatalogData.BrakingTorqueMax.Value.Value;
            }

            // Rows are added in the fixed printed order: maximum torque, torque, supply voltage,
            // closing time and opening time.
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = FormatHelper.GetTranslatedText("ID_BrakeTorqueMax"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(brakeTorqueMax, UnitGroupId.UNIT_GROUP_TORQUE), null),
                Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br,Max"),
                UnderOperatingConditionValue = string.Empty
            });

            // The operating-condition column shows the speed-derated braking torque from the brake
            // check, next to the catalog braking torque.
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = FormatHelper.GetTranslatedText("ID_BrakeTorque"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(mechanicalBrakeCatalogData.BrakingTorque, UnitGroupId.UNIT_GROUP_TORQUE), null),
                Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br"),
                UnderOperatingConditionValue = FormatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails.SpeedDeratedBrakingTorque, UnitGroupId.UNIT_GROUP_TORQUE), null),
            });

            // The supply voltage setup is printed as it is stored, with no unit formatting or
            // symbol.
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = FormatHelper.GetTranslatedText("ID_Brake_PowerSupplyVoltage"),
                Value = mechanicalBrakeCatalogData.SupplyVoltageSetup,
                Symbol = string.Empty,
                UnderOperatingConditionValue = string.Empty
            });

            // The closing time is the sum of the two application times. For example, 0.02 and 0.03
            // give 0.05 in the time unit group.
            SZDouble brakeClosingTime = new SZDouble(mechanicalBrakeCatalogData.BrakeApplicationTime1.Value + mechanicalBrakeCatalogData.BrakeApplicationTime2.Value);
            SZDouble brakeApplicationDelay = brakingDetails.DelayUntilBrakeApplication;
            // The operating-condition column for closing time shows the delay until brake
            // application from the brake check, not a catalog value.
            string brakeOperatingConditionValue =
                FormatHelper.FormatValueUnit(new NumericOutputValue(brakeApplicationDelay,
                    UnitGroupId.UNIT_GROUP_TIME));
            // Appends " *" to the formatted delay. For example, "20 ms" becomes "20 ms *".
            brakeOperatingConditionValue += " *";

            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_ClosingTime"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(brakeClosingTime, UnitGroupId.UNIT_GROUP_TIME)),
                Symbol = CatalogDataRowBuilder.BuildSymbol("t", "1"),
                UnderOperatingConditionValue = brakeOperatingConditionValue
            });

            // The opening time shows only the catalog release time and has no operating-condition
            // value.
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_OpeningTime"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(mechanicalBrakeCatalogData.BrakeReleaseTime, UnitGroupId.UNIT_GROUP_TIME)),
                Symbol = CatalogDataRowBuilder.BuildSymbol("t", "2"),
                UnderOperatingConditionValue = string.Empty
            });

            return result;
        }
    }
}
