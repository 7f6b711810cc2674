using Siemens.Sizer.UnitHandling.Ids;

namespace Siemens.Sizer.UnitHandling
{
    /// <summary>
    /// Technical quantities that callers name by id; each carries the unit group its values are given in.
    /// Reactive holds the load-side quantities (required torque or force, speed or velocity, frequency, current).
    /// </summary>
    public sealed class TechId
    {
        public UnitGroupId UnitGroupId { get; }

        private TechId(UnitGroupId unitGroupId)
        {
            UnitGroupId = unitGroupId;
        }

        public static class Reactive
        {
            public static readonly TechId TMech = new(Ids.UnitGroupId.Torque);
            public static readonly TechId FMech = new(Ids.UnitGroupId.Force);
            public static readonly TechId Speed = new(Ids.UnitGroupId.RotationalSpeed);
            public static readonly TechId Velocity = new(Ids.UnitGroupId.Speed);
            public static readonly TechId Frequency = new(Ids.UnitGroupId.Frequency);
            public static readonly TechId Current = new(Ids.UnitGroupId.Current);
        }
    }
}
