/*
 * A user control whose template may supply next and drive-overview buttons. Clicks on those
 * buttons are forwarded to the navigation methods of the DataContext view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend
{
    public class NavigatableView : UserControl
    {
        static NavigatableView()
        {
            // Points the default style key at this type, so the control picks up the style keyed
            // by NavigatableView and, with it, its template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigatableView), new FrameworkPropertyMetadata(typeof(NavigatableView)));
        }

        public override void OnApplyTemplate()
        {
            // Template parts are optional. A missing part, or one that is not a Button, yields
            // null and simply gets no handler.
            var driveButton = GetTemplateChild("PART_NavigateNextButton") as Button;

            if (driveButton != null)
            {
                driveButton.Click += this.NavigateNextButton_Click;
            }

            var driveOverviewButton = GetTemplateChild("PART_NavigateDriveOverviewButton") as Button;

            if (driveOverviewButton != null)
            {
                driveOverviewButton.Click += this.NavigateDriveOverviewButton_Click;
            }
        }

        private void NavigateNextButton_Click(object sender, RoutedEventArgs e)
        {
            // If the DataContext is not an INavigatableViewModel, the click does nothing.
            var navigatable = DataContext as INavigatableViewModel;
            navigatable?.NavigateToNextRelevantItem();
        }


        private void NavigateDriveOverviewButton_Click(object sender, RoutedEventArgs e)
        {
            var navigatable = DataContext as INavigatableViewModel;
            navigatable?.NavigateToDriveOverview();
        }

    }
}
