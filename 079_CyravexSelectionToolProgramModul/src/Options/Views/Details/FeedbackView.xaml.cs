/*
 * Code-behind for the feedback tab view; it only loads its XAML layout through
 * InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views.Details
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für FeedbackView.xaml
    /// </summary>
    public partial class FeedbackView : UserControl
    {
        public FeedbackView()
        {
            InitializeComponent();
        }
    }
}
