/*
 * Defines an order-delta article that adds three persisted values, Number, NumberAuto and
 * EcString, to those of its Article base. The serialization constructor and GetObjectData must
 * read and write the same three keys, "Number", "NumberAuto" and "EcString", after the base class
 * has handled its own data. Clone and Update keep the concrete type OrderDelta and pass the
 * remaining work to base-class members.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Mlfb={Mlfb}, Type={Type}")]
    public class OrderDelta : Article
    {
        public struct PropertyNames
        {
            public const string Number = "Number";

            public const string NumberAuto = "NumberAuto";

            public const string Order = "Order";

            public const string EcString = "EcString";
        }

        public OrderDelta(string mlfb) : base(mlfb)
        {
            // The constructor fixes the type tag, so every instance built this way reports
            // "OrderDelta" whatever mlfb is passed.
            Type = "OrderDelta";
        }

        protected OrderDelta(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor runs first, so this check guards only the three reads below.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The keys must match those written in GetObjectData; a key missing from the stream
            // makes these reads fail.
            Number = info.GetInt32("Number");
            NumberAuto = info.GetInt32("NumberAuto");
            EcString = info.GetString("EcString");
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Base data is written first, matching the order the deserializing constructor reads
            // it back.
            base.GetObjectData(info, context);
            info.AddValue("Number", Number);
            info.AddValue("NumberAuto", NumberAuto);
            info.AddValue("EcString", EcString);
        }

        private int _number;

        [PersistentAttribute]
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                // There is no equality check, so every assignment calls NotifyPropertyChanged,
                // even when the new value equals the old one.
                var oldValue = _number;

                // manual operation on the fields
                _number = value;

                // raise 'changed' event, pass both old and new value.
                NotifyPropertyChanged<int>(() => Number, oldValue);
            }
        }

        private int _numberAuto;

        [PersistentAttribute]
        public int NumberAuto
        {
            get
            {
                return _numberAuto;
            }
            set
            {
                var oldValue = _numberAuto;

                // manual operation on the fields
                _numberAuto = value;

                // raise 'changed' event, pass both old and new value.
                NotifyPropertyChanged<int>(() => NumberAuto, oldValue);
            }
        }

        private string _ecString;

        [PersistentAttribute]
        public string EcString
        {
            get
            {
                return _ecString;
            }
            set
            {
                // An unchanged value skips the assignment; unlike Number and NumberAuto, this
                // setter makes no NotifyPropertyChanged call.
                if (Equals(value, _ecString))
                {
                    return;
                }

                _ecString = value;
            }
        }

        public override object Clone()
        {
            // The constructor sets Type and Mlfb, and CopyPropertiesTo then carries over the
            // remaining properties.
            var cloned = new OrderDelta(Mlfb);
            CopyPropertiesTo(cloned);

            return cloned;
        }

        public void Update(object obj)
        {
            // A null argument also fails this cast, so it gets an ArgumentException rather than an
            // ArgumentNullException.
            var valueObj = obj as OrderDelta;
            if (null == valueObj)
            {
                throw new ArgumentException("obj is not of type OrderDelta");
            }

            base.Update(obj);
        }
    }
}
