/*
 * Immutable pair of an application module name and a view name, both set once in the constructor.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;

public class CurrentState
{
    public CurrentState(string appModule, string view)
    {
        AppModule = appModule;
        View = view;
    }

    public string AppModule { get; }
        
    public string View { get; }
}
