/*
 * Represents a price held in cents, with a separate current amount, a calculated flag, a currency
 * and a price type, and writes itself to a serialization context. The deserialization constructor
 * and Serialize handle the fields in the same order, so either one only works together with the
 * other. The amount constructor starts the current amount equal to the base amount. PriceInEuro is
 * derived from the current amount only.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Debugging;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Business.ProductDefinition.Model.Prices
{
    [DebuggerDisplay("Id={Id}, Name={Name}, PriceType={PriceType}, PriceCents={PriceCents}, CurrentPriceCents={CurrentPriceCents}, IsCalculated={IsCalculated}, Currency={Currency}")]
    public class Price : DeliveryElement
    {
        private long _priceCents;

        public Price(Runtime.Serialization.IDeserializationContext context)
            : base(context)
        {
            // Reads the current amount, the base amount, the flag, the currency and the type, in
            // the order Serialize writes them. Reordering either side breaks round-tripping.
            CurrentPriceCents = context.ReadLong();
            // Assigns the backing field directly, bypassing the SetPropertyValue path that the
            // PriceCents setter uses.
            _priceCents = context.ReadLong();
            IsCalculated = context.ReadBool();
            Currency = context.ReadString();
            PriceType = context.ReadEnum<PriceType>();
        }

        public Price(long priceCents, PriceType priceType, bool isCalculated = false, string currency = null) : base(nameof(Price), true)
        {
            IsCalculated = isCalculated;
            // Only null falls back to "Euro". An empty string is kept as given.
            Currency = currency ?? "Euro";
            PriceType = priceType;
            PriceCents = priceCents;
            // Both amounts start equal. Later changes to PriceCents leave CurrentPriceCents
            // unchanged.
            CurrentPriceCents = priceCents;
        }

        public Price(string typeName, bool initializeId) : base(string.Empty, typeName, initializeId)
        {
        }


        [PersistentAttribute]
        public string Currency { get; set; }

        /// <summary>
        /// Marked PersistentAttribute(false) unlike PriceCents, yet Serialize still writes it.
        /// </summary>
        [PersistentAttribute(false)]
        [Variable]
        public long CurrentPriceCents { get; set; }

        public bool IsCalculated { get; set; }


        [PersistentAttribute]
        public long PriceCents
        {
            get => _priceCents;
            set => SetPropertyValue(nameof(PriceCents), value, ref _priceCents);
        }

        /// <summary>
        /// Divides the current amount, not PriceCents, by 100.0, so 1999 cents gives 19.99.
        /// </summary>
        public double PriceInEuro => CurrentPriceCents / 100.0;

        [PersistentAttribute]
        public PriceType PriceType { get; set; }

        public override void Serialize(Runtime.Serialization.ISerializationContext context)
        {
            base.Serialize(context);

            // Written in the order the deserialization constructor reads back.
            context.Write(CurrentPriceCents);
            context.Write(_priceCents);
            context.Write(IsCalculated);
            context.Write(Currency);
            context.Write(PriceType);
        }
    }
}
