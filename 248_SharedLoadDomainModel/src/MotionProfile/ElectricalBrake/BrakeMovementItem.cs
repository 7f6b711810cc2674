/*
 * Pairs a brake movement type with an optional movement key and gives the pair value equality, so
 * that two items are equal only when both the type and the key match.
 */
using System;

namespace Shared.Load.DomainModel.MotionProfile.ElectricalBrake
{
    [Serializable]
    public class BrakeMovementItem : IEquatable<BrakeMovementItem>
    {
        public BrakeMovementType Type { get; set; }
        public Guid? MovementKey { get; set; }
        public BrakeMovementItem(BrakeMovementType type, Guid? movementKey = null)
        {
            Type = type;
            MovementKey = movementKey;
        }
        public BrakeMovementItem(){}


        public override bool Equals(object obj)
        {
            return Equals(obj as BrakeMovementItem);
        }

        public bool Equals(BrakeMovementItem other)
        {
            if (other != null)
            {
                if (Type.Equals(other.Type))
                {
                    // The lifted Guid? comparison treats two null keys as equal, and a null key as
                    // never equal to a set key.
                    return MovementKey == other.MovementKey;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash covers the same two values that Equals compares. Changing Type or
            // MovementKey after the item is stored in a hash-based collection changes its hash.
            return HashCode.Combine(Type, MovementKey);
        }
    }
}
