/*
 * Declares a try-pattern lookup of a control unit by string id. The bool result tells whether the
 * out value holds a found unit.
 */
using Shared.CE.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.ObjectManager;

public interface IReadOnlyControlUnitObjectManager
{
    bool TryGetControlUnit(string controlUnitId, out SizerControlUnit sizerControlUnit);
}
