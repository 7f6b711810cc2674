using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Cyravex {
    /// <summary>
    ///     The defined exception on method invokation.
    /// </summary>
    [Serializable]
    public class MethodInvokeException : Exception {
        /// <summary>
        ///     Constructor with <see cref="MethodInfo" />.
        ///     Contains name information of <paramref name="methodInfo" />.
        /// </summary>
        /// <param name="methodInfo">The <see cref="MethodInfo" /> which caused the exception.</param>
        /// <exception cref="System.ArgumentNullException">Parameter is null.</exception>
        public MethodInvokeException(MethodInfo methodInfo) : this(CreateMessage(methodInfo)) {
            if (null == methodInfo) {
                throw new ArgumentNullException(nameof(methodInfo));
            }
        }

        /// <summary>
        ///     Constructor with <see cref="MethodInfo" />
        ///     and <paramref name="inner" />.<exception cref="System.ArgumentNullException">Parameter is null.</exception>
        /// </summary>
        public MethodInvokeException(MethodInfo methodInfo, Exception inner) : this(CreateMessage(methodInfo), inner) {
            if (null == methodInfo) {
                throw new ArgumentNullException(nameof(methodInfo));
            }
        }

        /// <summary>
        ///     Constructor with message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public MethodInvokeException(string message) : base(message) {}

        /// <summary>
        ///     Constructor with message
        ///     and inner exception.
        /// </summary>
        public MethodInvokeException(string message, Exception inner) : base(message, inner) {}

        /// <summary>
        ///     The serialization constructor.
        /// </summary>
        protected MethodInvokeException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <summary>
        /// Static because it runs inside a constructor initializer, where no instance members are
        /// available yet.
        /// </summary>
        private static string CreateMessage(MethodInfo methodInfo) {
            // Both MethodInfo constructors call this from their initializer, before their own
            // bodies run, so a null argument raises ArgumentNullException here first.
            if (null == methodInfo) {
                throw new ArgumentNullException(nameof(methodInfo));
            }
            // Uses ReflectedType, the type the MethodInfo was obtained from, not the declaring
            // type. For method Run obtained from Worker, the message is "Error on invokation of
            // method Worker.Run".
            return string.Format("Error on invokation of method {0}.{1}", methodInfo.ReflectedType.Name,
                methodInfo.Name);
        }
    }
}
