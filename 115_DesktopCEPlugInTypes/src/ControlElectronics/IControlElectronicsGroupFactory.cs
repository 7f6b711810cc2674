// Creates a control-electronics group in a project; ControlElectronicsGroupFactory implements it.
using Cyravex.Plugin;

namespace Desktop.CE.PlugIn.Types.ControlElectronics
{
    public interface IControlElectronicsGroupFactory
    {
        IExtensibleGroup CreateGroup(IGroup group);
    }
}
