/*
 * Defines a read-only view of a load profile: base-load and overload curve points, additional
 * points, separate point lists for current calculation, and extreme work points by load and by
 * speed. It also exposes the characteristic type and can derive power characteristics from torque
 * or from force, each taking an optional adjusted rated work speed.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.LoadData
{
    public interface ILoadCharacteristics
    {
        IReadOnlyList<CurvePoint2D> RelevantBaseloadCurvePoints { get; }

        IReadOnlyList<CurvePoint2D> RelevantOverloadCurvePoints { get; }

        IReadOnlyList<CurvePoint2D> AdditionalBaseloadPoints { get; }

        IReadOnlyList<CurvePoint2D> AdditionalOverloadPoints { get; }

        IReadOnlyList<CurvePoint2D> RelevantBaseloadCurvePointsForCurrentCalculation { get; }

        IReadOnlyList<CurvePoint2D> RelevantOverloadCurvePointsForCurrentCalculation { get; }

        CurvePoint2D AbsMaxWorkLoadPoint { get; }

        CurvePoint2D AbsMaxWorkSpeedPoint { get; }

        CurvePoint2D AbsMinWorkSpeedPoint { get; }

        double? BaseLoadWorkLoad { get; }

        bool IsSimpleSelection { get; }

        /// <summary>
        /// Gets the CharacteristicType describing the usage of the load profile.
        /// <see cref="CharacteristicType"/>
        /// </summary>
        CharacteristicType CharacteristicType { get; }

        /// <summary>
        /// The speed is nullable, so callers must handle the case where no value is returned.
        /// </summary>
        double? GetSpeedAtOperationPoint();

        LoadCharacteristics? CreatePowerCharacteristicsFromTorque(double? ratedWorkSpeedAdjusted);

        LoadCharacteristics? CreatePowerCharacteristicsFromForce(double? ratedWorkSpeedAdjusted);
    }
}
