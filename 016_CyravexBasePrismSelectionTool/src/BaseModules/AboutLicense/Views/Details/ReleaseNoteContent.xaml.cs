/*
 * Holds no logic here: the control only loads what its XAML declares.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Views.Details
{
    /// <summary>
    /// Interaktionslogik für ReleaseNoteContent.xaml
    /// </summary>
    public partial class ReleaseNoteContent : UserControl
    {
        public ReleaseNoteContent()
        {
            // Creates the XAML-declared elements and named fields, which are null until this runs.
            InitializeComponent();
        }
    }
}
