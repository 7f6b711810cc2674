/*
 * Defines an internal MotionImport subclass that adds no members of its own and passes its
 * movement type and profile straight to the base constructor.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements {
    internal class ConnectorImport : MotionImport {
        public ConnectorImport(MovementType movementType, Profile profile) : base(movementType, profile) { }
    }
}
