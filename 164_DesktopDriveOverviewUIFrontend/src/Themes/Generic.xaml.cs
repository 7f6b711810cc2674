using System.Windows;

namespace Desktop.DriveOverview.UI.Frontend.Themes
{
    public partial class Generic : ResourceDictionary
    {
    }
}
