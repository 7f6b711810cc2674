/*
 * Holds a constant load as power, torque and speed plus an input type, with value-based cloning,
 * equality and hashing; the three numbers start as NaN and the input type as Torque.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    public class ConstantLoadData : ICloneable<ConstantLoadData>, IEquatable<ConstantLoadData>
    {
        public double Power { get; set; }
        public double Torque { get; set; }
        public double Speed { get; set; }
        public InputType ConstantLoadInputType { get; set; }

        public ConstantLoadData()
        {
            // Double.Equals treats NaN as equal to NaN, unlike ==, so two freshly built instances
            // compare equal and hash alike.
            Power = Double.NaN;
            Torque = Double.NaN;
            Speed = Double.NaN;
            ConstantLoadInputType = InputType.Torque;
        }

        public ConstantLoadData Clone()
        {
            return new ConstantLoadData
            {
                Power = Power,
                Torque = Torque,
                Speed = Speed,
                ConstantLoadInputType = ConstantLoadInputType
            };
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as ConstantLoadData);
        }

        public bool Equals(ConstantLoadData? other)
        {
            // Fields are matched exactly, with no tolerance, so 1.0 and 1.0000001 count as
            // different.
            return other is not null
                && Torque.Equals(other.Torque)
                && Power.Equals(other.Power)
                && Speed.Equals(other.Speed)
                && ConstantLoadInputType.Equals(other.ConstantLoadInputType);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Power, Torque, Speed, ConstantLoadInputType);
        }
    }
}
