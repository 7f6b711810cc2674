/*
 * Bundles the motor-side results a converter dimensioning step works from: calculated voltages,
 * motor currents, the speed control mode and maximum speed data. All four are set once in the
 * constructor and are read-only afterwards. Clone deep-copies the three nested objects, and Equals
 * and GetHashCode compare by content, so two separately built instances with the same contents
 * count as equal.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class CalculatedMotorData : EqualityComparerBase<CalculatedMotorData>, ICloneable<CalculatedMotorData>
    {
        public CalculatedVoltages CalculatedVoltages { get; }

        public MotorCurrentsForConverterDimensioning MotorCurrents { get; }
        
        public TechnologySpeedControlMode SpeedControlMode { get; }
        
        public MotorMaxSpeedDataForConverterDimensioning MotorMaxSpeed { get; }
        
        public CalculatedMotorData(CalculatedVoltages calculatedVoltages, 
            MotorCurrentsForConverterDimensioning motorCurrents, 
            TechnologySpeedControlMode speedControlMode,
            MotorMaxSpeedDataForConverterDimensioning motorMaxSpeed)
        {
            CalculatedVoltages = calculatedVoltages;
            MotorCurrents = motorCurrents;
            SpeedControlMode = speedControlMode;
            MotorMaxSpeed = motorMaxSpeed;
        }
        
        /// <summary>
        /// Each nested object is cloned through its own Clone, and a null one stays null because of
        /// the ?. operator; the enum is a value and is copied as is.
        /// </summary>
        public CalculatedMotorData Clone()
        {
            return new CalculatedMotorData(CalculatedVoltages?.Clone(), MotorCurrents?.Clone(),
                SpeedControlMode, MotorMaxSpeed?.Clone());
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // The type must match; the nested objects go through ObjectExtensions.ObjectsEqual and
            // the enum through ==, and the first mismatch ends the check.
            return obj is CalculatedMotorData m
                   && ObjectExtensions.ObjectsEqual(CalculatedVoltages, m.CalculatedVoltages)
                   && ObjectExtensions.ObjectsEqual(MotorCurrents, m.MotorCurrents)
                   && SpeedControlMode == m.SpeedControlMode
                   && ObjectExtensions.ObjectsEqual(MotorMaxSpeed, m.MotorMaxSpeed);
        }
        
        public override int GetHashCode() =>
            HashCode.Combine(CalculatedVoltages, MotorCurrents, SpeedControlMode, MotorMaxSpeed);

    }
}
