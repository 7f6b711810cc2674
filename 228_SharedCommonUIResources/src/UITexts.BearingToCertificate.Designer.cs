namespace Shared.Common.UI.Resources
{
    public partial class UITexts {
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated lifetime according to ISO 281 /  ISO/TS 16281.
        /// </summary>
        public static string ID_Bearing_Lifetime_Tooltip {
            get {
                return ResourceManager.GetString("ID_Bearing_Lifetime_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lubricated.
        /// </summary>
        public static string ID_BearingsLubricated {
            get {
                return ResourceManager.GetString("ID_BearingsLubricated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bevel gearbox.
        /// </summary>
        public static string ID_BevelGearbox {
            get {
                return ResourceManager.GetString("ID_BevelGearbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bevel gearbox.
        /// </summary>
        public static string ID_BevelGearbox_Short {
            get {
                return ResourceManager.GetString("ID_BevelGearbox_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BG.
        /// </summary>
        public static string ID_BevelGearbox_shortcut {
            get {
                return ResourceManager.GetString("ID_BevelGearbox_shortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake.
        /// </summary>
        public static string ID_Brake {
            get {
                return ResourceManager.GetString("ID_Brake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake application time.
        /// </summary>
        public static string ID_Brake_ApplicationTime {
            get {
                return ResourceManager.GetString("ID_Brake_ApplicationTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The time that is required by the power electronics to release the motor brake. This value depends on the selected power electronics and applies when movements are reset.
        ///(Increased deceleration time)
        /// &lt;p&gt;1FK7 servo motors with brakes: The brakes are released when a voltage of at least 95 % of the rated power supply voltage is applied to the motor. If power is above this threshold, the release time of the brake is negligible.&lt;/p&gt;
        /// &lt;p&gt;1FK7 servo motors with brakes and torque motors with brakes have a higher levitation voltage of 96 V DC, but the release time doesn&apos;t e [rest of string was truncated]&quot;;.
        /// </summary>
        public static string ID_Brake_ApplicationTime_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_ApplicationTime_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Critical move No.
        /// </summary>
        public static string ID_Brake_CriticalMoveNumber_With_Move_Prefix {
            get {
                return ResourceManager.GetString("ID_Brake_CriticalMoveNumber_With_Move_Prefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Critical movements.
        /// </summary>
        public static string ID_Brake_CriticalSection {
            get {
                return ResourceManager.GetString("ID_Brake_CriticalSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string for the deceleration of the payload.
        /// </summary>
        public static string ID_Brake_DecelerationOfPayload {
            get {
                return ResourceManager.GetString("ID_Brake_DecelerationOfPayload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deceleration of the payload without brake that corresponds to the breakaway torque at the brake: The payload is decelerated with three times the value to be on the safe side.
        /// </summary>
        public static string ID_Brake_DecelerationOfPayload_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_DecelerationOfPayload_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delay until brake application.
        /// </summary>
        public static string ID_Brake_DelayUntilBrakeApplication {
            get {
                return ResourceManager.GetString("ID_Brake_DelayUntilBrakeApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Delay Until Brake Application: Maximum stopping duration difference of differential motor with sequential brakes.
        /// </summary>
        public static string ID_Brake_DelayUntilBrakeApplication_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_DelayUntilBrakeApplication_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake disconnection time.
        /// </summary>
        public static string ID_Brake_DisconnectionTime {
            get {
                return ResourceManager.GetString("ID_Brake_DisconnectionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gravitational torque.
        /// </summary>
        public static string ID_Brake_GravitationalTorque {
            get {
                return ResourceManager.GetString("ID_Brake_GravitationalTorque", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The axis of the vertical payload that moves it with the highest acceleration.
        /// </summary>
        public static string ID_Brake_GravitationalTorque_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_GravitationalTorque_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum distance during delay.
        /// </summary>
        public static string ID_Brake_MaximumDistanceDuringDelay {
            get {
                return ResourceManager.GetString("ID_Brake_MaximumDistanceDuringDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An adjustment that is made if the expected payload deceleration in a differential motor with sequential brakes is negative: reserved distance for the stopping difference.
        /// </summary>
        public static string ID_Brake_MaximumDistanceDuringDelay_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_MaximumDistanceDuringDelay_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor speed at brake application.
        /// </summary>
        public static string ID_Brake_MotorSpeedAtBrakeApplication {
            get {
                return ResourceManager.GetString("ID_Brake_MotorSpeedAtBrakeApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payload deceleration.
        /// </summary>
        public static string ID_Brake_PayloadDeceleration {
            get {
                return ResourceManager.GetString("ID_Brake_PayloadDeceleration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power supply voltage.
        /// </summary>
        public static string ID_Brake_PowerSupplyVoltage {
            get {
                return ResourceManager.GetString("ID_Brake_PowerSupplyVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reversal distance.
        /// </summary>
        public static string ID_Brake_ReversalDistance {
            get {
                return ResourceManager.GetString("ID_Brake_ReversalDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance traveled against the payload before the axis comes to a standstill.
        /// </summary>
        public static string ID_Brake_ReversalDistance_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_ReversalDistance_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotor speed at brake activation.
        /// </summary>
        public static string ID_Brake_RotorSpeedAtBrakeActivation {
            get {
                return ResourceManager.GetString("ID_Brake_RotorSpeedAtBrakeActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speed of the axis: The maximum speed of the driving wheel axles, including adjustment, is used due to safety reasons for upside case and high drag torques.
        /// </summary>
        public static string ID_Brake_RotorSpeedAtBrakeActivation_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_RotorSpeedAtBrakeActivation_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speed of the axis: The maximum speed of the driving wheel axles, including adjustment, is used due to safety reasons for upside case and high drag torques.
        /// </summary>
        public static string ID_Brake_RotorSpeedAtStartOfBrakeDelay_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_RotorSpeedAtStartOfBrakeDelay_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotor speed at start of brake signal.
        /// </summary>
        public static string ID_Brake_RotorSpeedAtStartOfBrakeSignal {
            get {
                return ResourceManager.GetString("ID_Brake_RotorSpeedAtStartOfBrakeSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio between the static load torque and the braking torque.
        ///
        ///Load: The higher this ratio, the less torque the brake needs to provide.
        ///
        ///Motor: A ratio that is too low (below ~ 1.3) would exceed the brake’s service life.
        ///.
        /// </summary>
        public static string ID_Brake_SafetyFactor_Load_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_SafetyFactor_Load_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio between the static load torque and the braking torque.
        ///
        ///Load: The higher this ratio, the less torque the brake needs to provide.
        ///
        ///Motor: A ratio that is too low (below ~ 1.3) would exceed the brake’s service life.
        ///.
        /// </summary>
        public static string ID_Brake_SafetyFactor_Motor_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_SafetyFactor_Motor_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopping distance.
        /// </summary>
        public static string ID_Brake_StoppingDistance {
            get {
                return ResourceManager.GetString("ID_Brake_StoppingDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance from the trigger an alarm to the stop condition with voltage and the STO output active.
        /// </summary>
        public static string ID_Brake_StoppingDistance_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_StoppingDistance_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopping duration.
        /// </summary>
        public static string ID_Brake_StoppingDuration {
            get {
                return ResourceManager.GetString("ID_Brake_StoppingDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration from the trigger an alarm to the stop condition with voltage and the STO output active.
        /// </summary>
        public static string ID_Brake_StoppingDuration_Tooltip {
            get {
                return ResourceManager.GetString("ID_Brake_StoppingDuration_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes, with the Emergency+Yes degradation strategy.
        /// </summary>
        public static string ID_Brake_yes_Emergency {
            get {
                return ResourceManager.GetString("ID_Brake_yes_Emergency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes, without the Emergency+Yes degradation strategy.
        /// </summary>
        public static string ID_Brake_yes_WO_Emergency {
            get {
                return ResourceManager.GetString("ID_Brake_yes_WO_Emergency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake delay details.
        /// </summary>
        public static string ID_BrakeDelayDetails {
            get {
                return ResourceManager.GetString("ID_BrakeDelayDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake torque.
        /// </summary>
        public static string ID_BrakeTorque {
            get {
                return ResourceManager.GetString("ID_BrakeTorque", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake torque/max. static load torque.
        /// </summary>
        public static string ID_BrakeTorque_DividedBy_MaxStaticLoadTorque {
            get {
                return ResourceManager.GetString("ID_BrakeTorque_DividedBy_MaxStaticLoadTorque", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum brake torque.
        /// </summary>
        public static string ID_BrakeTorqueMax {
            get {
                return ResourceManager.GetString("ID_BrakeTorqueMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking/torsional moment of inertia.
        /// </summary>
        public static string ID_Braking_index {
            get {
                return ResourceManager.GetString("ID_Braking_index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum braking/torsional moment of inertia.
        /// </summary>
        public static string ID_Braking_max_index {
            get {
                return ResourceManager.GetString("ID_Braking_max_index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake.
        /// </summary>
        public static string ID_BrakingDetails {
            get {
                return ResourceManager.GetString("ID_BrakingDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking distance.
        /// </summary>
        public static string ID_BrakingDistance {
            get {
                return ResourceManager.GetString("ID_BrakingDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking energy.
        /// </summary>
        public static string ID_BrakingEnergy {
            get {
                return ResourceManager.GetString("ID_BrakingEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Traveling speed at the moment when the brake shuts down the motor function and current delivery.
        /// </summary>
        public static string ID_BrakingEnergy_Tooltip {
            get {
                return ResourceManager.GetString("ID_BrakingEnergy_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking Module.
        /// </summary>
        public static string ID_BrakingModule_OrderList {
            get {
                return ResourceManager.GetString("ID_BrakingModule_OrderList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peak braking power.
        /// </summary>
        public static string ID_BrakingModule_OrderList_PeakPower {
            get {
                return ResourceManager.GetString("ID_BrakingModule_OrderList_PeakPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to With integrated braking resistor.
        /// </summary>
        public static string ID_BrakingModule_OrderList_WithIntegratedBrakingResistor {
            get {
                return ResourceManager.GetString("ID_BrakingModule_OrderList_WithIntegratedBrakingResistor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Without integrated braking resistor.
        /// </summary>
        public static string ID_BrakingModule_OrderList_WithoutIntegratedBrakingResistor {
            get {
                return ResourceManager.GetString("ID_BrakingModule_OrderList_WithoutIntegratedBrakingResistor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The braking method is not regarded when calculating the braking energy.
        ///Moving loads should be braked as rapidly as possible.
        /// </summary>
        public static string ID_BrakingRequirementInfoText {
            get {
                return ResourceManager.GetString("ID_BrakingRequirementInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking requirements.
        /// </summary>
        public static string ID_BrakingRequirements {
            get {
                return ResourceManager.GetString("ID_BrakingRequirements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking resistor.
        /// </summary>
        public static string ID_BrakingResistor {
            get {
                return ResourceManager.GetString("ID_BrakingResistor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom resistance.
        /// </summary>
        public static string ID_BrakingResistor_Custom {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cycle duration (t_sp).
        /// </summary>
        public static string ID_BrakingResistor_CycleTime {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_CycleTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking resistor data.
        /// </summary>
        public static string ID_BrakingResistor_Data {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy utilization rate.
        /// </summary>
        public static string ID_BrakingResistor_EnergyUtilization {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_EnergyUtilization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The expected braking power is within the specified range for {0}. It is recommended to add the Smart Thermo Switch to the configured braking resistor for continuous monitoring of its energy and to protect it against overload. Using BOP20 with Smart Thermo Switch adapter is advised.
        /// </summary>
        public static string ID_BrakingResistor_InfoMessage {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_InfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load cycle duration.
        /// </summary>
        public static string ID_BrakingResistor_LoadCycleDuration {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_LoadCycleDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load duration (t_p).
        /// </summary>
        public static string ID_BrakingResistor_LoadDuration {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_LoadDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load duration.
        /// </summary>
        public static string ID_BrakingResistor_LoadDuration_Print {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_LoadDuration_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load mean regenerative power (P_eFG).
        /// </summary>
        public static string ID_BrakingResistor_LoadMeanRegenerativePower {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_LoadMeanRegenerativePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The mean braking power of the expected duty cycle.
        /// </summary>
        public static string ID_BrakingResistor_LoadMeanRegenerativePower_Tooltip {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_LoadMeanRegenerativePower_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load regenerative duty cycle (ED).
        /// </summary>
        public static string ID_BrakingResistor_LoadRegenerativeDutyCycle {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_LoadRegenerativeDutyCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proportion of regenerative load check duration within the duty cycle.
        /// </summary>
        public static string ID_BrakingResistor_LoadRegenerativeDutyCycle_Tooltip {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_LoadRegenerativeDutyCycle_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load maximum braking power.
        /// </summary>
        public static string ID_BrakingResistor_MaxBrakingPower {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_MaxBrakingPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. regenerative power (P_max).
        /// </summary>
        public static string ID_BrakingResistor_MaxBrakingPower_Print {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_MaxBrakingPower_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The highest expected braking power.
        /// </summary>
        public static string ID_BrakingResistor_MaxBrakingPower_Tooltip {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_MaxBrakingPower_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. braking power from {0}.
        /// </summary>
        public static string ID_BrakingResistor_MaxBrakingPower_Tooltip_Source_ElectricalBrake {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_MaxBrakingPower_Tooltip_Source_ElectricalBrake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. braking power from {0}.
        /// </summary>
        public static string ID_BrakingResistor_MaxBrakingPower_Tooltip_Source_MotionProfile {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_MaxBrakingPower_Tooltip_Source_MotionProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load mean braking power.
        /// </summary>
        public static string ID_BrakingResistor_MeanBrakingPower {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_MeanBrakingPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mean braking power (P_mean).
        /// </summary>
        public static string ID_BrakingResistor_MeanBrakingPower_Print {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_MeanBrakingPower_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resistance.
        /// </summary>
        public static string ID_BrakingResistor_OhmicResistance {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_OhmicResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake chopper.
        /// </summary>
        public static string ID_BrakingResistor_OrderList {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_OrderList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regenerative power.
        /// </summary>
        public static string ID_BrakingResistor_RegenerativePower_Title {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_RegenerativePower_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suitability.
        /// </summary>
        public static string ID_BrakingResistor_Suitability {
            get {
                return ResourceManager.GetString("ID_BrakingResistor_Suitability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking suitability check.
        /// </summary>
        public static string ID_BrakingSuitability {
            get {
                return ResourceManager.GetString("ID_BrakingSuitability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking time.
        /// </summary>
        public static string ID_BrakingTime {
            get {
                return ResourceManager.GetString("ID_BrakingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Braking torque at the gearbox.
        /// </summary>
        public static string ID_BrakingTorqueAtGearbox {
            get {
                return ResourceManager.GetString("ID_BrakingTorqueAtGearbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show all.
        /// </summary>
        public static string ID_Button_ShowAll {
            get {
                return ResourceManager.GetString("ID_Button_ShowAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show less.
        /// </summary>
        public static string ID_Button_ShowLess {
            get {
                return ResourceManager.GetString("ID_Button_ShowLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add cable.
        /// </summary>
        public static string ID_ButtonAddCable {
            get {
                return ResourceManager.GetString("ID_ButtonAddCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add combined cable.
        /// </summary>
        public static string ID_ButtonAddCombinedCable {
            get {
                return ResourceManager.GetString("ID_ButtonAddCombinedCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add combined cable with 1 cable.
        /// </summary>
        public static string ID_ButtonAddCombinedCable_1Cable_Format {
            get {
                return ResourceManager.GetString("ID_ButtonAddCombinedCable_1Cable_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add combined cable with 2 cables.
        /// </summary>
        public static string ID_ButtonAddCombinedCable_2Cable_Format {
            get {
                return ResourceManager.GetString("ID_ButtonAddCombinedCable_2Cable_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add combined cable with {0} cables.
        /// </summary>
        public static string ID_ButtonAddCombinedCable_3Cable_Format {
            get {
                return ResourceManager.GetString("ID_ButtonAddCombinedCable_3Cable_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By applicability with frequency converter.
        /// </summary>
        public static string ID_ByApplicabilityWithFreqConv {
            get {
                return ResourceManager.GetString("ID_ByApplicabilityWithFreqConv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By bearing, rolling, track, and guidance components.
        /// </summary>
        public static string ID_ByBearingRollingTrackGuide {
            get {
                return ResourceManager.GetString("ID_ByBearingRollingTrackGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By density.
        /// </summary>
        public static string ID_ByDensity {
            get {
                return ResourceManager.GetString("ID_ByDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By weight.
        /// </summary>
        public static string ID_ByMass {
            get {
                return ResourceManager.GetString("ID_ByMass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By motor series.
        /// </summary>
        public static string ID_ByMotorSeries {
            get {
                return ResourceManager.GetString("ID_ByMotorSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By gearbox and motor mass ratio.
        /// </summary>
        public static string ID_ByRatio_SlidingMass {
            get {
                return ResourceManager.GetString("ID_ByRatio_SlidingMass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cabinet bushing [M12].
        /// </summary>
        public static string ID_CabinetBushingM12 {
            get {
                return ResourceManager.GetString("ID_CabinetBushingM12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cabinet bushing [RJ45].
        /// </summary>
        public static string ID_CabinetBushingRj45 {
            get {
                return ResourceManager.GetString("ID_CabinetBushingRj45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control cabinet side.
        /// </summary>
        public static string ID_CabinetSide {
            get {
                return ResourceManager.GetString("ID_CabinetSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control cabinet.
        /// </summary>
        public static string ID_CabinetUnit {
            get {
                return ResourceManager.GetString("ID_CabinetUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control cabinet wall.
        /// </summary>
        public static string ID_CabinetWall {
            get {
                return ResourceManager.GetString("ID_CabinetWall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control cabinet with wall routing.
        /// </summary>
        public static string ID_CabinetWallRouting {
            get {
                return ResourceManager.GetString("ID_CabinetWallRouting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable.
        /// </summary>
        public static string ID_Cable {
            get {
                return ResourceManager.GetString("ID_Cable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string ID_Cable_ConnectionCheck_Unknown {
            get {
                return ResourceManager.GetString("ID_Cable_ConnectionCheck_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string ID_Cable_CurrentCheck_Unknown {
            get {
                return ResourceManager.GetString("ID_Cable_CurrentCheck_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string ID_Cable_EncoderInterfaceCheck_Unknown {
            get {
                return ResourceManager.GetString("ID_Cable_EncoderInterfaceCheck_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string ID_Cable_InDbCheck_Unknown {
            get {
                return ResourceManager.GetString("ID_Cable_InDbCheck_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string ID_Cable_LengthCheck_Unknown {
            get {
                return ResourceManager.GetString("ID_Cable_LengthCheck_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string ID_Cable_SuitabilityCheck_Unknown {
            get {
                return ResourceManager.GetString("ID_Cable_SuitabilityCheck_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable connections are missing!.
        /// </summary>
        public static string ID_CableConnectionsAreMissing {
            get {
                return ResourceManager.GetString("ID_CableConnectionsAreMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake.
        /// </summary>
        public static string ID_CableConnectionType_Brake {
            get {
                return ResourceManager.GetString("ID_CableConnectionType_Brake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMS1.
        /// </summary>
        public static string ID_CableConnectionType_Dms1 {
            get {
                return ResourceManager.GetString("ID_CableConnectionType_Dms1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMS2.
        /// </summary>
        public static string ID_CableConnectionType_Dms2 {
            get {
                return ResourceManager.GetString("ID_CableConnectionType_Dms2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DQ.
        /// </summary>
        public static string ID_CableConnectionType_DQ {
            get {
                return ResourceManager.GetString("ID_CableConnectionType_DQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power.
        /// </summary>
        public static string ID_CableConnectionType_Power {
            get {
                return ResourceManager.GetString("ID_CableConnectionType_Power", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signal.
        /// </summary>
        public static string ID_CableConnectionType_Signal {
            get {
                return ResourceManager.GetString("ID_CableConnectionType_Signal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        public static string ID_CableConnectionType_Temp {
            get {
                return ResourceManager.GetString("ID_CableConnectionType_Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1+$ (6 pin) 1+$ (4 pin).
        /// </summary>
        public static string ID_CableConnectorInfo_Format {
            get {
                return ResourceManager.GetString("ID_CableConnectorInfo_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1+$ (4 pin) M8 clamp.
        /// </summary>
        public static string ID_CableConnectorInfo_Format4ClampsAndScrewStuds {
            get {
                return ResourceManager.GetString("ID_CableConnectorInfo_Format4ClampsAndScrewStuds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable description.
        /// </summary>
        public static string ID_CableDescriptionOrdernumber {
            get {
                return ResourceManager.GetString("ID_CableDescriptionOrdernumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable environment.
        /// </summary>
        public static string ID_CableEnvironment {
            get {
                return ResourceManager.GetString("ID_CableEnvironment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection with multiple cables is not supported.
        /// </summary>
        public static string ID_CableError_Connection {
            get {
                return ResourceManager.GetString("ID_CableError_Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total current of cables (Ia) exceeds {0} A.
        /// </summary>
        public static string ID_CableError_Current {
            get {
                return ResourceManager.GetString("ID_CableError_Current", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DQ is not supported.
        /// </summary>
        public static string ID_CableError_DqNotSupported {
            get {
                return ResourceManager.GetString("ID_CableError_DqNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connections DQ + EnDat must be combined.
        /// </summary>
        public static string ID_CableError_DriveCliqEncoderAllowed {
            get {
                return ResourceManager.GetString("ID_CableError_DriveCliqEncoderAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encoder interface is not supported.
        /// </summary>
        public static string ID_CableError_EncoderInterfaceNotSupported {
            get {
                return ResourceManager.GetString("ID_CableError_EncoderInterfaceNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max length reached.
        /// </summary>
        public static string ID_CableError_Length {
            get {
                return ResourceManager.GetString("ID_CableError_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config is not supported.  Too many SMC/SME 20/25 for {0}.
        /// </summary>
        public static string ID_CableError_MaxDqCount {
            get {
                return ResourceManager.GetString("ID_CableError_MaxDqCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config is not supported.  Too many SMC/SME 20/25/120/125/130 for {0}.
        /// </summary>
        public static string ID_CableError_MaxEncoderCount {
            get {
                return ResourceManager.GetString("ID_CableError_MaxEncoderCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config is not supported.  Too many SMC/SME 20/25/120/125/130 for axis {0}.
        /// </summary>
        public static string ID_CableError_MaxEncoderCountPerAxis {
            get {
                return ResourceManager.GetString("ID_CableError_MaxEncoderCountPerAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brake cable is missing for {0}.
        /// </summary>
        public static string ID_CableError_Missing_BrakeCable {
            get {
                return ResourceManager.GetString("ID_CableError_Missing_BrakeCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power cable is missing for {0}.
        /// </summary>
        public static string ID_CableError_Missing_PowerCable {
            get {
                return ResourceManager.GetString("ID_CableError_Missing_PowerCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encoder cable is missing for {0}.
        /// </summary>
        public static string ID_CableError_Missing_SignalCable {
            get {
                return ResourceManager.GetString("ID_CableError_Missing_SignalCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature cable is missing for {0}.
        /// </summary>
        public static string ID_CableError_Missing_TemperatureCable {
            get {
                return ResourceManager.GetString("ID_CableError_Missing_TemperatureCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple use of cable interface.
        /// </summary>
        public static string ID_CableError_MultipleUsageOfInterface {
            get {
                return ResourceManager.GetString("ID_CableError_MultipleUsageOfInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable is not in database.
        /// </summary>
        public static string ID_CableError_NotInDb {
            get {
                return ResourceManager.GetString("ID_CableError_NotInDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable suitability check failed.
        /// </summary>
        public static string ID_CableError_Suitability {
            get {
                return ResourceManager.GetString("ID_CableError_Suitability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total sum of cables (sum ((5 + 28) * s42 + 20 * s21)) exceeds 40 slots.
        /// </summary>
        public static string ID_CableError_UsageSmc40Slots {
            get {
                return ResourceManager.GetString("ID_CableError_UsageSmc40Slots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For 120/125/130 encoders, maximum 1 SMC/SME 20/25 per axis.
        /// </summary>
        public static string ID_CableHint_MaxEncoderPerAxis {
            get {
                return ResourceManager.GetString("ID_CableHint_MaxEncoderPerAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Config is not supported.  Too many SMC/SME 20/25 for entire drive system (axes + infeeds).
        /// </summary>
        public static string ID_CableInfo_TooManySmc40 {
            get {
                return ResourceManager.GetString("ID_CableInfo_TooManySmc40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable overview.
        /// </summary>
        public static string ID_CableOverview {
            get {
                return ResourceManager.GetString("ID_CableOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable Overview: {0}.
        /// </summary>
        public static string ID_CableOverview_DriveSystem {
            get {
                return ResourceManager.GetString("ID_CableOverview_DriveSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cables.
        /// </summary>
        public static string ID_Cables {
            get {
                return ResourceManager.GetString("ID_Cables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable segmentation.
        /// </summary>
        public static string ID_CableSegmentation {
            get {
                return ResourceManager.GetString("ID_CableSegmentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adapter basic unit.
        /// </summary>
        public static string ID_CableSegmentationAdapterBasic {
            get {
                return ResourceManager.GetString("ID_CableSegmentationAdapterBasic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One extension.
        /// </summary>
        public static string ID_CableSegmentationAdapterBasicOneExtension {
            get {
                return ResourceManager.GetString("ID_CableSegmentationAdapterBasicOneExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Three extensions.
        /// </summary>
        public static string ID_CableSegmentationAdapterBasicThreeExtensions {
            get {
                return ResourceManager.GetString("ID_CableSegmentationAdapterBasicThreeExtensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Two extensions.
        /// </summary>
        public static string ID_CableSegmentationAdapterBasicTwoExtensions {
            get {
                return ResourceManager.GetString("ID_CableSegmentationAdapterBasicTwoExtensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic unit.
        /// </summary>
        public static string ID_CableSegmentationBasicCable {
            get {
                return ResourceManager.GetString("ID_CableSegmentationBasicCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Four extensions.
        /// </summary>
        public static string ID_CableSegmentationFourExtensions {
            get {
                return ResourceManager.GetString("ID_CableSegmentationFourExtensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No cable.
        /// </summary>
        public static string ID_CableSegmentationNoCable {
            get {
                return ResourceManager.GetString("ID_CableSegmentationNoCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One extension.
        /// </summary>
        public static string ID_CableSegmentationOneExtension {
            get {
                return ResourceManager.GetString("ID_CableSegmentationOneExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Three extensions.
        /// </summary>
        public static string ID_CableSegmentationThreeExtensions {
            get {
                return ResourceManager.GetString("ID_CableSegmentationThreeExtensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Two extensions.
        /// </summary>
        public static string ID_CableSegmentationTwoExtensions {
            get {
                return ResourceManager.GetString("ID_CableSegmentationTwoExtensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection of cables.
        /// </summary>
        public static string ID_CableSelection {
            get {
                return ResourceManager.GetString("ID_CableSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable solutions.
        /// </summary>
        public static string ID_CableSolutions {
            get {
                return ResourceManager.GetString("ID_CableSolutions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string ID_CableSource {
            get {
                return ResourceManager.GetString("ID_CableSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable connectors are not part of the delivery.
        /// </summary>
        public static string ID_CableTailHint {
            get {
                return ResourceManager.GetString("ID_CableTailHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target.
        /// </summary>
        public static string ID_CableTarget {
            get {
                return ResourceManager.GetString("ID_CableTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        public static string ID_CableTypeTemperature {
            get {
                return ResourceManager.GetString("ID_CableTypeTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated traversing distance.
        /// </summary>
        public static string ID_CalculatedTraversingDistance {
            get {
                return ResourceManager.GetString("ID_CalculatedTraversingDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cable capacity.
        /// </summary>
        public static string ID_Cap_Cable {
            get {
                return ResourceManager.GetString("ID_Cap_Cable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to F.
        /// </summary>
        public static string ID_Capacity_F {
            get {
                return ResourceManager.GetString("ID_Capacity_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kF.
        /// </summary>
        public static string ID_Capacity_kF {
            get {
                return ResourceManager.GetString("ID_Capacity_kF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to mF.
        /// </summary>
        public static string ID_Capacity_mF {
            get {
                return ResourceManager.GetString("ID_Capacity_mF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to μF.
        /// </summary>
        public static string ID_Capacity_MicroFarad {
            get {
                return ResourceManager.GetString("ID_Capacity_MicroFarad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to nF.
        /// </summary>
        public static string ID_Capacity_nF {
            get {
                return ResourceManager.GetString("ID_Capacity_nF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to pF.
        /// </summary>
        public static string ID_Capacity_pF {
            get {
                return ResourceManager.GetString("ID_Capacity_pF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catalog.
        /// </summary>
        public static string ID_Catalog {
            get {
                return ResourceManager.GetString("ID_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catalog entry.
        /// </summary>
        public static string ID_CatalogEntryDescription {
            get {
                return ResourceManager.GetString("ID_CatalogEntryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catalog entry text.
        /// </summary>
        public static string ID_CatalogEntryText {
            get {
                return ResourceManager.GetString("ID_CatalogEntryText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catalog rated power.
        /// </summary>
        public static string ID_CatalogRatedPower {
            get {
                return ResourceManager.GetString("ID_CatalogRatedPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power from catalog (P_Katalog).
        /// </summary>
        public static string ID_CatalogRatedPowerPrint {
            get {
                return ResourceManager.GetString("ID_CatalogRatedPowerPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cat.
        /// </summary>
        public static string ID_CatalogSmall {
            get {
                return ResourceManager.GetString("ID_CatalogSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Category.
        /// </summary>
        public static string ID_Category {
            get {
                return ResourceManager.GetString("ID_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The chosen SIMOTION variant is not supported by the drive system created with SIZER.
        ///Do you wish to change to the equivalent SIMOTION variant for drive system operation on CPU 1510SP-1 PN?.
        /// </summary>
        public static string ID_CE_NonspecificCpuOrControllerMessage {
            get {
                return ResourceManager.GetString("ID_CE_NonspecificCpuOrControllerMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variant not supported.
        /// </summary>
        public static string ID_CE_NonspecificCpuOrControllerTitle {
            get {
                return ResourceManager.GetString("ID_CE_NonspecificCpuOrControllerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The controller supports {0} control units for drive configuration.
        ///Please reduce the number of control units in your drive configuration..
        /// </summary>
        public static string ID_CE_ValidationMaxControlUnitsMessage {
            get {
                return ResourceManager.GetString("ID_CE_ValidationMaxControlUnitsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} control units are not supported.
        ///Please reduce the number of control units in your drive line-up..
        /// </summary>
        public static string ID_CE_ValidationMaxControlUnitsMessage_NotSupported {
            get {
                return ResourceManager.GetString("ID_CE_ValidationMaxControlUnitsMessage_NotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The maximum number of control units you can configure.
        /// </summary>
        public static string ID_CE_ValidationMaxControlUnitsTitle {
            get {
                return ResourceManager.GetString("ID_CE_ValidationMaxControlUnitsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The controller supports {0} active line modules, motor modules and (P-) active line modules for drive configuration.
        ///Please reduce the number of these modules in your drive configuration..
        /// </summary>
        public static string ID_CE_ValidationMaxNxModulesMessage {
            get {
                return ResourceManager.GetString("ID_CE_ValidationMaxNxModulesMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The maximum number of active line modules, motor modules and (P-) active line modules you can configure.
        /// </summary>
        public static string ID_CE_ValidationMaxNxModulesTitle {
            get {
                return ResourceManager.GetString("ID_CE_ValidationMaxNxModulesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active line modules, motor modules and (P-) active line modules are not supported.
        ///Please reduce the number of these modules in your drive line-up..
        /// </summary>
        public static string ID_CE_ValidationNxModulesNotSupported {
            get {
                return ResourceManager.GetString("ID_CE_ValidationNxModulesNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center of mass i.
        /// </summary>
        public static string ID_CenterofMass {
            get {
                return ResourceManager.GetString("ID_CenterofMass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cCC + CEL.
        /// </summary>
        public static string ID_CertCCC_CEL {
            get {
                return ResourceManager.GetString("ID_CertCCC_CEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CCC + CE.
        /// </summary>
        public static string ID_CertCCC_CEL_Short {
            get {
                return ResourceManager.GetString("ID_CertCCC_CEL_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CE.
        /// </summary>
        public static string ID_CertCE {
            get {
                return ResourceManager.GetString("ID_CertCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CE.
        /// </summary>
        public static string ID_CertCE_Short {
            get {
                return ResourceManager.GetString("ID_CertCE_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EAC.
        /// </summary>
        public static string ID_CertEAC {
            get {
                return ResourceManager.GetString("ID_CertEAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EAC.
        /// </summary>
        public static string ID_CertEAC_Short {
            get {
                return ResourceManager.GetString("ID_CertEAC_Short", resourceCulture);
            }
        }
    }
}
