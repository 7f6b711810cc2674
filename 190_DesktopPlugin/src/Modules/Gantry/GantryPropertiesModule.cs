/*
 * Supplies a properties page for a gantry group. It uses its own Resolver property to obtain
 * services. On show it looks up the axis for the group's id and builds and initializes a
 * GantryPropertiesViewModel. Change and hide notifications are forwarded to the shared helper.
 */
using Desktop.Axis.UI.Frontend.ViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.ComponentModel;
using System.Globalization;

namespace Desktop.Plugin.Modules.Gantry
{
    #region Namespaces

    #endregion

    internal class GantryPropertiesModule : CustomGroupPropertiesModule
    {
        #region Properties
        /// <summary>
        /// Declared on this class and used by GetTitle and OnShow, so it must be assigned before
        /// either is called or they throw NullReferenceException.
        /// </summary>
        public IInstanceProvider Resolver { get; set; }
        #endregion
        public override string GetTitle(CultureInfo culture)
        {
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            return globalization.GetTranslatedText("ID_SpecialAxisProperties");
        }

        public override bool ShowDevices => false;

        #region Methods
        /// <summary>
        /// Returns true for every group, so this check never hides the page.
        /// </summary>
        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return true;
        }
        #endregion

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
            SizerModuleHelper.HandleOnChange(viewModel);
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        /// <summary>
        /// The axis found for the group id is passed to the view model without a null check. The
        /// view model is initialized before it is returned.
        /// </summary>
        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            var project = Resolver.Resolve<IProject>();
            var axis = project.GetAxis(group.Id);
            var viewModel = new GantryPropertiesViewModel(axis, Resolver.Resolve<ISizerNavigator>(), Resolver.Resolve<ISizerDesktopGlobalization>(), Resolver.Resolve<IChangeObserver>(), Resolver.Resolve<ISizerNavigationService>(), Resolver.Resolve<ISizerModuleNameResolver>());
            viewModel.Initialize();
            return viewModel;
        }
    }
}
