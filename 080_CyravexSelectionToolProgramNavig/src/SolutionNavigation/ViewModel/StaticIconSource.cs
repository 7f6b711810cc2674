/*
 * Looks up an application resource by name each time Icon is read; a null, empty or whitespace
 * name returns null instead.
 */
namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel 
{
    using System.Windows;

    class StaticIconSource(string staticResourceName) : IconSource
    {
        public override object Icon
        {
            get
            {
                if (string.IsNullOrWhiteSpace(staticResourceName))
                {
                    return null;
                }
                return Application.Current.FindResource(staticResourceName);
            }
        }
    }
}
