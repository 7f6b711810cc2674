/*
 * Base for targets that keeps the raw string properties and converts them when they are read.
 */
namespace Cyravex.Logging.Targets
{
    using System;
    using System.Collections.Generic;

    internal abstract class LogTargetBase : ILogTarget
    {
        protected LogTargetBase(IReadOnlyDictionary<string, string> properties)
        {
            this.RawProperties = properties;
        }

        protected IReadOnlyDictionary<string, string> RawProperties { get; }

        public abstract void Log(Log entry);

        /// <summary>
        /// A missing key yields the default. A present value goes through Convert.ChangeType, so
        /// "500" becomes 500 for an int, and text that cannot be converted throws when it is read.
        /// </summary>
        protected T GetValue<T>(string propertyKey, T defaultValue)
        {
            if (!this.RawProperties.TryGetValue(propertyKey, out var rawValue))
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(rawValue, typeof(T));
        }
    }
}
