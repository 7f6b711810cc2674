/*
 * Builds a flat list of torque/speed/power points from a load characteristic and picks out its
 * extremes. CreateFromLoadCharacteristicData rejects null, empty or invalid input. It turns the
 * main curve (unless the type is OnlyLoadPoints) and every additional load point into data points.
 * It then hands the list to CreateLoadCharacteristicMaxValues, which selects the highest-torque
 * point, the highest-speed point and the largest power. Missing input values enter the list as 0.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;

namespace Shared.Load.DomainServices.LoadCharacteristic
{
    public class LoadCharacteristicMaxValues
    {
        /// <summary>
        /// Points in the order they were built: the curve points first, then a base/overload pair
        /// for each additional load point.
        /// </summary>
        public IReadOnlyList<LoadCharacteristicDataPoint> LoadPoints { get; }
        /// <summary>
        /// First point of LoadPoints with the largest torque; null when LoadPoints is empty.
        /// </summary>
        public LoadCharacteristicDataPoint AbsMaxTorquePoint { get; }
        public LoadCharacteristicDataPoint AbsMaxSpeedPoint { get; }
        /// <summary>
        /// Largest Power among LoadPoints, or 0 when there are none.
        /// </summary>
        public double MaximumPower { get; }

        public LoadCharacteristicMaxValues(IReadOnlyList<LoadCharacteristicDataPoint> loadPoints, LoadCharacteristicDataPoint absMaxTorquePoint, LoadCharacteristicDataPoint absMaxSpeedPoint, double maximumPower)
        {
            LoadPoints = loadPoints;
            AbsMaxTorquePoint = absMaxTorquePoint;
            AbsMaxSpeedPoint = absMaxSpeedPoint;
            MaximumPower = maximumPower;
        }

        public static LoadCharacteristicMaxValues? CreateFromLoadCharacteristicData(LoadCharacteristicData loadCharacteristicData)
        {
            // Returns null rather than a zero-filled result, so callers get no max-values object
            // for unusable data.
            if (loadCharacteristicData == null || loadCharacteristicData.IsEmpty || !loadCharacteristicData.IsValid)
            {
                return null;
            }

            List<LoadCharacteristicDataPoint> loadPoints = new List<LoadCharacteristicDataPoint>();

            if (loadCharacteristicData.CharacteristicType != Common.DomainModel.Commons.Enums.CharacteristicType.OnlyLoadPoints)
            {
                // The base point pairs the base torque and power with MaxLoadSpeed; each missing
                // value counts as 0.
                loadPoints.Add(new LoadCharacteristicDataPoint(loadCharacteristicData.BaseLoadTorque.Value ?? 0, loadCharacteristicData.MaxLoadSpeed.Value ?? 0, loadCharacteristicData.BaseLoadPower.Value ?? 0));

                if (loadCharacteristicData.CharacteristicType == Common.DomainModel.Commons.Enums.CharacteristicType.ConstantPower)
                {
                    // Only ConstantPower adds the corner point, so that type yields three curve
                    // points and the other curve types two.
                    loadPoints.Add(new LoadCharacteristicDataPoint(loadCharacteristicData.OverloadTorqueAtCornerLoadSpeed.Value ?? 0, loadCharacteristicData.CornerLoadSpeed.Value ?? 0, loadCharacteristicData.OverloadPowerAtCornerLoadSpeed.Value ?? 0));
                }
                loadPoints.Add(new LoadCharacteristicDataPoint(loadCharacteristicData.OverloadTorqueAtMaxLoadSpeed.Value ?? 0, loadCharacteristicData.MaxLoadSpeed.Value ?? 0, loadCharacteristicData.OverloadPowerAtMaxLoadSpeed.Value ?? 0));
            }

            // Each additional point adds two entries at its LoadSpeed: one for base load and one
            // for overload.
            foreach (AdditionalLoadPoint additionalLoadPoint in loadCharacteristicData.AdditionalLoadPoints)
            {
                loadPoints.Add(new LoadCharacteristicDataPoint(additionalLoadPoint.BaseLoadTorque.Value ?? 0, additionalLoadPoint.LoadSpeed.Value ?? 0, additionalLoadPoint.BaseLoadPower.Value ?? 0));
                loadPoints.Add(new LoadCharacteristicDataPoint(additionalLoadPoint.OverloadTorque.Value ?? 0, additionalLoadPoint.LoadSpeed.Value ?? 0, additionalLoadPoint.OverloadPower.Value ?? 0));
            }

            return CreateLoadCharacteristicMaxValues(loadPoints);
        }

        private static LoadCharacteristicMaxValues CreateLoadCharacteristicMaxValues(IReadOnlyList<LoadCharacteristicDataPoint> loadPoints)
        {
            LoadCharacteristicDataPoint absoluteMaxTorquePoint = new LoadCharacteristicDataPoint(0, 0, 0);
            LoadCharacteristicDataPoint absoluteMaxSpeedPoint = new LoadCharacteristicDataPoint(0, 0, 0);
            double maximumPower = 0;

            if (loadPoints != null)
            {
                // OrderByDescending is stable, so ties go to the earliest point: with torques 100,
                // 120, 120, the first 120 point is chosen.
                absoluteMaxTorquePoint = loadPoints.OrderByDescending(x => x.Torque)
                    .FirstOrDefault();

                absoluteMaxSpeedPoint = loadPoints.OrderByDescending(x => x.Speed)
                    .FirstOrDefault();

                // Only the power number is kept, not its point; an empty list gives 0 through the
                // null-conditional fallback.
                maximumPower = loadPoints.OrderByDescending(x => x.Power)
                    .FirstOrDefault()
                    ?.Power ?? 0;
            }
            return new LoadCharacteristicMaxValues(loadPoints, absoluteMaxTorquePoint, absoluteMaxSpeedPoint, maximumPower);
        }
    }
}
