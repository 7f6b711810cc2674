namespace Cyravex.TstCloud.Framework.Logging {
    /// <summary>Interface that is used to determine the text in the log for objects</summary>
    public interface ILogFormatProvider {
        /// <summary>Formats an object value and returns its string representation.</summary>
        /// <typeparam name="TValue">Type of the value - can be a nullable type.</typeparam>
        /// <param name="value">The value which shall be formatted.</param>
        /// <param name="arguments">Additional arguments defined by the string representation of the log message in the logger.</param>
        string Format<TValue>(TValue value, params object[] arguments);
    }
}
