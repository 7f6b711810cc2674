/*
 * Empty base view model that CpusViewModel and PanelsViewModel derive from.
 */
using Cyravex.Business.SelectionTool;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels
{
    public class OptionsSelectorViewModel : ViewModelBase
    {
    }
}
