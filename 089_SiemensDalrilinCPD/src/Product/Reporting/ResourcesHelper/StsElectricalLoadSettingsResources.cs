/*
 * Presents one electrical load's soft-starter configuration to a report as read-only string and
 * bool properties. Each constructor stores the load, then resolves four simulation interfaces
 * (motor, load, application parameters, additional functions) from the load's STS app container.
 * Every property reads those interfaces again each time it is accessed; nothing is cached. Labels
 * come from TextProvider or StsConfigHelper, values come from element Value fields formatted with
 * CurrentCulture, and most string properties pass through PlaceholderIfNullOrEmpty. The "further
 * options" properties filter configuration elements through private helpers and join the surviving
 * texts with commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Ui.Controls;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration;

#pragma warning disable CA1861 // Prevent the compiler from initializing the array every time.

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    /// <summary>
    /// TextProvider, CurrentCulture and PlaceholderIfNullOrEmpty are not declared here, so they
    /// come from ReportResourceHelper. Properties mostly come in pairs: Text_ gives a row's label
    /// and Value_ gives its formatted value.
    /// </summary>
    internal class StsElectricalLoadSettingsResources : ReportResourceHelper
    {
        /// <summary>
        /// Number of newton-metres in one pound-foot. It is used only to rescale the first torque
        /// point in Value_RelativeStartingTorqueul.
        /// </summary>
        private const double NewtonMetersPerPoundFoot = 1.3558179483314003;

        /// <summary>
        /// Typed as the interface so that both the IEC and the UL load models can be stored here.
        /// The configurator getters read its app container and simulation state, and several
        /// StsConfigHelper calls receive it as context.
        /// </summary>
        private readonly ICpdElectricalLoad m_Load;

        /// <summary>
        /// These four fields are set once in the constructor from getters with nullable return
        /// types. Each is null when the load, its app container or the CPD interface is missing.
        /// </summary>
        private readonly IMotorSimulation m_MotorConfigurator;
        private readonly ILoadSimulation m_LoadConfigurator;
        private readonly IApplicationParametersSimulation m_ApplicationParametersConfigurator;
        private readonly IAdditionalFunctionsSimulation m_AdditionalFunctionsConfiguration;

        /// <summary>
        /// Section headers. The motor and load headers are built by StsConfigHelper from the
        /// configurators; the other headers are fixed text keys.
        /// </summary>
        public string Text_SoftStarterBasicSettings => PlaceholderIfNullOrEmpty(TextProvider.GetText("BasicConfiguration"));

        public string Text_SoftStarterMotorConfiguratorHeader => PlaceholderIfNullOrEmpty(StsConfigHelper.GetMotorConfiguratorHeader(m_MotorConfigurator, TextProvider));

        public string Text_SoftStarterLoadTypeHeader => PlaceholderIfNullOrEmpty(StsConfigHelper.GetLoadConfiguratorHeader(m_LoadConfigurator));

        public string Text_SoftStarterApplicationParametersHeader => PlaceholderIfNullOrEmpty(TextProvider.GetText("ApplicationParameters"));

        public string Text_SoftStarterAdditionalFuncHeader => PlaceholderIfNullOrEmpty(TextProvider.GetText("AdditionalFunctions"));

        public string Text_SoftStarterMotorSelection => PlaceholderIfNullOrEmpty(TextProvider.GetText("SoftStarterMotorSelection"));

        /// <summary>
        /// Shows the rated current when motor auto-selection is based on rated current, and the
        /// rated power otherwise.
        /// </summary>
        public string Value_SoftStarterMotorSelection
        {
            get
            {
                var result = string.Empty;

                // This is the only property that checks the motor configurator for null. In that
                // case it returns a bare empty string rather than the placeholder.
                if (m_MotorConfigurator is null)
                {
                    return result;
                }

                // The same flag drives StsRatedCurrentRadioButtonIsChecked, so the value shown
                // here matches the radio button the report marks as checked.
                if (m_MotorConfigurator.IsAutoSelectionWrtRatedCurrent.Value)
                {
                    result = PlaceholderIfNullOrEmpty(m_MotorConfigurator.RatedCurrent.DisplayText);
                }
                else
                {
                    result = PlaceholderIfNullOrEmpty(m_MotorConfigurator.RatedPower.DisplayText);
                }

                return result;
            }
        }

        public string Text_StsRatedPower => PlaceholderIfNullOrEmpty(StsConfigHelper.GetRatedPowerDisplayText(m_MotorConfigurator));

        /// <summary>
        /// Numeric values are formatted with the report's culture, so the decimal separator follows
        /// that culture.
        /// </summary>
        public string Value_StsRatedPower => PlaceholderIfNullOrEmpty(m_MotorConfigurator.RatedPower.Value.ToString(CurrentCulture));

        public string Text_StsRatedCurrent => PlaceholderIfNullOrEmpty(StsConfigHelper.GetRatedCurrentDisplayText(m_Load, m_MotorConfigurator));

        public string Value_StsRatedCurrent => PlaceholderIfNullOrEmpty(m_MotorConfigurator.RatedCurrent.Value.ToString(CurrentCulture));

        public string Text_NumberOfPoles => PlaceholderIfNullOrEmpty(m_MotorConfigurator.NumberOfPoles.DisplayText);

        public string Value_NumberOfPoles => PlaceholderIfNullOrEmpty(StsConfigHelper.GetNumberOfPoles(m_MotorConfigurator));

        public string Text_UsedServiceFactor => PlaceholderIfNullOrEmpty(m_MotorConfigurator.ServiceFactor.DisplayText);

        public string Value_UsedServiceFactor => PlaceholderIfNullOrEmpty(StsConfigHelper.GetServiceFactor(m_MotorConfigurator));

        /// <summary>
        /// True means selection by rated current and false means by rated power, matching the
        /// branch in Value_SoftStarterMotorSelection.
        /// </summary>
        public bool StsRatedCurrentRadioButtonIsChecked => m_MotorConfigurator.IsAutoSelectionWrtRatedCurrent.Value;

        public string Value_StsArticleNumber => PlaceholderIfNullOrEmpty(StsConfigHelper.GetArticleNumber(m_MotorConfigurator));

        public string Value_StsEfficiencyClass => PlaceholderIfNullOrEmpty(StsConfigHelper.GetEfficiencyClass(m_MotorConfigurator));

        public string Value_StsManufacturer => PlaceholderIfNullOrEmpty(StsConfigHelper.GetManufacturer(m_MotorConfigurator));

        /// <summary>
        /// Reads ActualRatedPower, whereas Value_StsRatedPower reads RatedPower. The current
        /// values, by contrast, both read RatedCurrent.
        /// </summary>
        public string Value_StsMotorRatedPower => PlaceholderIfNullOrEmpty(m_MotorConfigurator.ActualRatedPower.Value.ToString(CurrentCulture));

        public string Value_StsMotorRatedCurrent => PlaceholderIfNullOrEmpty(m_MotorConfigurator.RatedCurrent.Value.ToString(CurrentCulture));

        public string Text_RatedTorque => PlaceholderIfNullOrEmpty(StsConfigHelper.GetRatedTorqueDisplayText(m_MotorConfigurator));

        public string Value_StsMotorRatedTorque => PlaceholderIfNullOrEmpty(m_MotorConfigurator.RatedTorque.Value.ToString(CurrentCulture));

        /// <summary>
        /// The label is built from the load, while the value properties below are built from the
        /// motor configurator's torque points.
        /// </summary>
        public string Text_RelativeStartingTorque => PlaceholderIfNullOrEmpty(StsConfigHelper.GetDescriptionRelativeStartingTorque(CurrentCulture, m_Load));

        /// <summary>
        /// Hands the torque points to StsConfigHelper.FindRelativeStartingTorque. If there are no
        /// points it returns whatever PlaceholderIfNullOrEmpty gives for null.
        /// </summary>
        public string Value_RelativeStartingTorque
        {
            get
            {
                var torquePoints = StsConfigHelper.GetTourquePoints(m_MotorConfigurator);

                if (torquePoints.Any())
                {
                    var relativeStartingTorque = StsConfigHelper.FindRelativeStartingTorque(CurrentCulture, m_MotorConfigurator, torquePoints);

                    return PlaceholderIfNullOrEmpty(relativeStartingTorque.ToString(CurrentCulture));
                }

                return PlaceholderIfNullOrEmpty(null);
            }
        }

        /// <summary>
        /// Computes the relative starting torque inline from the first torque point instead of
        /// calling the helper. With no points it returns the same null placeholder as
        /// Value_RelativeStartingTorque.
        /// </summary>
        public string Value_RelativeStartingTorqueul
        {
            get
            {
                var torquePoints = StsConfigHelper.GetTourquePoints(m_MotorConfigurator);

                if (!torquePoints.Any())
                {
                    return PlaceholderIfNullOrEmpty(null);
                }

                // ActualRatedTorque, not RatedTorque, is the divisor here.
                var motorRatedTorque = m_MotorConfigurator.ActualRatedTorque.Value;

                // When the rated torque is NaN or zero the result becomes 0.0 and the division is
                // skipped. Otherwise the first point's Y is divided by the pound-foot constant and
                // then by the rated torque. For example, Y = 40.6745 gives about 30.0, and with a
                // rated torque of 20 the result is 1.5.
                var ratedTorqueConverted = double.IsNaN(motorRatedTorque) || motorRatedTorque.IsZero()
                    ? 0.0
                    : torquePoints.First().Y / NewtonMetersPerPoundFoot / motorRatedTorque;

                // Rounds to two decimals with midpoint away from zero before culture formatting.
                // For example, 1.4567 becomes 1.46 and 0.0 becomes "0".
                return PlaceholderIfNullOrEmpty(Math.Round(ratedTorqueConverted, 2, MidpointRounding.AwayFromZero).ToString(CurrentCulture));
            }
        }

        /// <summary>
        /// Visibility flags for the breakdown and pull-up torque rows are decided by
        /// StsConfigHelper from the motor configurator.
        /// </summary>
        public bool IsRelativeBreakdownTorqueVisible => StsConfigHelper.IsRelativeBreakdownTorqueVisible(m_MotorConfigurator);

        public string Text_RelativeBreakdownTorque => PlaceholderIfNullOrEmpty(StsConfigHelper.GetDescriptionRelativeBreakdownTorque(CurrentCulture, m_Load));

        public string Value_RelativeBreakdownTorqueValue => PlaceholderIfNullOrEmpty(m_MotorConfigurator.ActualRelBreakDownTorque.Value.ToString(CurrentCulture));

        public bool IsRelativePullupTorqueVisible => StsConfigHelper.IsRelativePullupTorqueVisible(m_MotorConfigurator);

        public string Text_RelativePullUpTorque => PlaceholderIfNullOrEmpty(StsConfigHelper.GetDescriptionRelativePullUpTorque(CurrentCulture, m_Load));

        public string Value_RelativePullupTorque => PlaceholderIfNullOrEmpty(m_MotorConfigurator.ActualRelPullupTorque.Value.ToString(CurrentCulture));

        /// <summary>
        /// These error flags pair with Value_GetRatedPowerErrorMessage and
        /// Value_GetRatedCurrentErrorMessage, which supply the matching texts.
        /// </summary>
        public bool RatedPowerError => StsConfigHelper.RatedPowerError(CurrentCulture, m_MotorConfigurator);

        public bool RatedCurrentError => StsConfigHelper.RatedCurrentError(CurrentCulture, m_MotorConfigurator);

        /// <summary>
        /// Chooses between load-class and load-type presentation. Value_SoftStarterLoadSelection
        /// depends on it.
        /// </summary>
        public bool IsSimulationBasedOnLoadClass => m_LoadConfigurator.IsSimulationBasedOnLoadClass.Value;

        public string Text_SoftStarterLoadSelection => PlaceholderIfNullOrEmpty(TextProvider.GetText("SoftStarterLoadSelection"));

        /// <summary>
        /// Shows the load class's display text when the simulation is based on a load class, and
        /// the load type's display text otherwise.
        /// </summary>
        public string Value_SoftStarterLoadSelection => IsSimulationBasedOnLoadClass
                                                    ? PlaceholderIfNullOrEmpty(m_LoadConfigurator.LoadClassType.DisplayText)
                                                    : PlaceholderIfNullOrEmpty(m_LoadConfigurator.LoadType.DisplayText);

        public string Text_StsLoadType => PlaceholderIfNullOrEmpty(m_LoadConfigurator.LoadType.DisplayText);

        /// <summary>
        /// LoadType.Value is passed straight through with no culture formatting, unlike the numeric
        /// values around it.
        /// </summary>
        public string Value_StsLoadType => PlaceholderIfNullOrEmpty(m_LoadConfigurator.LoadType.Value);

        public string Text_StsTorqueAtRatedSpeed => PlaceholderIfNullOrEmpty(StsConfigHelper.GetTorqueAtRatedSpeedDisplayText(m_LoadConfigurator));

        public string Value_StsTorqueAtRatedSpeed => PlaceholderIfNullOrEmpty(m_LoadConfigurator.TorqueAtRatedSpeed.Value.ToString(CurrentCulture));

        public string Text_CalculationMethod => PlaceholderIfNullOrEmpty(m_LoadConfigurator.MomentOfInertiaEstimationMethod.DisplayText);

        public string Value_CalculationMethod => PlaceholderIfNullOrEmpty(m_LoadConfigurator.MomentOfInertiaEstimationMethod.Value);

        public string Text_MomentOfInertia => PlaceholderIfNullOrEmpty(StsConfigHelper.GetMomentOfInertiaDisplayText(m_LoadConfigurator));

        public string Value_MomentOfInertia => PlaceholderIfNullOrEmpty(m_LoadConfigurator.LoadShaft.Value.ToString(CurrentCulture));

        public string Text_MotorOverLoadProtection => PlaceholderIfNullOrEmpty(m_LoadConfigurator.MotorOverloadProtection.DisplayText);

        public string Value_MotorOverLoadProtection => PlaceholderIfNullOrEmpty(m_LoadConfigurator.MotorOverloadProtection.Value.ToString(CurrentCulture));

        public string Text_ThermistorMotorProtection => PlaceholderIfNullOrEmpty(m_LoadConfigurator.ThermistorMotorProtection.DisplayText);

        public string Value_ThermistorMotorProtection => PlaceholderIfNullOrEmpty(m_LoadConfigurator.ThermistorMotorProtection.Value.ToString(CurrentCulture));

        public string Text_ExCertification => PlaceholderIfNullOrEmpty(m_LoadConfigurator.AtexCertification.DisplayText);

        /// <summary>
        /// Raw bool for layout decisions. Value_ExCertification below is the same flag rendered as
        /// text with the current culture.
        /// </summary>
        public bool ExCertificationValue => m_LoadConfigurator.AtexCertification.Value;

        public string Value_ExCertification => PlaceholderIfNullOrEmpty(m_LoadConfigurator.AtexCertification.Value.ToString(CurrentCulture));

        /// <summary>
        /// StsConfigHelper decides whether the moment-of-inertia method is the starting-time based
        /// one. This presumably controls which starting-time rows appear.
        /// </summary>
        public bool IsLoadMomentOfInertiaCalculationMethodStartingTime => StsConfigHelper.IsLoadMomentOfInertiaCalculationMethodStartingTime(m_LoadConfigurator);

        public string Text_StartingMethod => PlaceholderIfNullOrEmpty(m_LoadConfigurator.StartingMethod.DisplayText);

        public string Value_StartingMethod => PlaceholderIfNullOrEmpty(m_LoadConfigurator.StartingMethod.Value);

        public string Text_StartingTime => PlaceholderIfNullOrEmpty(StsConfigHelper.GetStartingTimeDisplayText(m_LoadConfigurator));

        public string Value_StartingTime => PlaceholderIfNullOrEmpty(m_LoadConfigurator.StartingTime.Value.ToString(CurrentCulture));

        public string Text_LoadClassType => PlaceholderIfNullOrEmpty(m_LoadConfigurator.LoadClassType.DisplayText);

        public string Value_LoadClassType => PlaceholderIfNullOrEmpty(m_LoadConfigurator.LoadClassType.Value);

        public string Text_EstimatedStartingTime => PlaceholderIfNullOrEmpty(StsConfigHelper.GetEstimatedStartingTimeDisplayText(m_LoadConfigurator));

        /// <summary>
        /// Reads the load configurator's RealStartingTime. Value_RealStartingTime further down
        /// reads the application parameters' RealStartingTime instead.
        /// </summary>
        public string Value_EstimatedStartingTime => PlaceholderIfNullOrEmpty(m_LoadConfigurator.RealStartingTime.Value.ToString(CurrentCulture));

        public string Text_RelStartingCurrentLimit => PlaceholderIfNullOrEmpty(m_LoadConfigurator.RelStartingCurrentLimit.DisplayText);

        public string Value_RelStartingCurrentLimit => PlaceholderIfNullOrEmpty(m_LoadConfigurator.RelStartingCurrentLimit.Value);

        public string Text_IsCurrentLimiting => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.IsCurrentLimiting.DisplayText);

        /// <summary>
        /// Renders the current-limiting flag as the configurator's own yes/no description texts
        /// rather than as a formatted bool.
        /// </summary>
        public string Value_IsCurrentLimiting => m_ApplicationParametersConfigurator.IsCurrentLimiting.Value
                                                    ? PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.YesDescription.DisplayText)
                                                    : PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.NoDescription.DisplayText);

        /// <summary>
        /// Visibility flags for the current-limit and voltage-ramp rows are delegated to
        /// StsConfigHelper and read the application parameters configurator.
        /// </summary>
        public bool IsRelativeCurrentLimitVisible => StsConfigHelper.IsRelativeCurrentLimitVisible(m_ApplicationParametersConfigurator);

        public string Text_RelativeStartingCurrentLimit => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.RelativeStartingCurrentLimit.DisplayText);

        public string Value_RelativeStartingCurrentLimit => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.RelativeStartingCurrentLimit.Value.ToString(CurrentCulture));

        public bool IsCurrentLimiting => StsConfigHelper.IsCurrentLimiting(m_ApplicationParametersConfigurator);

        public string Text_StartingVoltage => PlaceholderIfNullOrEmpty(StsConfigHelper.GetStartingVoltageDisplayText(m_ApplicationParametersConfigurator));

        public string Value_StartingVoltage => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.StartingVoltage.Value.ToString(CurrentCulture));

        public string Text_AbsoluteStartingCurrentLimit => PlaceholderIfNullOrEmpty(StsConfigHelper.GetAbsoluteStartingCurrentLimitDisplayText(m_ApplicationParametersConfigurator));

        public string Value_AbsoluteStartingCurrentLimit => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.AbsoluteStartingCurrentLimit.Value.ToString(CurrentCulture));

        public string Text_VoltageRampStartingTime => PlaceholderIfNullOrEmpty(StsConfigHelper.GetVoltageRampStartingTimeDisplayText(m_ApplicationParametersConfigurator));

        /// <summary>
        /// Reads the application parameters' StartingTime. Value_StartingTime above reads the load
        /// configurator's StartingTime.
        /// </summary>
        public string Value_VoltageRampStartingTime => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.StartingTime.Value.ToString(CurrentCulture));

        public string Text_AppParam_RelativeStartingTorque => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.RelativeStartingTorque.DisplayText);

        public string Value_AppParam_RelativeStartingTorque => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.RelativeStartingTorque.Value.ToString(CurrentCulture));

        public bool IsVoltageRampEnabled => StsConfigHelper.IsVoltageRampEnabled(m_ApplicationParametersConfigurator);

        public string Text_RealStartingTime => PlaceholderIfNullOrEmpty(StsConfigHelper.GetRealStartingTimeDisplayText(m_ApplicationParametersConfigurator));

        public string Value_RealStartingTime => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.RealStartingTime.Value.ToString(CurrentCulture));

        public string Text_AbsoluteStartingTorque => PlaceholderIfNullOrEmpty(StsConfigHelper.GetAbsoluteStartingTorqueDisplayText(m_ApplicationParametersConfigurator));

        public string Value_AbsoluteStartingTorque => PlaceholderIfNullOrEmpty(m_ApplicationParametersConfigurator.AbsoluteStartingTorque.Value.ToString(CurrentCulture));

        /// <summary>
        /// Duty-cycle values from the additional functions configuration: the number of starts and
        /// the on period.
        /// </summary>
        public string Text_NumberOfStarts => PlaceholderIfNullOrEmpty(m_AdditionalFunctionsConfiguration.NumberOfStarts.DisplayText);

        public string Value_NumberOfStarts => PlaceholderIfNullOrEmpty(m_AdditionalFunctionsConfiguration.NumberOfStarts.Value.ToString(CurrentCulture));

        public string Text_OnPeriod => PlaceholderIfNullOrEmpty(m_AdditionalFunctionsConfiguration.OnPeriod.DisplayText);

        public string Value_OnPeriod => PlaceholderIfNullOrEmpty(m_AdditionalFunctionsConfiguration.OnPeriod.Value.ToString(CurrentCulture));

        public string Text_FurtherOptions => PlaceholderIfNullOrEmpty(TextProvider.GetText("FurtherOptions"));

        /// <summary>
        /// Each further-options value joins the texts of the selected elements with ", ". An empty
        /// category yields an empty string, because these results do not go through
        /// PlaceholderIfNullOrEmpty.
        /// </summary>
        public string Value_FurtherOptions_MountingConditions
        {
            get
            {
                var strList = new List<string>();
                // An element contributes its label only when it is both enabled and true, so
                // disabled options are left out even if set.
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.SideBySideMounting));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.HorizontalMounting));

                return ReturnAsCommaSeperatedString(strList, CurrentCulture);
            }
        }

        /// <summary>
        /// Collects the enabled and true starting-mode options in a fixed order: torque control,
        /// breakaway torque, then soft torque.
        /// </summary>
        public string Value_FurtherOptions_StartingMode
        {
            get
            {
                var strList = new List<string>();

                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.TorqueControl));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.BreakawayTorque));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.SoftTorque));

                return ReturnAsCommaSeperatedString(strList, CurrentCulture);
            }
        }

        /// <summary>
        /// Unlike the other categories, this one always contains at least the stopping mode entry.
        /// </summary>
        public string Value_FurtherOptions_StoppingMode
        {
            get
            {
                var strList = new List<string>();
                // Written as "label = value", with no visibility or enabled check and no culture
                // formatting.
                var stoppingModeValue = $"{m_AdditionalFunctionsConfiguration.StoppingMode.DisplayText} = {m_AdditionalFunctionsConfiguration.StoppingMode.Value}";

                strList.Add(stoppingModeValue);

                // The stopping time is added as "label value" only while its element is visible.
                AddToListIfNotNull(strList, GetValueIfVisible(m_AdditionalFunctionsConfiguration.StoppingTime));
                // The alternative stopping function is appended last, and only when it is enabled
                // and true.
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.AlternativeStoppingFunction));

                return ReturnAsCommaSeperatedString(strList, CurrentCulture);
            }
        }

        /// <summary>
        /// Boolean functions are filtered on enabled and true. The safety level is a list element
        /// and is filtered on visibility only.
        /// </summary>
        public string Value_FurtherOptions_SpecialFunctions
        {
            get
            {
                var strList = new List<string>();

                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.DeviceOverloadProtection));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.MotorHeating));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.SlowSpeedMode));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.Autoparameterization));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.PumpCleaning));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.AnalogOutput));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.ConditionMonitoring));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.FullSpeedReverseMode));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.ExternalBypassOperation));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.SafetyFunctionality));
                // Adds "label value" for the selected safety level whenever that element is
                // visible.
                AddToListIfNotNull(strList, GetComboboxDisplayTextIfVisible(m_AdditionalFunctionsConfiguration.SafetyLevel));

                return ReturnAsCommaSeperatedString(strList, CurrentCulture);
            }
        }

        /// <summary>
        /// The communication module is shown when visible. The web server and OPC UA server entries
        /// need to be enabled and true.
        /// </summary>
        public string Value_FurtherOptions_Communication
        {
            get
            {
                var strList = new List<string>();

                AddToListIfNotNull(strList, GetComboboxDisplayTextIfVisible(m_AdditionalFunctionsConfiguration.CommunicationModule));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.WebServer));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.OpcUaServer));

                return ReturnAsCommaSeperatedString(strList, CurrentCulture);
            }
        }

        /// <summary>
        /// Display options: three boolean elements plus two list elements, the HMI type and the
        /// display connection cable, which are shown when visible.
        /// </summary>
        public string Value_FurtherOptions_HMI
        {
            get
            {
                var strList = new List<string>();

                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.ExternalDisplay));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.IntegratedDisplay));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.Ip65DoorMountingKit));
                AddToListIfNotNull(strList, GetComboboxDisplayTextIfVisible(m_AdditionalFunctionsConfiguration.HmiType));
                AddToListIfNotNull(strList, GetComboboxDisplayTextIfVisible(m_AdditionalFunctionsConfiguration.DisplayConnectionCable));

                return ReturnAsCommaSeperatedString(strList, CurrentCulture);
            }
        }

        /// <summary>
        /// Collects the Ex certification variants that apply, in a fixed order.
        /// </summary>
        public string Value_FurtherOptions_ExCertification
        {
            get
            {
                var strList = new List<string>();

                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.AtexCertification));
                // This entry tests only the element's Value, not IsEnabled, so it appears whenever
                // the flag is true.
                AddToListIfNotNull(strList, m_AdditionalFunctionsConfiguration.AtexCertificationWithMotorOverloadProtection.Value ? m_AdditionalFunctionsConfiguration.AtexCertificationWithMotorOverloadProtection.DisplayText : null);
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.AtexCertificationWithThermistorMotorProtection));
                AddToListIfNotNull(strList, GetDisplayValueIfTrueAndEnabled(m_AdditionalFunctionsConfiguration.AtexCertificationWithCompleteMotorProtection));

                return ReturnAsCommaSeperatedString(strList, CurrentCulture);
            }
        }

        /// <summary>
        /// Labels for the further-options rows, each pairing with the Value_FurtherOptions_
        /// property of the same name.
        /// </summary>
        public string Text_FurtherOptions_MountingConditions => PlaceholderIfNullOrEmpty(TextProvider.GetText("MountingConditions"));

        public string Text_FurtherOptions_StartingMode => PlaceholderIfNullOrEmpty(TextProvider.GetText("StartingMode"));

        public string Text_FurtherOptions_StoppingMode => PlaceholderIfNullOrEmpty(TextProvider.GetText("StoppingMode"));

        public string Text_FurtherOptions_SpecialFunction => PlaceholderIfNullOrEmpty(TextProvider.GetText("SpecialFunctions"));

        public string Text_FurtherOptions_Communication => PlaceholderIfNullOrEmpty(TextProvider.GetText("CommunicationParameters"));

        public string Text_FurtherOptions_HMI => PlaceholderIfNullOrEmpty(TextProvider.GetText("Hmi"));

        public string Text_FurtherOptions_ExCertification => PlaceholderIfNullOrEmpty(TextProvider.GetText("ExCertification"));

        /// <summary>
        /// Error texts built by StsConfigHelper from the motor configurator and the load, shown
        /// alongside RatedPowerError and RatedCurrentError.
        /// </summary>
        public string Value_GetRatedPowerErrorMessage => PlaceholderIfNullOrEmpty(StsConfigHelper.GetRatedPowerErrorMessage(CurrentCulture, m_MotorConfigurator, m_Load));

        public string Value_GetRatedCurrentErrorMessage => PlaceholderIfNullOrEmpty(StsConfigHelper.GetRatedCurrentErrorMessage(CurrentCulture, m_MotorConfigurator, m_Load));

        /// <summary>
        /// Constructor for IEC load models. m_Load must be assigned before the getters run, because
        /// each getter reads m_Load and would otherwise see null.
        /// </summary>
        public StsElectricalLoadSettingsResources(ICpdServiceContainer service, ElectricalLoadIecModel load, ICpdService? cpdService = null)
            : base(service)
        {
            m_Load = load;

            // Each getter calls GetCpdInterface separately. When cpdService is omitted, a null
            // notification is passed along.
            m_MotorConfigurator = GetMotorConfigurator(cpdService);
            m_LoadConfigurator = GetLoadConfigurator(cpdService);
            m_ApplicationParametersConfigurator = GetApplicationParametersConfigurator(cpdService);
            m_AdditionalFunctionsConfiguration = GetAdditionalFunctionsConfiguration(cpdService);
        }

        /// <summary>
        /// UL variant with the same body as the IEC constructor. Only the static type of the load
        /// parameter differs.
        /// </summary>
        public StsElectricalLoadSettingsResources(ICpdServiceContainer service, ElectricalLoadUlModel load, ICpdService? cpdService = null)
            : base(service)
        {
            m_Load = load;

            m_MotorConfigurator = GetMotorConfigurator(cpdService);
            m_LoadConfigurator = GetLoadConfigurator(cpdService);
            m_ApplicationParametersConfigurator = GetApplicationParametersConfigurator(cpdService);
            m_AdditionalFunctionsConfiguration = GetAdditionalFunctionsConfiguration(cpdService);
        }

        /// <summary>
        /// Joins the list into one string, for example ["A", "B", "C"] becomes "A, B, C". An empty
        /// list gives string.Empty.
        /// </summary>
        private static string ReturnAsCommaSeperatedString(List<string> strList, IFormatProvider formatProvider)
        {
            // Aggregate needs at least one element, which is why the Count check comes first.
            // ToString(formatProvider) on a string returns the same string.
            return (strList.Count <= 0 ? string.Empty : strList.Aggregate((i, j) => i + ", " + j)).ToString(formatProvider);
        }

        /// <summary>
        /// Returns the element's label only when it is enabled and its value is true; otherwise it
        /// returns null, which AddToListIfNotNull then skips.
        /// </summary>
        private static string? GetDisplayValueIfTrueAndEnabled(CpdBooleanInputElement el)
        {
            string? displayValue = null;

            if (el.IsEnabled && el.Value)
            {
                displayValue = el.DisplayText;
            }

            return displayValue;
        }

        /// <summary>
        /// Returns "label value" for a visible numeric element, for example "Stopping time 10", and
        /// null when the element is hidden.
        /// </summary>
        private static string? GetValueIfVisible(CpdNumericInputElement el)
        {
            string? displayValue = null;

            if (el.IsVisible)
            {
                displayValue = el.DisplayText + " " + el.Value;
            }

            return displayValue;
        }

        /// <summary>
        /// Same visibility rule and "label value" format as GetValueIfVisible, but for list
        /// elements.
        /// </summary>
        private static string? GetComboboxDisplayTextIfVisible(CpdListInputElement el)
        {
            string? displayValue = null;

            if (el.IsVisible)
            {
                displayValue = el.DisplayText + " " + el.Value;
            }

            return displayValue;
        }

        /// <summary>
        /// Silently ignores a null list. Both null and empty strings are dropped, so hidden or
        /// unselected elements leave no gap and no stray comma in the joined text.
        /// </summary>
        private static void AddToListIfNotNull(ICollection<string> list, string? s)
        {
            if (list == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(s))
            {
                list.Add(s);
            }
        }

        /// <summary>
        /// The null-conditional chain yields null if the load, its app container or the returned
        /// CPD interface is null. The load's simulation state is passed to GetCpdInterface.
        /// </summary>
        private IAdditionalFunctionsSimulation? GetAdditionalFunctionsConfiguration(ICpdService? cpdService)
        {
            return m_Load?.StsAppContainer?.GetCpdInterface(cpdService?.StsNotification, m_Load.StsSimulationState)?.AdditionalFunctionsSimulation;
        }

        /// <summary>
        /// Same lookup chain as the other three getters, returning the application parameters part
        /// of the interface.
        /// </summary>
        private IApplicationParametersSimulation? GetApplicationParametersConfigurator(ICpdService? cpdService)
        {
            return m_Load?.StsAppContainer?.GetCpdInterface(cpdService?.StsNotification, m_Load.StsSimulationState)?.ApplicationParametersSimulation;
        }

        /// <summary>
        /// Same lookup chain, returning the load simulation part.
        /// </summary>
        private ILoadSimulation? GetLoadConfigurator(ICpdService? cpdService)
        {
            return m_Load?.StsAppContainer?.GetCpdInterface(cpdService?.StsNotification, m_Load.StsSimulationState)?.LoadSimulation;
        }

        /// <summary>
        /// Same lookup chain, returning the motor simulation part.
        /// </summary>
        private IMotorSimulation? GetMotorConfigurator(ICpdService? cpdService)
        {
            return m_Load?.StsAppContainer?.GetCpdInterface(cpdService?.StsNotification, m_Load.StsSimulationState)?.MotorSimulation;
        }
    }
}
