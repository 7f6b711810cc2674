/*
 * Feeds a modal popup with the quantity breakdown of one order line by forwarding every property
 * to an OrderQuantities instance. OrderItemViewModel builds that instance and this view model each
 * time its details popup command runs. The getters read the wrapped object on every access and
 * hold no copies of their own.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous
{
    public class InfoViewModel : BasePopupViewModel
    {
        #region Constructors

        /// <summary>
        /// Assigned once in the constructor and never replaced, so every getter reads the same
        /// object the caller built.
        /// </summary>
        private readonly OrderQuantities _quantities;
        public InfoViewModel(OrderQuantities quantities)
        {
            _quantities = quantities;
        }

        #endregion

        #region Properties

        public string ConfiguredQuantityText => _quantities.ConfiguredQuantityText;
        public string ConfiguredQuantityValue => _quantities.ConfiguredQuantityValue;
        public string InfoText => _quantities.InfoText;
        public bool IsMinimumOrderQuantityType => _quantities.IsMinimumOrderQuantityType;
        public string MinimumOrderQuantityText => _quantities.MinimumOrderQuantityText;
        public string MinimumOrderQuantityValue => _quantities.MinimumOrderQuantityValue;

        public string OrderListQuantityText => _quantities.OrderListQuantityText;

        public string OrderListQuantityValue => _quantities.OrderListQuantityValue;

        public string TotalOrderQuantityText => _quantities.TotalOrderQuantityText;
        public string TotalOrderQuantityValue => _quantities.TotalOrderQuantityValue;
        public string UnusedOrderQuantityText => _quantities.UnusedOrderQuantityText;
        public string UnusedOrderQuantityValue => _quantities.UnusedOrderQuantityValue;

        #endregion
    }
}
