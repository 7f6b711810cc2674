/*
 * Copies the inertia ratio, internal, motor and external (load) inertia from complete dimensioning
 * data into nullable values for printing. When the data object is null, the null-conditional
 * chains leave all four properties null.
 */
namespace Desktop.Motor.UI.Printing.ProxyClasses
{
    public class MotorInertiaData
    {
        public double? LoadInertia { get; set; }

        public double? SumOfMotorInertia { get; set; }

        public double? MotorInertia { get; set; }

        public double? InertiaRatio { get; set; }

        #region Constructor

        public MotorInertiaData(Shared.Motor.DomainModel.MotorCompleteDimensioningData dimensioningData)
        {
            InertiaRatio = dimensioningData?.DimensioningResults?.InertiaRatio;
            SumOfMotorInertia = dimensioningData?.SumOfInternalInertia.Value;
            MotorInertia = dimensioningData?.MotorInertia.Value;
            LoadInertia = dimensioningData?.DimensioningResults?.SumOfExternalInertia;
        }

        #endregion
    }
}
