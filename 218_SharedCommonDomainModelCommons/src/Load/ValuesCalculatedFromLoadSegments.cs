namespace Shared.Common.DomainModel.Commons.Load
{
    /// <summary>
    /// Can be used together with a collection of LoadSegments to calculate effectiveTorque and averageSpeed.
    /// </summary>
    public class ValuesCalculatedFromLoadSegments
    {
        /// <summary>
        /// Gets value of EffectiveTorque.
        /// </summary>
        public double EffectiveTorque { get; }

        /// <summary>
        /// Gets value of AverageSpeed.
        /// </summary>
        public double AverageSpeed { get; }

        /// <summary>
        /// Holds results only; both values are stored exactly as given, and nothing here checks
        /// them against each other or against any segments.
        /// </summary>
        public ValuesCalculatedFromLoadSegments(double effectiveTorque, double averageSpeed)
        {
            EffectiveTorque = effectiveTorque;
            AverageSpeed = averageSpeed;
        }
    }
}
