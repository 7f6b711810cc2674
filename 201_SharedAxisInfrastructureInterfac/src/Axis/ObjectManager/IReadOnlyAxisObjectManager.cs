/*
 * Read-only lookup over axes: enumerates every SizerAxis, finds one by id (the out value is
 * non-null only when it returns true), and maps an axis to its converter or a group to its
 * multi-axis group.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.MultiAxis.Infrastructure.Interfaces.Navigation;

namespace Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;

public interface IReadOnlyAxisObjectManager
{
    IEnumerable<SizerAxis> GetAxes();
    bool TryGetAxis(string axisId, [NotNullWhen(true)] out SizerAxis sizerAxis);

    SizerMultiAxis GetMultiAxisGroup(SizerGroup dcLinkGroup);
    SizerDevice GetConverter(SizerAxis axis);
}
