using System.Windows;

namespace Desktop.Common.UI.Frontend.Themes
{
    public partial class Generic : ResourceDictionary
    {
    }
}
