// Missing from the first commit: code-behind of ProjectReleasePopup.xaml (PopupControl is its XAML root).
namespace Cyravex.SelectionTool.Platform.CloudNotification.Views
{
    public partial class ProjectReleasePopup
    {
        public ProjectReleasePopup()
        {
            InitializeComponent();
        }
    }
}
