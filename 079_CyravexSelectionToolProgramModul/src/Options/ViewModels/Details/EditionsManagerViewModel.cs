/*
 * Options tab carrying only a header; all behaviour comes from OptionsTabItemViewModel.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details
{
    internal class EditionsManagerViewModel : OptionsTabItemViewModel
    {
        public EditionsManagerViewModel(string header)
            : base(header)
        {
        }
    }
}
