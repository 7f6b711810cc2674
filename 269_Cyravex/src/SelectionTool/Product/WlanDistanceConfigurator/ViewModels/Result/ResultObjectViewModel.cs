/*
 * Holds one computed result for display as a value text, an error status and a status text. The
 * main view model turns Value and StatusText into printed result cells.
 */
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Result
{
    public class ResultObjectViewModel : PageViewModel
    {
        /// <summary>
        /// The base call fixes the module name and icon folder. The three display values are copied
        /// from the arguments without checks, so a null text stays null.
        /// </summary>
        public ResultObjectViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition pageModel, string valueText, ErrorStatus errorStatus, string errorText)
            : base(core, pageModel, "WlanDistanceConfigurator",
                "/Talnedor.Product;component/WlanDistanceConfigurator/Views/Icons/")
        {
            Value = valueText;
            ErrorStatus = errorStatus;
            StatusText = errorText;
        }

        public ErrorStatus ErrorStatus { get; set; }

        public string StatusText { get; set; }

        public string Value { get; set; }
    }
}
