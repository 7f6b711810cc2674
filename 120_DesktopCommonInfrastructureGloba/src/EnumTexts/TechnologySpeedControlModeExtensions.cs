/*
 * Maps a TechnologySpeedControlMode value to the text id for its label. The three encoder-based
 * modes share one id. Frequency-controlled and sensorless each have their own id, and any other
 * value returns an empty string.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class TechnologySpeedControlModeExtensions
    {
        public static string GetTextId(this TechnologySpeedControlMode controlMode)
        {
            // The empty start value is what comes back for a mode with no case.
            var result = "";
            switch (controlMode)
            {
                case TechnologySpeedControlMode.FrequencyControlled:
                    {
                        // The id is spelled "FreqencyControl", so the resource key must match this
                        // exact string.
                        result = "ID_Technology_SpeedControl_FreqencyControl";
                        break;
                    }
                case TechnologySpeedControlMode.SensorlessSpeedControl:
                    {
                        result = "ID_Technology_SpeedControl_Sensorless";
                        break;
                    }
                // The generic, vector and servo encoder modes fall through to one shared label, so
                // the label does not tell them apart.
                case TechnologySpeedControlMode.SpeedControlWithEncoder:
                case TechnologySpeedControlMode.SpeedControlWithEncoderVector:
                case TechnologySpeedControlMode.SpeedControlWithEncoderServo:
                    {
                        result = "ID_Technology_SpeedControl_SpeedEncoder";
                        break;
                    }
            }

            return result;
        }
    }
}
