/*
 * Code-behind for the FeedbackDialogWindow window; its constructor only loads the XAML through
 * InitializeComponent.
 */
namespace Cyravex.SelectionTool.Program.Modules.Feedback.View
{
    using System.Windows;

    /// <summary>
    /// Interaktionslogik für FeedbackDialogWindow.xaml
    /// </summary>
    public partial class FeedbackDialogWindow : Window
    {
        public FeedbackDialogWindow()
        {
            InitializeComponent();
        }
    }
}
