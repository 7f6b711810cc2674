/*
 * Wraps an object with a HasValue flag so that a value explicitly set to null can be told apart
 * from one never set. The implicit conversions let numbers and strings be assigned directly.
 */
namespace Cyravex
{
    public class NullableObject
    {
        #region Fields

        private object _value;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves HasValue false, since Value is never assigned.
        /// </summary>
        public NullableObject()
        {
        }

        /// <summary>
        /// Assigns through the Value setter, so HasValue becomes true even when value is null.
        /// </summary>
        public NullableObject(object value)
        {
            Value = value;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Each numeric conversion boxes the number into a new instance with HasValue true.
        /// </summary>
        public static implicit operator NullableObject(byte value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(decimal value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(short value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(int value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(long value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(float value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(sbyte value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(ushort value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(uint value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(ulong value)
        {
            return new NullableObject(value);
        }

        public static implicit operator NullableObject(double value)
        {
            return new NullableObject(value);
        }

        /// <summary>
        /// A null string still yields an instance with HasValue true and a null Value.
        /// </summary>
        public static implicit operator NullableObject(string value)
        {
            return new NullableObject(value);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Only the Value setter turns this on, and nothing in the class turns it off again.
        /// </summary>
        public bool HasValue { get; private set; }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                HasValue = true;
            }
        }

        #endregion
    }
}
