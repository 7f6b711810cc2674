/*
 * Exposes one process-wide NLog-backed logger factory, built once when the class is first used,
 * and a helper that creates typed loggers from it.
 */
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace ShaftCalcServer
{
    public static class ApplicationLogging
    {
        // NLog
        private static ILoggerFactory NewLoggerFactory()
        {
            var factory = new NLogLoggerFactory();
            factory.AddNLog();
            return factory;
        }

        public static ILogger CreateLogger<T>()
        {
            return LoggerFactory.CreateLogger<T>();
        }

        public static ILoggerFactory LoggerFactory { get; } = NewLoggerFactory();
    }
}
