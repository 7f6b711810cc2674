/*
 * Contract for an action that, given a patch, a location, a value and a target, produces a patch
 * value.
 */
using Cyravex.Undo;

namespace Cyravex.Graph
{
    public interface IPatchCreateXElementAction<TPatchValue, in TLocation, in TActionValue, in TTarget>
    {
        TPatchValue Execute(AbstractPatch<TPatchValue> patch, TLocation location, TActionValue value, TTarget target);
    }
}
