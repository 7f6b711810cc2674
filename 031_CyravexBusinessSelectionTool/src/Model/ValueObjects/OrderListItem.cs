/*
 * Holds one row of an order list: order number, EAN, ordered and configured quantities, UID,
 * foreign flag, E/C row data and price state, plus the Mlfb object in FullMlfb. Public
 * constructors build a row from raw strings or from an Mlfb. Clone copies a row through the
 * private parameterless constructor.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Reflection;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    [DebuggerDisplay("Mlfb {Mlfb} OrderQuantity: {OrderQuantity} ContainerId {Container.Name}")]
    public class OrderListItem
    {
		/// <summary>
		/// FullMlfb is built from the order number and UID, and ecRawString is stored exactly as
		/// passed.
		/// </summary>
		public OrderListItem(string mlfb, string ean, int orderQuantity, int configuredQuantity, string uid, bool isForeignProduct,string ecRawString)
        {
            Mlfb                  = mlfb;
            Ean                   = ean;
            OrderQuantity         = orderQuantity;
            ConfiguredQuantity    = configuredQuantity;
            Uid                   = uid;
            IsForeignProduct = isForeignProduct;
	        EcRawString = ecRawString;
            FullMlfb = new Mlfb(mlfb, uid);
        }

        /// <summary>
        /// An item of a product that is not foreign and has no E/C rows (the packages that order optimization adds).
        /// </summary>
        public OrderListItem(string mlfb, string ean, int orderQuantity, int configuredQuantity, string uid)
            : this(mlfb, ean, orderQuantity, configuredQuantity, uid, false, null)
        {
        }

        /// <summary>
        /// Takes every value from the given Mlfb, joining its E/C rows with newlines into
        /// EcRawString.
        /// </summary>
        public OrderListItem(Mlfb mlfb, int orderQuantity, int configuredQuantity)
        {
            FullMlfb = mlfb;
            Mlfb = mlfb.OrderNumber;
            Ean = mlfb.Ean;
            OrderQuantity = orderQuantity;
            ConfiguredQuantity = configuredQuantity;
            Uid = mlfb.GetUId();
            IsForeignProduct = mlfb.IsForeignProduct;
            EcRawString = mlfb.GetEcRowsAsRawText("\n", false);
        }

        public int ConfiguredQuantity { get; private set; }

        public Identifiable Container { get; set; }

        public string Currency { get; set; }

        public string EcRawString { get; private set; }

        public bool IsForeignProduct { get; set; }

        /// <summary>
        /// Until set, MallOrderQuantity follows OrderQuantity. For example, with OrderQuantity 5 it
        /// reads 5, but once it is set to 10 later changes to OrderQuantity no longer affect it.
        /// </summary>
        private int? _mallOrderQuantity;
        public int MallOrderQuantity
        {
            get => _mallOrderQuantity ?? OrderQuantity;
            set => _mallOrderQuantity = value;
        }

        public string Mlfb          { get; set; }
        public string Ean           { get; private set; }
        public int    OrderQuantity { get; set; }

        public double SingleUnitPrice { get; set; }

        /// <summary>
        /// A unit price of zero: the price is on request (or not fetched yet).
        /// </summary>
        public bool IsSingleUnitPriceZero => Math.Abs(SingleUnitPrice) < double.Epsilon;

        /// <summary>
        /// False when the commercial service found no price for this item.
        /// </summary>
        public bool PriceFound { get; set; } = true;

        /// <summary>
        /// The cart entry that a registration answered with (a drive train), put in the mall cart instead of the order number.
        /// </summary>
        public UnknownCartItem UnknownCartItem { get; set; }

        public string Uid { get; set; }

        /// <summary>
        /// Starts as an empty dictionary rather than null, like ERow below.
        /// </summary>
        public Dictionary<string, string> CRow { get; set; } = new Dictionary<string, string>();

        public Dictionary<string, string> ERow { get; set; } = new Dictionary<string, string>();

        public Mlfb FullMlfb { get; set; }

        private OrderListItem()
        {
        }

        /// <summary>
        /// The E/C row dictionaries are copied into new ones, so editing the clone's rows leaves
        /// the original unchanged. FullMlfb and UnknownCartItem remain shared references.
        /// Container, Currency, SingleUnitPrice and MallOrderQuantity are not copied, so the clone
        /// starts with a null container and currency, a price of 0 and MallOrderQuantity following
        /// OrderQuantity.
        /// </summary>
        public OrderListItem Clone()
        {
            var clone = new OrderListItem()
            {
                Mlfb = this.Mlfb,
                Ean = this.Ean,
                OrderQuantity = this.OrderQuantity,
                ConfiguredQuantity = this.ConfiguredQuantity,
                Uid = this.Uid,
                IsForeignProduct = this.IsForeignProduct,
                EcRawString = this.EcRawString,
                ERow = this.ERow?.ToDictionary(item => item.Key, item => item.Value),
                CRow = this.CRow?.ToDictionary(item => item.Key, item => item.Value),
                FullMlfb = FullMlfb,
                PriceFound = PriceFound,
                UnknownCartItem = UnknownCartItem
            };

            return clone;
        }
    }
}
