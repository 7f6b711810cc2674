/*
 * Maps lowercase type keys to target classes and builds instances from property dictionaries.
 */
namespace Cyravex.Logging.Targets
{
    using System;
    using System.Collections.Generic;

    public class LogTargetFactory : ILogTargetFactory
    {
        private readonly Dictionary<string, Type> _typeMap;

        public LogTargetFactory()
        {
            _typeMap = new Dictionary<string, Type>
            {
                { "debugger", typeof(DebuggerTarget) },
                { "console", typeof(ConsoleTarget) },
                { "file", typeof(FileTarget) }
            };
        }
        
        /// <summary>
        /// Lookup is case-sensitive, so "File" yields null. Activator picks the constructor that
        /// takes the dictionary, and any exception also yields null, for example a FileTarget
        /// failing to create its directory.
        /// </summary>
        public ILogTarget Construct(string type, IReadOnlyDictionary<string, string> properties)
        {
            if (!this._typeMap.TryGetValue(type, out var targetType))
            {
                return null;
            }

            try
            {
                return (ILogTarget)Activator.CreateInstance(targetType, properties);
            }
            catch
            {
                return null;
            }
        }
    }
}
