/*
 * Empty view model with no state or behaviour, based on ViewModelBase and not on the catalog item
 * view model.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    internal class SpacerViewModel : ViewModelBase
    {
    }
}
