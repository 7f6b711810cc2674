/*
 * Gives the theme resource dictionary a code-behind class whose constructor does no work.
 */
using System.Windows;

namespace Desktop.Motor.UI.Frontend.Themes
{
    public partial class Generic : ResourceDictionary
    {
        public Generic()
        {
        }
    }
}
