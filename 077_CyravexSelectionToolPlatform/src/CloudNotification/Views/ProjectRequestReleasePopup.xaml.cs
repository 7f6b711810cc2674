// Missing from the first commit: code-behind of ProjectRequestReleasePopup.xaml (PopupControl is its XAML root).
namespace Cyravex.SelectionTool.Platform.CloudNotification.Views
{
    public partial class ProjectRequestReleasePopup
    {
        public ProjectRequestReleasePopup()
        {
            InitializeComponent();
        }
    }
}
