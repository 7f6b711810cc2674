/*
 * Payload given to the drop command's CanExecute and Execute and used as the drop mark's
 * DataContext: the dragged and target items' data contexts, plus where the source goes relative to
 * the target.
 */
using Microsoft.Practices.Prism.Mvvm;

namespace Cyravex.Base.UiResources.C1.Behaviors;

public enum InsertPositions
{
    Before,
    Inside,
    After
}

public class DropArguments : BindableBase
{
    public DropArguments(object source, object target, InsertPositions insertPosition)
    {
        Source = source;
        Target = target;
        InsertPosition = insertPosition;
    }

    public InsertPositions InsertPosition { get; private set; }
    public object Source { get; private set; }
    public object Target { get; private set; }
}
