/*
 * Tab with only a header; MasterViewModel uses it for the tutorials tab.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details
{
    internal class FaqsViewModel : OptionsTabItemViewModel
    {
        public FaqsViewModel(string header)
        : base(header)
        {
        }
    }
}
