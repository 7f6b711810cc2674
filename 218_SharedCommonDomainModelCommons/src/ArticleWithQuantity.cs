using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// An article of a parts list: its order number (MLFB, stored without hyphens), type, quantity and manufacturer.
    /// Also holds the MLFB notation helpers (hyphens after the 7th and 12th character, short options after "-Z ").
    /// </summary>
    [Serializable]
    public class ArticleWithQuantity : EqualityComparerBase<ArticleWithQuantity>, ICloneable<ArticleWithQuantity>
    {
        private const string SpecialOptionToken = "-Z ";

        public ArticleWithQuantity(string orderNumber, ArticleType type, int quantity = 1, string manufacturerName = null)
        {
            OrderNumber = RemoveHyphens(orderNumber);
            Type = type;
            Quantity = quantity;
            ManufacturerName = manufacturerName;
        }

        public string OrderNumber { get; }

        public ArticleType Type { get; }

        public int Quantity { get; }

        public string ManufacturerName { get; }

        public string OrderNumberWithSeparators => AddHyphens(OrderNumber);

        /// <summary>The order number without hyphens, short options and extension texts.</summary>
        public string OrderNumberWithoutShortOptions => SplitOrderNumberAndShortOptions(OrderNumber).OrderNumber;

        /// <summary>The short options of the order number, '+'-separated.</summary>
        public string ShortOptions => SplitOrderNumberAndShortOptions(OrderNumber).ShortOptions;

        /// <summary>
        /// A Siemens MLFB (not a solution partner's number): only these carry Y options to split off.
        /// </summary>
        public bool IsSiemensStyle => OrderNumber != null && !FromSolutionPartner(OrderNumber);

        public ArticleWithQuantity Clone() => new ArticleWithQuantity(OrderNumber, Type, Quantity, ManufacturerName);

        public override bool Equals(object obj) =>
            obj is ArticleWithQuantity other && OrderNumber == other.OrderNumber && Type == other.Type &&
            Quantity == other.Quantity && ManufacturerName == other.ManufacturerName;

        public override int GetHashCode() => HashCode.Combine(OrderNumber, Type, Quantity, ManufacturerName);

        /// <summary>
        /// Order numbers of solution partners carry a ':' at index 3 and are never reformatted.
        /// </summary>
        private static bool FromSolutionPartner(string orderNumber) => orderNumber?.Length >= 4 && orderNumber[3] == ':';

        private static (string BeforeSpecialOption, string SpecialOption) SplitAtSpecialOption(string orderNumber)
        {
            var specialIndex = orderNumber.IndexOf(SpecialOptionToken, StringComparison.InvariantCulture);
            return specialIndex < 0 ? (orderNumber, string.Empty) : (orderNumber[..specialIndex], orderNumber[specialIndex..]);
        }

        /// <summary>
        /// Removes the hyphens of the MLFB; the part from "-Z " on is kept as it is.
        /// </summary>
        public static string RemoveHyphens(string orderNumber)
        {
            if (orderNumber == null || FromSolutionPartner(orderNumber))
            {
                return orderNumber;
            }

            var (beforeSpecialOption, specialOption) = SplitAtSpecialOption(orderNumber);
            return beforeSpecialOption.Replace("-", "") + specialOption;
        }

        /// <summary>
        /// Puts the MLFB hyphens after the 7th and the 12th character, e.g. "6SL32101PE218UL0" gives "6SL3210-1PE21-8UL0".
        /// </summary>
        public static string AddHyphens(string orderNumber)
        {
            if (orderNumber == null || FromSolutionPartner(orderNumber))
            {
                return orderNumber;
            }

            var (beforeSpecialOption, specialOption) = SplitAtSpecialOption(orderNumber);
            beforeSpecialOption = beforeSpecialOption.Replace("-", "");
            if (beforeSpecialOption.Length > 12)
            {
                beforeSpecialOption = beforeSpecialOption[..7] + "-" + beforeSpecialOption[7..12] + "-" + beforeSpecialOption[12..];
            }
            else if (beforeSpecialOption.Length > 7)
            {
                beforeSpecialOption = beforeSpecialOption[..7] + "-" + beforeSpecialOption[7..];
            }

            return beforeSpecialOption + specialOption;
        }

        /// <summary>
        /// Splits a full order number ("6SL3210-1PE21-8UL0-Z G15+K31 {text}") into the order number without hyphens,
        /// the short options ('+'-separated) and the extension texts ("{...}" parts, blank-separated).
        /// </summary>
        public static (string OrderNumber, string ShortOptions, string ExtensionTexts) SplitOrderNumberAndShortOptions(string fullOrderNumber)
        {
            if (string.IsNullOrEmpty(fullOrderNumber))
            {
                return (fullOrderNumber, string.Empty, string.Empty);
            }

            var extensionStart = fullOrderNumber.IndexOf('{');
            var orderNumberWithOptions = extensionStart < 0 ? fullOrderNumber : fullOrderNumber[..extensionStart].TrimEnd();
            var operations = new OrderNumberOperations(fullOrderNumber);
            var options = new OrderNumberOperations(orderNumberWithOptions).GetShortOptions().ToList();
            return (RemoveHyphens(operations.GetOrderNumber()),
                OrderNumberOperations.GetShortOptionsAsString(options, OrderNumberOperations.ShortOptionsDelimiterPlus),
                string.Join(" ", operations.GetExtensionLines()));
        }

        /// <summary>
        /// Splits short options at blanks and '+' signs.
        /// </summary>
        public static List<string> SplitShortOptionsToList(string shortOptions) => OrderNumberOperations.SplitShortOptions(shortOptions);
    }
}
