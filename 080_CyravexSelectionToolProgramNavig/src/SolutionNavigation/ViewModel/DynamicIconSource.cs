/*
 * Icon source that exposes whatever icon object it was constructed with.
 */
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    public class DynamicIconSource : IconSource
    {
        public DynamicIconSource(object content)
        {
            Icon = content;
        }

        public override object Icon { get; }
    }
}
