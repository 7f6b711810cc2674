/*
 * Describes one group of identical slaves: an article number, a count, and a sorted accessory
 * list. The price is hidden (null) for non-members and falls back to a localized "price on
 * request" text when no price is set. Each change to the counter raises property notification and
 * the internal SlaveCounterChanged event. Owners can use this to react to count edits, and they
 * can use IsSameConfiguration to find an existing group before adding a new one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Text;
using Cyravex.Windows;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details
{
    [DebuggerDisplay("Counter={SlaveCounter}, Mlfb={ArticleNumber}")]
    public class SlaveViewModel : ViewModelBase
    {
        public SlaveViewModel(String mlfb, Int32 counter, IEnumerable<String> accessories)
        {
            // Accessories are sorted here, so the list is shown in a fixed order whatever order
            // the caller gives.
            this.Accessories = new ObservableCollection<String>(accessories.OrderBy(a => a));
            this.ArticleNumber = mlfb;
            this.SlaveCounter = counter;
        }

        public ObservableCollection<String> Accessories { get; private set; }
        public String ArticleNumber { get; private set; }

        public String SinglePrice
        {
            get
            {
                // Non-members get null rather than any price text.
                if (!ServiceHelper.CommercialService.IsMember())
                {
                    return null;
                }
                // A null or empty stored price falls through to the localized price-on-request
                // text.
                if (!String.IsNullOrEmpty(this._singlePrice))
                {
                    return this._singlePrice;
                }

                return ServiceHelper.LocaleText.GetText(PriceOnRequest);
            }
            set
            {
                this._singlePrice = value;
                this.RaisePropertyChanged(nameof(this.SinglePrice));
            }
        }

        public Int32 SlaveCounter
        {
            get { return this._slaveCounter; }
            set
            {
                // Raises both the notification and the event even when the value is unchanged.
                this._slaveCounter = value;
                this.RaisePropertyChanged(nameof(this.SlaveCounter));
                this.SlaveCounterChanged?.Invoke(this);
            }
        }

        public IGraphicPresenterArea SlaveGraphic
        {
            get
            {
                // Not cached, so each read creates a new icon presenter; after Dispose clears
                // ArticleNumber, it returns null.
                if (String.IsNullOrEmpty(this.ArticleNumber))
                {
                    return null;
                }
                var arguments = new GraphicMetaInfos(ServiceHelper.ProductService, ImageTypes.Icon);
                return GraphicPresenterFactory.GetGraphicPresenter(this.ArticleNumber, arguments);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // Clearing the event drops all subscribers, so later counter changes notify no owner.
            this.ArticleNumber = null;
            this.SlaveCounterChanged = null;
        }

        public Boolean IsSameConfiguration(String mlfb, IEnumerable<String> accessories)
        {
            // Plain string inequality, so the comparison is ordinal and case-sensitive.
            if (mlfb != this.ArticleNumber)
            {
                return false;
            }

            // Order-insensitive but duplicate-sensitive: {B, A} matches {A, B}, while {A, A} does
            // not match {A}.
            return this.Accessories.OrderBy(a => a).ToList().SequenceEqual(accessories.OrderBy(a => a).ToList());
        }

        internal event Action<SlaveViewModel> SlaveCounterChanged;

        /// <summary>
        /// A text key resolved through LocaleText, not the displayed text itself.
        /// </summary>
        private const String PriceOnRequest = "MDC.Popup.SlavesEditor.PriceOnRequest";

        private String _singlePrice;
        private Int32 _slaveCounter;
    }
}
