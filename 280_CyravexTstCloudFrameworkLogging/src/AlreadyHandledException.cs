using System;

namespace Cyravex.TstCloud.Framework.Logging {
    /// <summary>An exception that has already been handled and thus can be ignored.</summary>
    public class AlreadyHandledException : Exception {
        /// <summary>Creates a new instance of the <see cref="AlreadyHandledException" /> class.</summary>
        public AlreadyHandledException() {
        }
    }
}
