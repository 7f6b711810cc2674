/*
 * Read-only lookup contract for a project's load container, load cycle, mechanical system and
 * motion profile. Each method follows the Try pattern, and NotNullWhen(true) tells nullable
 * analysis the out value is non-null on a true result.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Load.Infrastructure.Interfaces.ObjectManager
{
    public interface IReadOnlyLoadObjectManager
    {
        bool TryGetLoadContainer(string axisId, [NotNullWhen(true)] out SizerLoadContainer sizerLoadContainer);
        bool TryGetLoadCycle(string axisId, [NotNullWhen(true)] out SizerLoadCycle sizerLoadCycle);
        bool TryGetMechanicalSystem(string axisId, [NotNullWhen(true)] out SizerDevice device);
        bool TryGetMechanicalSystemFromMotionProfile(SizerMotionProfile sizerMotionProfile, [NotNullWhen(true)] out SizerMechanicalSystem sizerMechanicalSystem);
        /// <summary>
        /// Keyed by device id, unlike most lookups here, which take an axis id.
        /// </summary>
        bool TryGetMotionProfile(string deviceId, [NotNullWhen(true)] out SizerMotionProfile sizerMotionProfile);
        bool TryGetMotionProfileByAxisId(string axisId, [NotNullWhen(true)] out SizerMotionProfile device);
    }
}
