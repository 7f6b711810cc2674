using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details
{
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
    using Cyravex.Base.Prism.SelectionTool.Plugin;
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
    using Cyravex.Windows.Prism.Popup;
    using Microsoft.Practices.Prism.Commands;

    /// <summary>
    /// This class is used to create a view model for the panel control rack view in the configurator context.
    /// </summary>
    public class PanelControlRackViewModel : RackViewModel
    {
        private readonly Module _panelControl;
        private readonly Device _currentDevice;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelControlRackViewModel"/> class.
        /// </summary>
        /// <param name="core">The configurator core.</param>
        /// <param name="rack">The rack from the model.</param>
        /// <param name="panelControl">The panel control.</param>
        /// <param name="currentDevice">The current selected device.</param>
        /// <param name="dialogService">The used dialog service.</param>
        /// <param name="popupService">The popup service.</param>
        /// <param name="iconProvider">The icon provider.</param>
        /// <param name="accessorFactory">The accessor factory.</param>
        public PanelControlRackViewModel(ConfiguratorCore core, Rack rack, Module panelControl, Device currentDevice,
            IDialogService dialogService, IPopupService popupService, IPluginModuleIconProvider iconProvider, IPluginGraphAccessorFactory accessorFactory)
            : base(core, rack, dialogService, popupService, iconProvider, accessorFactory)
        {
            _panelControl = panelControl;
            _currentDevice = currentDevice;
            // The base constructor has already run DefineRackMetaInfos and DefineSlots, so
            // RackType and the slots were set from the rack's own data before this line; the image
            // set here replaces any graphic the base chose.
            ArticleImage = GetControlPanelGraphic();
            // Setting the type after the base constructor does not rebuild the slots, which were
            // made for the type the base derived, whether simple or switch.
            RackType = RackTypes.PanelControlRack;
        }

        /// <summary>
        /// Gets the control panel image or the article image if there is none for the panel control.
        /// </summary>
        /// <returns>The graphic presenter.</returns>
        private IGraphicPresenterArea GetControlPanelGraphic()
        {
            // Front view is used for both lookups so the panel picture and the fallback article
            // picture match.
            GraphicMetaInfos metaInfo = new GraphicMetaInfos(ServiceHelper.SolutionGraph, ServiceHelper.ProductService, ImageTypes.Mdc);
            IGraphicPresenterArea image = GraphicPresenterFactory.GetGraphicPresenter(_panelControl, metaInfo);
            if (!image.IsEmptyGraphic)
            {
                return image;
            }

            // Fallback when the panel control has no picture: the current device's BasicMlfb
            // article property is used instead. This throws if the property value comes back null.
            string mlfb = ServiceHelper.ProductService.GetArticlePropertyValue(_currentDevice.DeviceTypeId, "BasicMlfb").ToString();
            return GraphicPresenterFactory.GetGraphicPresenter(mlfb, metaInfo);
        }

        /// <summary>
        /// The base registers all rack commands first, then ExportGraphicCommand is replaced with
        /// one that has no can-execute check and that exports the panel control module rather than
        /// the rack.
        /// </summary>
        internal override void RegistCommands()
        {
            base.RegistCommands();
            ExportGraphicCommand = new DelegateCommand(OnExportGraphicCommandExecute);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();
            // Runs after the base clears its commands, so ExportGraphicCommand ends up null here
            // as well.
            ExportGraphicCommand = null;
        }

        /// <summary>
        /// Called when [export graphic command execute].
        /// </summary>
        private void OnExportGraphicCommandExecute()
        {
            // The source is Module, not Rack, because the graphic exported is the panel control's
            // own picture.
            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ExportGraphic, ActionSource.Module, _panelControl);
        }
    }
}
