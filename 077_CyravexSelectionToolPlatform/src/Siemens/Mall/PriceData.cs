/*
 * Holds one article's price lookup result: whether it was found, the prices, the quantity and unit
 * details, and flags saying which prices to display. Every value is set in the constructor. Only
 * UnitUiValue and Units can be changed afterwards.
 */
namespace Cyravex.SelectionTool.Platform.Siemens.Mall
{
    internal class PriceData
    {
        /// <summary>
        /// Arguments map one-to-one onto properties by position. Several have the same type (three
        /// decimals, two bools), so a swapped argument still compiles.
        /// </summary>
        public PriceData(bool found,
                         string currency,
                         string description,
                         string mlfb,
                         decimal listPrice,
                         decimal customerPrice,
                         int priceQuantity,
                         string unitUiValue,
                         decimal units,
                         bool showListPrice,
                         bool showCustomerPrice)
        {
            Found = found;
            Currency = currency;
            Description = description;
            Mlfb = mlfb;
            ListPrice = listPrice;
            CustomerPrice = customerPrice;
            PriceQuantity = priceQuantity;
            UnitUiValue = unitUiValue;
            Units = units;
            ShowListPrice = showListPrice;
            ShowCustomerPrice = showCustomerPrice;
        }

        public string Currency { get; }

        public string Description { get; }

        public bool Found { get; }

        public string Mlfb { get; }

        public decimal ListPrice { get; }

        public decimal CustomerPrice { get; }

        public int PriceQuantity { get; }

        /// <summary>
        /// Unlike the other properties, this one and Units have public setters.
        /// </summary>
        public string UnitUiValue { get; set; }

        public decimal Units { get; set; }

        public bool ShowListPrice { get; }

        public bool ShowCustomerPrice { get; }
    }
}
