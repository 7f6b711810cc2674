/*
 * Each Icon read looks up the named resource in the current application's resources, without an
 * empty-name check.
 */
using System.Windows;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{

    public class SvgIconSource(string resourceName) : IconSource
    {
        public override object Icon
        {
            get
            {
                return Application.Current.FindResource(resourceName);
            }
        }
    }
}
