/*
 * The code-behind adds nothing beyond the XAML markup it loads.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Views.Details
{
    /// <summary>
    /// Interaktionslogik für TermsOfUseContentAbout.xaml
    /// </summary>
    public partial class TermsOfUseContentAbout : UserControl
    {
        public TermsOfUseContentAbout()
        {
            // Must run before any XAML-named element is touched, since it creates them.
            InitializeComponent();
        }
    }
}
