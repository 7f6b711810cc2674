using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Common.Views
{
    /// <summary>
    /// This class is used to define the control for the dimensioning header.
    /// If you implement this control for a plugin you have to make sure 
    /// that all UserControl resource will be found. therefore you have to use the following 
    /// style attribute in the Root Element.
    /// 
    /// <Style TargetType="{x:Type UserControl}">
    /// <Style.Resources>
    /// <ResourceDictionary>
    ///  <ResourceDictionary.MergedDictionaries>
    ///   <ResourceDictionary Source="/Siemens.Sizer.Desktop.Motor.UI.Frontend;component/Common/Views/UserControlStyle.xaml"/>
    ///  </ResourceDictionary.MergedDictionaries>
    /// </ResourceDictionary>
    /// </Style.Resources>
    /// </Style>
    /// </summary>
    public partial class DimensioningHeaderView : UserControl
    {
        public DimensioningHeaderView()
        {
            // Resource lookups in the XAML run here, so a plugin host must already carry the
            // merged style described above on its root element.
            InitializeComponent();
        }
    }
}
