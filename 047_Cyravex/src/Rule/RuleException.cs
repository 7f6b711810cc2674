/*
 * Exception for a failure inside a rule, whose message puts the rule's runtime type name in front
 * of the supplied text.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Rule
{
    [Serializable]
    public class RuleException : Exception
    {
        public RuleException(IRule rule, string message) : this(rule, message, null) { }

        /// <summary>
        /// The rule is dereferenced while the base message is built, so a null rule throws
        /// NullReferenceException rather than producing this exception.
        /// </summary>
        public RuleException(IRule rule, string message, Exception inner) : base($"error caused in rule {rule.GetType().Name}, error: {message}", inner)
        {
        }

        protected RuleException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
