/*
 * A ReadOnlyValue typed by a HiddenReadOnlyType. Clone builds a new instance with the same Type
 * and a cloned Dependency.
 */
using Shared.Common.DomainModel;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    public class HiddenValue : ReadOnlyValue,
                               ICloneable<HiddenValue>
    {
        public HiddenValue Clone() => new(Type, Dependency.Clone());

        public HiddenValue(HiddenReadOnlyType type, DependencyValue dependency)
            : base(type, dependency)
        {
        }
    }
}
