using System;
using Cyravex.Business.Model;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Price of an article, given per PriceQuantity units in the given currency.
    /// </summary>
    public class CommercialData
    {
        public CommercialData(string mlfb, string currency, string description, double price, int priceQuantity)
        {
            Currency = currency;
            Description = description;
            Mlfb = mlfb;
            Price = price;
            PriceQuantity = priceQuantity;
        }

        /// <summary>
        /// Throws NullReferenceException for a null article, because article.Mlfb is read before
        /// the body runs.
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


        public CommercialData Clone(IArticle article)
        {
            if (article == null)
            {
                throw new ArgumentNullException("article");
            }

            // The clone may only be attached to an article with the same Mlfb.
            if (Mlfb != article.Mlfb)
            {
                throw new Exception("The article can not be used with the mlfb.");
            }

            return new CommercialData(article, Currency, Description, Price, PriceQuantity) { PriceFound = PriceFound, PriceMode = PriceMode, ShowPrice = ShowPrice };
        }

        /// <summary>
        /// Total for exportQuantity units, rounded up to cents unless PriceQuantity is 1. Example:
        /// price 12.341 per 10 and quantity 3 gives 37.023 / 10 = 3.7023, rounded up to 3.71.
        /// </summary>
        public double GetPrice(int exportQuantity = 1)
        {
            var usePrice = Price * exportQuantity;

            // With a per-unit price the product is returned unrounded.
            if (PriceQuantity == 1)
            {
                return usePrice;
            }
            // Per 100 the product is rounded up before dividing, which amounts to rounding up to
            // cents. Example: 2.501 × 4 = 10.004, rounded up to 11, gives 0.11.
            if (PriceQuantity == 100)
            {
                return Math.Ceiling(usePrice) / 100;
            }
            return RoundUpToTwoDigits(usePrice / PriceQuantity);
        }

        /// <summary>
        /// Always rounds toward positive infinity. Example: 1.231 becomes 1.24, and 1.23 stays 1.23
        /// unless floating error nudges it upward.
        /// </summary>
        private static double RoundUpToTwoDigits(double value)
        {
            return Math.Ceiling(value * 100) / 100;
        }
    }
}
