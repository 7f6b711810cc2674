using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// defines access to load data at a certain stage of the mechanical transmission
    /// </summary>
    /// <remarks>(Common across applications G150, G130, and PDS)</remarks>
    public interface ILoadCycleAtStage
    {
        /// <summary>
        /// returns the load segments
        /// </summary>
        IReadOnlyList<ILoadCycleSegment> LoadSegments { get; }

        /// <summary>
        /// returns the load cycle with max. values
        /// </summary>
        ILoadCycle4MaxValues LoadCycle4MaxValues { get; }

        /// <summary>
        /// returns the effective work load
        /// </summary>
        double EffectiveWorkLoad { get; }

        /// <summary>
        /// returns the average work speed
        /// </summary>
        double AverageWorkSpeed { get; }

        /// <summary>
        /// returns the min. constant work speed (if available, otherwise null)
        /// </summary>
        double? MinConstantWorkSpeed { get; }

        /// <summary>
        /// returns the max. static work load (if available, otherwise null)
        /// </summary>
        double? MaxStaticWorkLoad { get; }
        
        /// <summary>
        /// returns delta t of the cycle
        /// </summary>
        double DeltaT { get; }

        /// <summary>
        /// returns total duration of the cycle
        /// </summary>
        double TotalDuration { get; }

        /// <summary>
        /// returns effective (average) power of the cycle
        /// </summary>
        double EffectivePower { get; }

        /// <summary>
        /// returns distance traveled (linear motor)
        /// </summary>
        double Distance { get; }

        /// <summary>
        /// returns if friction is applied during stand still of the mechanical transmission
        /// </summary>
        bool IsFrictionAtStandStill { get; }

        /// <summary>
        /// returns data of mechanical model to be used
        /// </summary>
        MechanicalModelData MechanicalModelData { get; }

    }
}
