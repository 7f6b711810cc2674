/*
 * Provides the properties panel for a control supply module group. OnShow reaches the DC link that
 * is the parent of the shown group and takes that link's control supply module group. It builds a
 * CsmGroupPropertiesViewModel tagged with the ControlSupplyModuleGroupProperties module,
 * initializes it and returns it. Change and hide notifications are forwarded to SizerModuleHelper.
 * Resolver must be set before GetTitle or OnShow is called.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.Csm
{
    public sealed class CsmGroupPropertiesModule : CustomGroupPropertiesModule
    {
        #region Properties

        /// <summary>
        /// Null until assigned; GetTitle and OnShow dereference it with the null-forgiving
        /// operator.
        /// </summary>
        public IInstanceProvider? Resolver { get; set; }

        #endregion Properties

        #region Methods

        public override string GetTitle(CultureInfo culture)
        {
            return Resolver!.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("Sizer_ID_SpecialCsmGroupProperties", true);
        }

        public override bool IsVisible(IReadOnlyExtensibleGroup group) => true;

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            // Throws ArgumentNullException with the parameter name before the parent is read.
            ArgumentNullException.ThrowIfNull(group);

            // The shown group's own id is not used; its parent's id selects the DC link. If
            // GetParent returns null, the ! only silences the compiler and reading .Id throws
            // NullReferenceException.
            var csmGroup = Resolver!.Resolve<IProject>().GetDCLinkById(group.GetParent()!.Id).GetControlSupplyModuleGroup();

            var viewModel = new CsmGroupPropertiesViewModel
                (csmGroup,
                 Resolver.Resolve<ISizerNavigator>(),
                 SizerModule.ControlSupplyModuleGroupProperties);

            // The view model is initialized before the panel receives it.
            viewModel.Initialize();
            return viewModel;
        }

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
            // The change set is ignored; only the view model is passed on.
            SizerModuleHelper.HandleOnChange(viewModel);
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        #endregion Methods
    }
}
