/*
 * Formats any value as JSON text by passing it to Json.NET's JsonConvert.SerializeObject.
 */
using Cyravex.TstCloud.Framework.Logging;
using Newtonsoft.Json;

namespace Cyravex.TstCloud.Platform.Logging.Formatters;

public class LogJsonFormatter : ILogFormatProvider
{
    public string Format<TValue>(TValue value, params object[] arguments)
    {
        // A null value returns null instead of the JSON text "null".
        if (value is null) return null;

        return JsonConvert.SerializeObject(value);
    }
}
