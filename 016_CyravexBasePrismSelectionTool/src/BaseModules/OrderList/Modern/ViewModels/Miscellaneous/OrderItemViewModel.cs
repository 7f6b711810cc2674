/*
 * Represents one row of the modern order list: an article order number with its quantity, an
 * optional container and EC text, plus display data fetched from the shared OrderListModernModel.
 * The constructor records the starting quantity, builds the details row, creates the popup command
 * and loads the step size. Editing OrderQuantity pushes the difference from a baseline quantity
 * back into the model as an order delta. Refresh clears the model caches, rereads the quantity and
 * baseline from the model, and rebuilds the details row and step size. Drive train data is created
 * lazily on first access.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Miscellaneous;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous
{
    public class OrderItemViewModel : ViewModelBase
    {
        #region Constructors

        public OrderItemViewModel(OrderListModernModel model, Mlfb mlfb, int orderQuantity, Identifiable container, bool isForeignProduct, string ecString, string uId)
        {
            FullMlfb = mlfb;
            _model = model;
            _orderQuantity = orderQuantity;
            Container = container;
            IsForeignProduct = isForeignProduct;
            EcString = ecString;
            UId = uId;
            // Baseline for order deltas: if a row constructed with 5 is edited to 8, the model
            // receives +3.
            _initialOrderQuantity = orderQuantity;
            // These calls must follow the field assignments, because they read FullMlfb,
            // _orderQuantity, Container and _model.
            UpdateDetailsRow();
            RegisterCommands();
            UpdateStepSize();
        }

        /// <summary>
        /// Overload for rows without a container. Container stays null, so ContainerSorting yields
        /// int.MaxValue, CanChangeOrderQuantity is true and ImageId is the order number.
        /// </summary>
        public OrderItemViewModel(OrderListModernModel model, Mlfb mlfb, int orderQuantity, bool isForeignProduct, string ecString, string uId)
            : this(model, mlfb, orderQuantity, null, isForeignProduct, ecString, uId)
        {
        }

        #endregion

        #region Properties

        public string ArticleText => Text + " " + Mlfb;

        public Identifiable Container { get; }

        /// <summary>
        /// Sort key for grouping rows by container. Devices come first with 0, then the four known
        /// article container types with 1 to 4. Anything else, including a null container or an
        /// unrecognised type string, sorts last with int.MaxValue.
        /// </summary>
        public int ContainerSorting
        {
            get
            {
                if (Container is Device)
                {
                    return 0;
                }

                if (!(Container is ArticleContainer articleContainer))
                {
                    return int.MaxValue;
                }

                switch (articleContainer.ContainerType)
                {
                    case "NetworkArticle":
                        return 1;
                    case "SingleArticles":
                        return 2;
                    case "OrderCountChanges":
                        return 3;
                    case "OptimizedArticles":
                        return 4;
                    default:
                        return int.MaxValue;
                }
            }
        }

        public string Currency { get; set; }

        public IEnumerable<string> DetailsRowTypes { get; private set; }

        public string DetailsText
        {
            get
            {
                return _detailsText;
            }

            set
            {
                _detailsText = value;
                RaisePropertyChanged(nameof(DetailsText));
            }
        }

        /// <summary>
        ///     OEM users can't open the foreign products in sios in any way, so button and menu entry are hidden to avoid
        ///     confusion
        /// </summary>
        public bool CanOpenInSios => !FullMlfb.IsDriveTrain && (!IsForeignProduct || !_model.IsForeignProduct(FullMlfb));

        public string EcString { get; }

        public string UId { get; }

        /// <summary>
        /// True when any details row type matches either string exactly as written here.
        /// </summary>
        public bool IsDetailsRowInfoIconVisibile => DetailsRowTypes.Any(x => x == "MininumOrderQuantity" || x == "PackagingUnit");

        public bool IsForeignProduct { get; }

        public string Mlfb => FullMlfb.OrderNumber;

        public bool IsDriveTrain => FullMlfb.IsDriveTrain;

        /// <summary>
        /// Created on first access with the order number as drive train id, then cached. Rows that
        /// are not drive trains return null without filling the cache.
        /// </summary>
        public DriveTrainItemViewModel DriveTrain => IsDriveTrain ? (_driveTrain ??= new DriveTrainItemViewModel(_model, Mlfb)) : null;

        /// <summary>
        /// IPC rows use the device type id as image key, or an empty string if it is missing. All
        /// other rows use the order number.
        /// </summary>
        public string ImageId => IsIpc ? (Container as Device)?.DeviceTypeId ?? string.Empty : Mlfb;

        public bool IsIpc => Container is Device d && DeviceTypes.Ipc.All.Contains(d.DeviceTypeId);

        public DelegateCommand OpenDetailsPopupCommand { get; set; }

        public int OrderQuantity
        {
            get
            {
                return _orderQuantity;
            }

            set
            {
                // Equal values return early, so no notification and no delta reach the model.
                // Refresh writes the field directly and bypasses this setter, so rereading
                // quantities never records a delta.
                if (value == _orderQuantity)
                {
                    return;
                }

                _orderQuantity = value;
                RaisePropertyChanged(nameof(OrderQuantity));

                // Runs after the notification. The full difference from the baseline is sent each
                // time, not the latest step: editing 5 to 6 and then to 8 sends +1, then +3.
                ManageOrderDeltas(value);
            }
        }

        /// <summary>
        /// Rows in optimized article containers have locked quantities. Any other container, or
        /// none, allows editing.
        /// </summary>
        public bool CanChangeOrderQuantity => !(Container is ArticleContainer articleContainer && articleContainer.ContainerType == "OptimizedArticles");

        public int StepSize
        {
            get
            {
                return _stepSize;
            }

            set
            {
                _stepSize = value;
                RaisePropertyChanged(nameof(StepSize));
            }
        }

        public string PriceString
        {
            get
            {
                return _priceString;
            }

            set
            {
                _priceString = value;
                RaisePropertyChanged(nameof(PriceString));
            }
        }

        /// <summary>
        /// Recomputed from the model on every read, which is why Refresh raises its change
        /// notification explicitly.
        /// </summary>
        public int OrderMinimum => _model.GetNumericBoxMinimum(Container, Mlfb, UId, OrderQuantity);

        public bool? ShouldBeChecked { get; set; }

        public bool ShowDataGridDetailsRow
        {
            get
            {
                return _showDataGridDetailsRow;
            }

            set
            {
                _showDataGridDetailsRow = value;
                RaisePropertyChanged(nameof(ShowDataGridDetailsRow));
            }
        }

        public double SingleUnitPrice { get; set; }

        public string Text
        {
            get
            {
                //we need to fetch text from textprovider here because artikelstamm text has priority
                string text = _model.GetProductText(Mlfb);
                // EC text is appended on a new line. If the model returns null, concatenating null
                // with a newline and the EC string still gives a non-null string. The id text
                // fallback is therefore reached only when EcString is empty.
                text = AppendArticleText(text);
                return text ?? _model.ProductService.GetIdText(Mlfb, _model.LocaleAppComponent.CurrentCulture);
            }
        }

        public Mlfb FullMlfb { get; }

        #endregion

        #region Methods

        private string AppendArticleText(string articleText)
        {
            if (!string.IsNullOrEmpty(EcString))
            {
                articleText = articleText + Environment.NewLine + EcString;
            }

            return articleText;
        }

        private void ManageOrderDeltas(int value)
        {
            // The delta is relative to the baseline, not to the previous value: a baseline of 10
            // and a new value of 7 gives -3.
            int valueDiff = value - _initialOrderQuantity;

            // In summarized grouping the delta goes to the order count changes container instead
            // of being stored against this row's own container.
            if (_model.Grouping == "SummarizedGrouping")
            {
                _model.AddOrderDeltaToOrderCountChangedContainer(FullMlfb, valueDiff);
                return;
            }

            _model.SetOrderDelta(FullMlfb, valueDiff, Container);
        }

        private void OnOpenDetailsPopupCommandExecute()
        {
            // A fresh OrderQuantities is built from the current quantity every time the popup
            // opens. Nothing is shown if the model has no popup service.
            var viewModel = new InfoViewModel(new OrderQuantities(_model, OrderQuantity, FullMlfb, Container));
            _model.PopupService?.ShowModal<InfoView>(viewModel);
        }

        public override void Refresh()
        {
            base.Refresh();
            // Caches are cleared first so the rereads below get fresh values from the model.
            _model.ClearCaches();
            UpdateOrderQuantity();
            UpdateDetailsRow();
            UpdateStepSize();
            // OrderMinimum is a computed property, so it needs its own notification.
            RaisePropertyChanged(nameof(OrderMinimum));
        }

        private void UpdateStepSize()
        {
            StepSize = _model.GetStepSize(Mlfb);
        }

        private void RegisterCommands()
        {
            OpenDetailsPopupCommand = new DelegateCommand(OnOpenDetailsPopupCommandExecute);
        }

        private void UpdateDetailsRow()
        {
            // ToList evaluates the model query once, so the Select, the Any and
            // IsDetailsRowInfoIconVisibile all work on the same list.
            DetailsRowTypes = _model.GetDetailsTypes(FullMlfb, OrderQuantity, Container).ToList();
            DetailsText = string.Join("\n", DetailsRowTypes.Select(x => _model.GetDetailsText(x, FullMlfb, Container)));
            // An empty type list gives an empty DetailsText and a hidden details row.
            ShowDataGridDetailsRow = DetailsRowTypes.Any();
            RaisePropertyChanged(nameof(IsDetailsRowInfoIconVisibile));
        }

        private void UpdateOrderQuantity()
        {
            _orderQuantity = _model.GetOrderQuantityForMlfb(FullMlfb, Container);

            // For optimized containers in summarized grouping, the model's quantity already
            // includes a stored delta, so the baseline subtracts it. A quantity of 12 with a delta
            // of 2 gives a baseline of 10, and the next edit is measured from 10.
            if (_model.IsOptimizedContainerType(UId) && _model.Grouping == "SummarizedGrouping")
            {
                _initialOrderQuantity = _orderQuantity - _model.GetOrderDelta(Mlfb, UId);
            }
            else
            {
                _initialOrderQuantity = _orderQuantity;
            }

            // Raised manually because the field was written directly, skipping the setter's delta
            // logic.
            RaisePropertyChanged(nameof(OrderQuantity));
        }

        #endregion

        #region Fields

        private readonly OrderListModernModel _model;

        private string _detailsText;

        /// <summary>
        /// Set in the constructor and reset only through Refresh, via UpdateOrderQuantity.
        /// </summary>
        private int _initialOrderQuantity;

        private int _orderQuantity;

        private string _priceString;

        private bool _showDataGridDetailsRow;

        private int _stepSize;

        private DriveTrainItemViewModel _driveTrain;

        #endregion
    }
}
