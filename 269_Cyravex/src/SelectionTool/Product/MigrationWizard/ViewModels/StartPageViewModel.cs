/*
 * Builds a selection tree from the wizard's solution and keeps each device node's IsChecked
 * mirrored into the MigrateDevice flag of the wizard's migratable device with the same Id. Device
 * nodes are synchronized once at construction and then on every IsChecked change notification,
 * including those raised by CheckWithoutEventBubbling.
 */
using Cyravex.Shared;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Collections;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Details;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    public class StartPageViewModel : MigrationAreaViewModelBase
    {
        public StartPageViewModel(MigrationWizardModel migrationWizardModel)
        {
            MigrationWizardModel = migrationWizardModel;
            IsEnabled = true;
            Label = MigrationWizardModel.TextAppComponent.GetText("Migration.StartPage.Title");
            Icon = "System.png";
            var tree = MigrationHelper.CreateTree<MigrationTreeViewItemViewModel>(MigrationWizardModel.SolutionGraph.GetSolution(), MigrationWizardModel.SolutionGraph);
            // Flattening starts at the root's children, so the root itself is never synchronized
            // or subscribed.
            foreach (var element in tree.Children.DepthFlatten(x => x.Children).Where(c => c.IsDevice).OfType<MigrationTreeViewItemViewModel>())
            {
                // Initial state is copied before subscribing, so later changes arrive only through
                // OnDeviceChanged.
                SynchronizeStatus(element);
                element.PropertyChanged += OnDeviceChanged;
            }
            // The view binds to a list holding just the single root node.
            MigratableDevices = new List<MigrationTreeViewItemViewModel> { tree };
        }

        private void OnDeviceChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = (IMigrationTreeViewItem)sender;

            // Notifications for any other property are ignored.
            if (e.PropertyName != nameof(viewModel.IsChecked))
            {
                return;
            }

            SynchronizeStatus(viewModel);
        }

        public IEnumerable<MigrationTreeViewItemViewModel> MigratableDevices { get; }

        public MigrationWizardModel MigrationWizardModel { get; }

        private void SynchronizeStatus(IMigrationTreeViewItem viewModel)
        {
            // Matched by Id equality; nodes with no matching migratable device are left
            // unsynchronized.
            var device = MigrationWizardModel.MigratableDevices.FirstOrDefault(m => m.Device.Id == viewModel.Id);

            if (device != null)
            {
                device.MigrateDevice = viewModel.IsChecked;
            }
        }
    }
}
