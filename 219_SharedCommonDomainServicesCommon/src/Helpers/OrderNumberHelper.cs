/*
 * Builds and compares order numbers made of a base number plus short options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using static System.String;

namespace Shared.Common.DomainServices.Commons.Helpers
{
    public static class OrderNumberHelper
    {
        #region Public methods

        /// <summary>
        /// Primary number: if merging the product data into the input succeeds, it is the input's
        /// number with short options joined by '+'; otherwise it is the product data's number in
        /// the same form. Secondary number: the product data's number with short options in the
        /// default format of the parameterless call. A non-empty extension text is appended to both
        /// after one space.
        /// </summary>
        public static OrderNumbers GetOrderNumbersFromInputAndProductData(string inputOrderNumber, IEnumerable<string> inputShortOptions, string orderNumberFromProductData, IEnumerable<string> shortOptionsFromProductData, string extensionText)
        {
            var input = new OrderNumberOperations(inputOrderNumber, inputShortOptions);
            var fromProductData = new OrderNumberOperations(orderNumberFromProductData, shortOptionsFromProductData);

            var primaryOrderNumber = input.Merge(fromProductData) ? input.GetOrderNumberWithShortOptionsAsString('+') : fromProductData.GetOrderNumberWithShortOptionsAsString('+');

            var secondaryOrderNumber = fromProductData.GetOrderNumberWithShortOptionsAsString();

            if (!IsNullOrEmpty(extensionText))
            {
                primaryOrderNumber += " ";
                secondaryOrderNumber += " ";
                primaryOrderNumber += extensionText;
                secondaryOrderNumber += extensionText;
            }

            return new OrderNumbers(primaryOrderNumber, null, secondaryOrderNumber);
        }
        /// <summary>
        /// Two nulls count as equal. Secondary order numbers are sorted by OrderNumber before
        /// comparing, so the same entries in a different order still match. Primary numbers must be
        /// equal via ==.
        /// </summary>
        public static bool CompareOrderNumbersIgnoreOrder((IOrderNumbers, IOrderNumbers) orderNumbers)
        {
            var (first, second) = orderNumbers;
            if (first == null && second == null)
            {
                return true;
            }

            var orderedSecondaryOrderNumbers1 =
                orderNumbers.Item1?.SecondaryOrderNumbers.OrderBy(x => x.OrderNumber);
            var orderedSecondaryOrderNumbers2 =
                orderNumbers.Item2?.SecondaryOrderNumbers.OrderBy(x => x.OrderNumber);

            return orderNumbers.Item1?.PrimaryOrderNumber == orderNumbers.Item2?.PrimaryOrderNumber &&
                   orderedSecondaryOrderNumbers1.SequenceEqualSafe(orderedSecondaryOrderNumbers2);
        }

        #endregion
    }
}
