using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Siemens.Sizer.Significance;


namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    /// <summary>
    /// A load cycle as a list of segments plus gear, friction and brake settings. Clone is deep and
    /// equality is by value.
    /// </summary>
    public sealed class Load : ICloneable<Load>, IEquatable<Load>
    {
        #region Construction

        /// <summary>
        /// HasBrakeOn starts false and the distance and limit values start at 0. TraversingDistance
        /// is not set to NaN here.
        /// </summary>
        public Load()
        {
            LoadName = string.Empty;
            LoadSegments = new List<LoadSegment>();
            Significances = new List<Significances>();
            AdditionalInertiaMotorSide = 0;
            FrictionInBreak = 0;
        }

        #endregion

        #region Properties

        public string LoadName { get; set; }

        public List<LoadSegment> LoadSegments { get; set; }

        public List<Significances> Significances { get; set; }

        /// <summary>
        /// Additional inertia on the motor side, e.g. gear box
        /// </summary>
        public double AdditionalInertiaMotorSide { get; set; }  // Additional inertia on the motor side, e.g. gear box
        /// <summary>
        /// Type of static friction model
        ///   0: No friction
        ///   1: Starting friction is equal to kinematic friction (sticktion model, low resolution)
        ///   2: Starting friction is higher, but equals kinematic friction after a movement of a certain a 
        ///      distance (sticktion model, higher resolution)
        /// </summary>
        public int FrictionInBreak { get; set; }
        /// <summary>
        /// State of the missing brake signal
        ///   True  --> Brake is enabled, missing signal will cause external brake signal 
        ///   False --> Brake is disabled, missing signal will be ignored 
        /// </summary>
        public bool HasBrakeOn { get; set; }
        /// <summary>
        /// Distance per rotation of gear box belonging to the load cycle.
        /// </summary>
        public double DistancePerRotation { get; set; }

        /// <summary>
        /// Traversig distance for the current load cycle to compute the average speed.
        /// Filling is optional with NaN, in this case the average speed shall not show up in the GUI.
        /// </summary>
        public double TraversingDistance { get; set; }

        /// <summary>
        /// The AntiSlipAccelerationLimit should be set by looking at the 
        /// startconditions of each load-segment. This value is usefull if the level: 
        /// "AdditionalInertiaMotorSideAtLoadSide" is true.
        /// </summary>
        public double AntiSlipAccelerationLimit { get; set; }

        #endregion

        #region Methodes

        public Load Clone()
        {
            // Segments and significances pass through CloneEnumerable into new lists created by
            // ToList, so the clone's lists are separate list objects from these.
            return new Load
            {
                LoadName = LoadName,
                LoadSegments = LoadSegments.CloneEnumerable().ToList(),
                Significances = this.Significances.CloneEnumerable().ToList(),
                AdditionalInertiaMotorSide = AdditionalInertiaMotorSide,
                FrictionInBreak = FrictionInBreak,
                HasBrakeOn = HasBrakeOn,
                DistancePerRotation = DistancePerRotation,
                TraversingDistance = TraversingDistance,
                AntiSlipAccelerationLimit = AntiSlipAccelerationLimit
            };
        }

        /// <summary>
        /// Returns true for an empty segment list and stops at the first invalid segment.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (LoadSegment segment in LoadSegments)
                {
                    if (!segment.IsValid)
                        return false;
                }

                return true;
            }
        }
        #endregion

        public override bool Equals(object? obj)
        {
            return Equals(obj as Load);
        }

        public bool Equals(Load? other)
        {
            // Segment and significance order matters. Doubles are compared within the significance
            // tolerance.
            return other != null &&
                   Equals(LoadName, other.LoadName) &&
                   LoadSegments.SequenceEqualSafe(other.LoadSegments) &&
                   Significances.SequenceEqualSafe(other.Significances) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(AdditionalInertiaMotorSide, other.AdditionalInertiaMotorSide) &&
                   FrictionInBreak == other.FrictionInBreak &&
                   HasBrakeOn == other.HasBrakeOn &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(DistancePerRotation, other.DistancePerRotation) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(TraversingDistance, other.TraversingDistance) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(AntiSlipAccelerationLimit, other.AntiSlipAccelerationLimit);
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(LoadName);
            hash.Add(LoadSegments.GetEnumerableHashCode());
            hash.Add(Significances.GetEnumerableHashCode());
            hash.Add(AdditionalInertiaMotorSide);
            hash.Add(FrictionInBreak);
            hash.Add(HasBrakeOn);
            hash.Add(DistancePerRotation);
            hash.Add(TraversingDistance);
            hash.Add(AntiSlipAccelerationLimit);

            return hash.ToHashCode();
        }

    }
}
