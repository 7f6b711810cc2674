/*
 * Holds commercial data for an Mlfb: currency, description, a price per price quantity, and
 * optionally both a list price and a customer price. Price and ShowPrice carry the values of the
 * current PriceMode, and WithPriceMode builds a copy for another mode from the stored pair of
 * prices. GetPrice turns Price into the amount for an export quantity, dividing by the price
 * quantity and rounding up to cents.
 */
using System;
using Cyravex.Business.Model;

namespace Cyravex.Business.SelectionTool.Model
{
    public class CommercialData
    {
        /// <summary>
        /// With a single price, the list and customer prices both equal it and both may be shown;
        /// PriceFound and ShowPrice stay true from their initializers, and PriceMode keeps its
        /// default value.
        /// </summary>
        public CommercialData(string mlfb, string currency, string description, double price, int priceQuantity)
        {
            Currency = currency;
            Description = description;
            Mlfb = mlfb;
            Price = price;
            PriceQuantity = priceQuantity;
            ListPrice = price;
            CustomerPrice = price;
            ShowListPrice = true;
            ShowCustomerPrice = true;
        }

        /// <summary>
        /// The mall's answer with both prices; <see cref="Price"/> and <see cref="ShowPrice"/> follow the price mode.
        /// </summary>
        public CommercialData(string mlfb, string currency, string description, double listPrice, double customerPrice,
            PriceMode priceMode, int quantity, string unitUiValue, decimal units, bool showListPrice, bool showCustomerPrice, bool found)
            : this(mlfb, currency, description, priceMode == PriceMode.CustomerPrice ? customerPrice : listPrice, quantity)
        {
            // The chained constructor has already set Price from the chosen mode and has set both
            // stored prices to that same value, so these lines overwrite them with the real pair.
            ListPrice = listPrice;
            CustomerPrice = customerPrice;
            UnitUiValue = unitUiValue;
            Units = units;
            ShowListPrice = showListPrice;
            ShowCustomerPrice = showCustomerPrice;
            PriceMode = priceMode;
            PriceFound = found;
            ShowPrice = priceMode == PriceMode.CustomerPrice ? showCustomerPrice : showListPrice;
        }

        /// <summary>
        /// article.Mlfb is read in the chained call, so a null article throws
        /// NullReferenceException before this body runs.
        /// </summary>
        public CommercialData(IArticle article, string currency, string description, double price, int priceQuantity)
            : this(article.Mlfb, currency, description, price, priceQuantity)
        {
            Article = article;
        }

        public IArticle Article { get; private set; }
        public string Currency { get; private set; }
        public string Description { get; private set; }
        public string Mlfb { get; private set; }
        public double Price { get; set; }
        public int PriceQuantity { get; private set; }

        /// <summary>False when the price service knows no price for the article (Price is then not meaningful).</summary>
        public bool PriceFound { get; set; } = true;

        /// <summary>
        /// False when the price may not be shown (price on request).
        /// </summary>
        public bool ShowPrice { get; set; } = true;

        /// <summary>Whether Price is the list price or the customer's price.</summary>
        public PriceMode PriceMode { get; set; }

        public double ListPrice { get; private set; }

        public double CustomerPrice { get; private set; }

        public bool ShowListPrice { get; private set; }

        public bool ShowCustomerPrice { get; private set; }

        public string UnitUiValue { get; private set; }

        public decimal Units { get; private set; }

        /// <summary>
        /// A copy whose price is the one of the given price mode.
        /// </summary>
        public CommercialData WithPriceMode(PriceMode priceMode)
        {
            // The copy is rebuilt from ListPrice and CustomerPrice, so a value assigned to Price
            // through its public setter does not reach the copy; Article is carried over through
            // the initializer.
            return new CommercialData(Mlfb, Currency, Description, ListPrice, CustomerPrice, priceMode, PriceQuantity, UnitUiValue, Units,
                ShowListPrice, ShowCustomerPrice, PriceFound) { Article = Article };
        }


        public CommercialData Clone(IArticle article)
        {
            if (article == null)
            {
                throw new ArgumentNullException("article");
            }

            if (Mlfb != article.Mlfb)
            {
                throw new Exception("The article can not be used with the mlfb.");
            }

            // The copy uses the single-price constructor with the current Price, so its ListPrice
            // and CustomerPrice both equal Price, both Show flags are true, and UnitUiValue and
            // Units are left unset; only PriceFound, PriceMode and ShowPrice are copied.
            return new CommercialData(article, Currency, Description, Price, PriceQuantity) { PriceFound = PriceFound, PriceMode = PriceMode, ShowPrice = ShowPrice };
        }

        public double GetPrice(int exportQuantity = 1)
        {
            // Examples: Price 2.5 with PriceQuantity 1 and exportQuantity 3 returns 7.5,
            // unrounded. With PriceQuantity 100, a Price of 12.3 is rounded up to 13 and then
            // gives 0.13. With PriceQuantity 10, a Price of 12.341 gives 1.2341, which rounds up
            // to 1.24.
            var usePrice = Price * exportQuantity;

            if (PriceQuantity == 1)
            {
                return usePrice;
            }
            if (PriceQuantity == 100)
            {
                return Math.Ceiling(usePrice) / 100;
            }
            return RoundUpToTwoDigits(usePrice / PriceQuantity);
        }

        private static double RoundUpToTwoDigits(double value)
        {
            // This rounds up to the next cent, so 1.231 becomes 1.24; negative values move toward
            // zero, so -1.239 becomes -1.23.
            return Math.Ceiling(value * 100) / 100;
        }
    }
}
