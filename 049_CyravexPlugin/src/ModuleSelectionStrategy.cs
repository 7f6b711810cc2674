/*
 * Abstract base for module selection: a subclass implements one method that picks a program module
 * from the candidates, given the object to select and the current selection.
 */
using System.Collections.Generic;

namespace Cyravex.Plugin;

[PublicAPI]
public abstract class ModuleSelectionStrategy : IModuleSelectionStrategy
{
    public abstract ProgramModule Select(
        IReadOnlyAccessor objectToSelect,
        IReadOnlyAccessor currentSelectedObject,
        ProgramModule currentSelectedModule,
        IReadOnlyList<ProgramModule> availableModules);
}
