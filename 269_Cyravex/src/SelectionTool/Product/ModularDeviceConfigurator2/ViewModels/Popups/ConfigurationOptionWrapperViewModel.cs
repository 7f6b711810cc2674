/*
 * Hosts a direct-edit configuration option area inside a popup of the ConfigurationOptionEditor
 * kind. Each Refresh first runs the base refresh and then asks ConfigurationOptionFactory for a
 * new area, built from the shared services with no current device. The new area replaces any
 * earlier one.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    public class ConfigurationOptionWrapperViewModel : BasePopupViewModel
    {
        #region Fields

        private IConfigurationOptionArea _configurationOptionPopup;

        #endregion Fields


        #region Constructors

        public ConfigurationOptionWrapperViewModel(ConfiguratorCore core) : base(core, PopupTypes.ConfigurationOptionEditor)
        {
        }

        #endregion Constructors


        #region Properties

        /// <summary>
        /// Null until the first Refresh. Replacing the area does not raise a property change.
        /// </summary>
        public IConfigurationOptionArea ConfigurationOptionPopup => _configurationOptionPopup;

        #endregion Properties


        #region Methods

        public override void Refresh(object additionalInfos)
        {
            base.Refresh(additionalInfos);
            SetConfigurationOptionArea();
        }

        private void SetConfigurationOptionArea()
        {
            var areaMetaData = new ConfigurationOptionsMetaInfo(ServiceHelper.LocaleText, ServiceHelper.SolutionGraph, ServiceHelper.ChangeTracking, true, ServiceHelper.ProductService)
            {
                ConfigurationOptionType = ConfigurationOptionType.DirectEdit,
                CurrentDevice = null
            };
            // Every call creates a fresh area, so any state held by the previous area is dropped.
            _configurationOptionPopup = ConfigurationOptionFactory.GetConfigurationOptionArea(areaMetaData);
        }

        #endregion Methods
    }
}
