/*
 * Holds a start module, a fixed count and a settable module sequence; Modules stays null until a
 * caller assigns it.
 */
namespace Cyravex.SelectionTool.Business.Calculation;

public class DisconnectingGroupModule(Module startModule, int count)
{
    private readonly Module _startModule = startModule;
    private IEnumerable<Module> _modules = null!;
    private readonly int _count = count;

    public int Count => _count;

    public IEnumerable<Module> Modules
    {
        get => _modules;
        set => _modules = value;
    }

    public Module StartModule => _startModule;
}
