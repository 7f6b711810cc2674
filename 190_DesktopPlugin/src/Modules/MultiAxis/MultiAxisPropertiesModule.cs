/*
 * Adds the special axis properties page to a multi-axis group. The page is always visible and
 * lists no devices. Showing it looks up the axis with the same id as the group and builds and
 * initializes a view model for it. Both hide and change are handed to the shared helper.
 */
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Cyravex.Plugin;
using Cyravex.Shared;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Multiaxis.UI.Frontend.ViewModels;

namespace Desktop.Plugin.Modules.MultiAxis
{
    internal class MultiAxisPropertiesModule : CustomGroupPropertiesModule
    {
        #region properties

        /// <summary>
        /// This module has its own instance provider, which must be assigned before any title or
        /// show call.
        /// </summary>
        public IInstanceProvider Resolver { get; set; } = null!;

        #endregion

        public override string GetTitle(CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_SpecialAxisProperties");
        }

        /// <summary>
        /// Returning false keeps the group's devices out of this page.
        /// </summary>
        public override bool ShowDevices => false;

        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            // The page is offered for every group, with no condition.
            return true;
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // The group id is used as the axis id, so the lookup finds the axis that this group
            // stands for.
            var model = new MultiAxisPropertiesViewModel(Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>().GetAxis(group.Id), 
                Resolver.Resolve<ISizerNavigator>(), Resolver.Resolve<IPropertiesItemProvider>(), Resolver.Resolve<ISizerNavigationService>());
            model.Initialize();

            return model;
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            Plugin.SizerModuleHelper.HandleOnHide(viewModel);
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
            // Only the view model goes to the helper; the change set itself is not passed on.
            Plugin.SizerModuleHelper.HandleOnChange(viewModel);
        }
    }
}
