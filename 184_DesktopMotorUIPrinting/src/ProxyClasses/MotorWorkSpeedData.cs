/*
 * Collects the minimum and required output frequencies and the field weakening factor for
 * printing. It can be filled from rotary or linear motor dimensioning data. A null source leaves
 * every value null.
 */
namespace Desktop.Motor.UI.Printing.ProxyClasses
{
    public class MotorWorkSpeedData
    {
        public double? MinWorkSpeedFrequency { get; set; }

        public double? MaxWorkSpeedFrequency { get; set; }

        public double? FieldWeakeningFactor { get; set; }


        #region Constructor

        public MotorWorkSpeedData(Shared.Motor.DomainModel.MotorCompleteDimensioningData dimensioningData)
		{
            MinWorkSpeedFrequency = dimensioningData?.MinimumOutputFrequency;
            MaxWorkSpeedFrequency = dimensioningData?.RequiredOutputFrequency;
            FieldWeakeningFactor = dimensioningData?.FieldWeakeningFactor;
        }

        /// <summary>
        /// Linear motor data supplies only the two frequencies; the field weakening factor is
        /// always set to null here.
        /// </summary>
        public MotorWorkSpeedData(Shared.Motor.DomainModel.LinearMotor.LinearMotorCompleteDimensioningData dimensioningData)
        {
            MinWorkSpeedFrequency = dimensioningData?.MinimumOutputFrequency;
            MaxWorkSpeedFrequency = dimensioningData?.RequiredOutputFrequency;
            FieldWeakeningFactor = null;
        }

        #endregion
    }
}
