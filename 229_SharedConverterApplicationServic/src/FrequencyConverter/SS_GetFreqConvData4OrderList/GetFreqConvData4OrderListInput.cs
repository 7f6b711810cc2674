/*
 * Immutable input for the order-list lookup: a product id, a culture, a configuration context and
 * order numbers. Equals and GetHashCode cover all four members. Clone copies each member that is
 * not null by calling its own Clone.
 */
using System;
using System.Globalization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList
{
    public class GetFreqConvData4OrderListInput : EqualityComparerBase<GetFreqConvData4OrderListInput>, ICloneable<GetFreqConvData4OrderListInput>
    {
        public GetFreqConvData4OrderListInput(FreqConvProductId productId, CultureInfo cultureInfo, IConfigContext configContext, IOrderNumbers orderNumbers)
        {
            ProductId = productId;
            CultureInfo = cultureInfo;
            ConfigContext = configContext;
            OrderNumbers = orderNumbers;
        }

        public FreqConvProductId ProductId { get; }
        public CultureInfo CultureInfo { get; }
        public IConfigContext ConfigContext { get; }
        public IOrderNumbers OrderNumbers { get; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetFreqConvData4OrderListInput input))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(ProductId, input.ProductId))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(CultureInfo, input.CultureInfo))
            {
                return false;
            }

            // The configuration contexts are compared through a null-aware helper so that two
            // inputs without a context still compare equal.
            if (!AreConfigContextsEqual(ConfigContext, input.ConfigContext))
            {
                return false;
            }

            // The static object.Equals returns true when both references are the same or both are
            // null, returns false when only one is null, and otherwise calls the virtual Equals of
            // OrderNumbers.
            return Equals(OrderNumbers, input.OrderNumbers);
        }

        /// <summary>
        /// Two null contexts are equal and one null context is unequal. Only when both are present
        /// does the comparison go to x.Equals(y), so x is never null at that call.
        /// </summary>
        private static bool AreConfigContextsEqual(IConfigContext x, IConfigContext y)
        {
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.Equals(y);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ProductId, CultureInfo, ConfigContext, OrderNumbers);
        }

        public GetFreqConvData4OrderListInput Clone()
        {
            // CultureInfo.Clone returns object, so the copy is cast back with as. A null member
            // stays null in the clone.
            return new GetFreqConvData4OrderListInput(ProductId?.Clone(), CultureInfo?.Clone() as CultureInfo, ConfigContext?.Clone(), OrderNumbers?.Clone());
        }
    }
}
