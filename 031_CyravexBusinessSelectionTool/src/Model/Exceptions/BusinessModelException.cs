/*
 * Defines a serializable exception for business-model errors, with the usual empty, message,
 * inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model.Exceptions
{
    [Serializable]
    public class BusinessModelException : Exception
    {
        public BusinessModelException()
        {
        }

        public BusinessModelException(string message) : base(message)
        {
        }

        public BusinessModelException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Lets the [Serializable] type be rebuilt from serialized data by passing info and context
        /// to Exception.
        /// </summary>
        protected BusinessModelException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
