/*
 * Holds one immutable comparison between the current a 24 V supply must deliver and what it
 * actually delivers. The comparison covers the network consumption, reserve and concurrency factor
 * behind the target.
 */
namespace Cyravex.Business.SelectionTool.Specific.Dc24Volt
{
    public class PowerSupplyConsumptionData
    {
        public PowerSupplyConsumptionData
        (
            string name,
            double networkCurrentConsumption,
            double loadCurrentReserve,
            int concurrencyFactor,
            double targetConsumption,
            double actualConsumption,
            bool canCalculateLoadCurrent)
        {
            Name = name;
            NetworkCurrentConsumption = networkCurrentConsumption;
            LoadCurrentReserve = loadCurrentReserve;
            ConcurrencyFactor = concurrencyFactor;
            TargetConsumption = targetConsumption;
            ActualConsumption = actualConsumption;
            // Positive means the supply exceeds the target. For example, an actual of 10 A against
            // a target of 9 A gives 1 A. A NaN actual consumption makes this NaN.
            Difference = (actualConsumption - TargetConsumption);
            CanCalculateLoadCurrent = canCalculateLoadCurrent;
        }

        public double ActualConsumption { get; }

        /// <summary>
        /// Taken from the network's validity flag for this consumption, not derived from the other
        /// values.
        /// </summary>
        public bool CanCalculateLoadCurrent { get; }

        public int ConcurrencyFactor { get; }

        public double Difference { get; }

        public double LoadCurrentReserve { get; }

        public string Name { get; }

        public double NetworkCurrentConsumption { get; }

        public double TargetConsumption { get; }
    }
}
