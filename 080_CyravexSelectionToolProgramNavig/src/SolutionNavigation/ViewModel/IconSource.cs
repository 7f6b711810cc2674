/*
 * Abstract icon wrapper; Empty is one shared NullIconSource instance.
 */
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    public abstract class IconSource
    {
        public static readonly IconSource Empty = new NullIconSource();

        public abstract object Icon { get; }
    }
}
