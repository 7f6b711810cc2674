/*
 * Exception thrown by the property grid code, for example by the item factory for an unknown value
 * type; all four constructors pass straight to Exception.
 */
using System;
using System.Runtime.Serialization;


namespace Cyravex.PropertyGrid
{
    [Serializable]
    class PropertyGridItemException : Exception
    {
        public PropertyGridItemException()
        {
        }

        public PropertyGridItemException(string message)
            : base(message)
        {
        }

        public PropertyGridItemException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Lets the serializable exception be rebuilt from SerializationInfo during
        /// deserialization.
        /// </summary>
        protected PropertyGridItemException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        
    }
}
