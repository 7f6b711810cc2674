/*
 * Works out which unit groups, default display units, label keys and tooltip keys a mechanical
 * motion setup uses, with one flag choosing between a linear and a rotary set. The constructor
 * calls Fill, which sets the unit groups first, then resolves default units, then assigns fixed
 * label and tooltip keys, and last looks up display text for six of the default units. That last
 * step reads the default units set earlier, so it must stay after them. Every setter is internal,
 * so code outside the assembly can only read the results.
 */
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Load.Infrastructure.MechanicalSystems
{
    public class DefaultUnits4Mechanics
    {
        /// <summary>
        /// Created per instance from its factory; Fill asks it for the UI default unit of a group.
        /// </summary>
        private readonly IUnitGroupInfo _unitGroupInfo = Siemens.Sizer.UnitHandling.UnitGroupInfoFactory.MakeUnitGroupInfo();
        /// <summary>
        /// Created per instance; Fill uses it only to turn default units into their display text.
        /// </summary>
        private readonly IUnitGlobalization _unitGlobalization = Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Power, torque and load speed get the same unit in both modes, while the other six switch
        /// with the linear flag.
        /// </summary>
        public UnitId DefaultDistanceUnit { get; internal set; }
        public UnitId DefaultMaxVelocityUnit { get; internal set; }
        public UnitId DefaultAccelerationUnit { get; internal set; }
        public UnitId DefaultDecelerationUnit { get; internal set; }
        public UnitId DefaultPositionUnit { get; internal set; }
        public UnitId DefaultJerkUnit { get; internal set; }
        public UnitId DefaultPowerUnit { get; internal set; }
        public UnitId DefaultTorqueUnit { get; internal set; }
        public UnitId DefaultLoadSpeedUnit { get; internal set; }


        /// <summary>
        /// Filled with the text GetUnitText returns for the matching default unit; power, torque
        /// and load speed have no such entry.
        /// </summary>
        public string DefaultDistanceUnitTextId { get; internal set; }
        public string DefaultMaxVelocityUnitTextId { get; internal set; }
        public string DefaultAccelerationUnitTextId { get; internal set; }
        public string DefaultDecelerationUnitTextId { get; internal set; }
        public string DefaultPositionUnitTextId { get; internal set; }
        public string DefaultJerkUnitTextId { get; internal set;}

        /// <summary>
        /// Distance and position share one group in each mode, and deceleration has no group of its
        /// own here.
        /// </summary>
        public UnitGroupId DistanceUnitGroup { get; internal set; }
        public UnitGroupId VelocityUnitGroup { get; internal set; }
        public UnitGroupId AccelerationUnitGroup { get; internal set; }
        public UnitGroupId PositionUnitGroup { get; internal set; }
        public UnitGroupId JerkUnitGroup { get; internal set; }
        
        /// <summary>
        /// Label keys are fixed strings per mode; distance and position share a key when linear but
        /// not when rotary, and deceleration reuses the acceleration key.
        /// </summary>
        public string DistanceUnitTextId { get; internal set; }
        public string PositionUnitTextId { get; internal set; }
        public string VelocityUnitTextId { get; internal set; }
        public string AccelerationUnitTextId { get; internal set; }
        public string DecelerationUnitTextId { get; internal set; }
        public string JerkUnitTextId { get; internal set; }

        /// <summary>
        /// Jerk keeps the same tooltip key in both modes.
        /// </summary>
        public string DistanceUnitTooltipId { get; internal set; }
        public string VelocityUnitTooltipId { get; internal set; }
        public string AccelerationUnitTooltipId { get; internal set; }
        public string DecelerationUnitTooltipId { get; internal set; }
        public string JerkUnitTooltipId { get; internal set; }
        

        /// <summary>
        /// With no argument this gives the length-based set, while passing false gives the
        /// angle-based set.
        /// </summary>
        public DefaultUnits4Mechanics(bool isLinear = true)
        {
            Fill(isLinear);
        }


        private void Fill(bool isLinear)
        {
            // Each ternary picks the linear group when isLinear is true and the angular group
            // otherwise.
            DistanceUnitGroup = isLinear ? UnitGroupId.Length_U_1_d1_e1_k1 : UnitGroupId.Angle_U_n1;
            VelocityUnitGroup = isLinear ? UnitGroupId.Velocity_U_1_d0_e1_k1 : UnitGroupId.AngularVelocity_U_n0;
            AccelerationUnitGroup = isLinear ? UnitGroupId.Acceleration_U_1_d0_e2_k1 : UnitGroupId.AngularAcceleration_U_n2;
            PositionUnitGroup = isLinear ? UnitGroupId.Length_U_1_d1_e1_k1 : UnitGroupId.Angle_U_n1;
            JerkUnitGroup = isLinear ? UnitGroupId.Yank_U_1_d0_e3_k1 : UnitGroupId.AngularJerk_U_n3;

            // Power and torque ask the service for its UI default whatever the flag is, and load
            // speed is fixed to revolutions per minute.
            DefaultPowerUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Power_U_1_d2_e3_k1);
            DefaultTorqueUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque_U_1_d2_e2_k1);
            DefaultLoadSpeedUnit = UnitId.RevolutionsPerMinute;
            // In rotary mode distance and position are set straight to Revolutions instead of
            // being asked from the service for the angle group.
            DefaultDistanceUnit = isLinear ? _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length_U_1_d1_e1_k1) : UnitId.Revolutions;
            DefaultMaxVelocityUnit = isLinear ? _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Velocity_U_1_d0_e1_k1) : _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularVelocity_U_n0);
            DefaultAccelerationUnit = isLinear ? _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration_U_1_d0_e2_k1) : _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration_U_n2);
            // Deceleration asks for the same group as acceleration, so both always resolve to the
            // same unit.
            DefaultDecelerationUnit = isLinear ? _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration_U_1_d0_e2_k1) : _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration_U_n2);
            DefaultPositionUnit = isLinear ? _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length_U_1_d1_e1_k1) : UnitId.Revolutions;
            DefaultJerkUnit = isLinear ? _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Yank_U_1_d0_e3_k1) : _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularJerk_U_n3);

            DistanceUnitTextId = isLinear ? "ID_Distance" : "ID_Delta_Angle";
            PositionUnitTextId = isLinear ? "ID_Distance" : "ID_Angle";
            VelocityUnitTextId = isLinear ? "ID_Velocity_v" : "ID_Angular_Velocity";
            AccelerationUnitTextId = isLinear ? "ID_Acceleration" : "ID_Angular_Acceleration";
            DecelerationUnitTextId = isLinear ? "ID_Acceleration" : "ID_Angular_Acceleration";
            JerkUnitTextId = isLinear ? "ID_Jerk" : "ID_Angular_Jerk";

            DistanceUnitTooltipId = isLinear ? "ID_MotionProfile_Distance" : "ID_Angle_Tooltip";
            VelocityUnitTooltipId = isLinear ? "ID_MotionProfile_MaxVelocity" : "ID_Angular_Velocity_Tooltip";
            AccelerationUnitTooltipId = isLinear ? "ID_MotionProfile_Acceleration" : "ID_Angular_Acceleration_Tooltip";
            DecelerationUnitTooltipId = isLinear ? "ID_MotionProfile_Deceleration" : "ID_Angular_Deceleration_Tooltip";
            JerkUnitTooltipId = "ID_MotionProfile_Jerk";


            // Must run after the default units are assigned above; moved earlier, GetUnitText
            // would receive UnitId values that Fill has not set yet.
            DefaultJerkUnitTextId = _unitGlobalization.GetUnitText(DefaultJerkUnit);
            DefaultDistanceUnitTextId = _unitGlobalization.GetUnitText(DefaultDistanceUnit);
            DefaultMaxVelocityUnitTextId = _unitGlobalization.GetUnitText(DefaultMaxVelocityUnit);
            DefaultAccelerationUnitTextId = _unitGlobalization.GetUnitText(DefaultAccelerationUnit);
            DefaultDecelerationUnitTextId = _unitGlobalization.GetUnitText(DefaultDecelerationUnit);
            DefaultPositionUnitTextId = _unitGlobalization.GetUnitText(DefaultPositionUnit);
        }
    }
}
