// NullIconSource: the icon source without an icon (IconSource.Empty; missing from the first commit).
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class NullIconSource : IconSource
    {
        public override object Icon => null;
    }
}
