// Logging from an object's own context (this.Warning(e), this.Error(e)), as the selection tool's view models call it.
using System;

namespace Cyravex.Logging
{
    public static class LogExtensions
    {
        /// <summary>Logs the exception as a warning with the object as sender.</summary>
        public static void Warning(this object sender, Exception exception) => GLog.Warning(sender, exception);

        /// <summary>Logs the exception as an error with the object as sender.</summary>
        public static void Error(this object sender, Exception exception) => GLog.Error(sender, exception);
    }
}
