/*
 * Popup view model of the Error kind; it adds nothing to the base closing behaviour.
 */
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    /// <summary>
    /// <see cref="PopupTypes.Error"/>
    /// </summary>
    public class ErrorViewModel : BasePopupViewModel
    {
        #region Constructors

        public ErrorViewModel(ConfiguratorCore core) : base(core, PopupTypes.Error)
        {
        }

        #endregion Constructors
    }
}
