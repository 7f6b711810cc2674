/*
 * Declares a lookup that returns the terminal modules for a nullable sequence of axis ids.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface ITerminalModuleForControlUnit
{
    IEnumerable<TerminalModule> GetTerminalModules(IEnumerable<string>? axisIds);
}
