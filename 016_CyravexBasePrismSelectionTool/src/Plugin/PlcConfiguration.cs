// The host's PLC configuration (049 IPlcConfiguration): the consequences of a controller device's configuration that the
// plug-ins read by key: the order number of its CPU, that of its CNC software, or any other property of the device.
using System.Globalization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// Reads a consequence of the configuration of a PLC or CNC device; the drive sizing reads "ControllerMlfb" and
/// "CncSoftware" so. A key the device has no value for gives the type's default.
/// </summary>
public class PlcConfiguration : IPlcConfiguration
{
    /// <summary>Order number of the device's controller (its CPU).</summary>
    public const string ControllerMlfb = "ControllerMlfb";

    /// <summary>Order number of the CNC software; the device keeps it in the article container of this type.</summary>
    public const string CncSoftware = "CncSoftware";

    private readonly IMotionControlDeviceAnalyzer _deviceAnalyzer = new MotionControlDeviceAnalyzer();
    private readonly IProductService _productService;

    public PlcConfiguration(IProductService productService)
    {
        _productService = productService;
    }

    public T GetConsequence<T>(IReadOnlyDevice device, string key)
    {
        if (device == null || key == null)
        {
            return default;
        }

        object value = key switch
        {
            ControllerMlfb => device.GetArticles().FirstOrDefault(article => _deviceAnalyzer.IsArticleCpu(_productService, article.Mlfb))?.Mlfb,
            CncSoftware => device.GetContainers().Where(container => container.ContainerType == CncSoftware)
                .SelectMany(container => container.GetArticles()).FirstOrDefault()?.Mlfb,
            _ => device.GetProperty(key)
        };

        return ConvertTo<T>(value);
    }

    private static T ConvertTo<T>(object value)
    {
        if (value is T typed)
        {
            return typed;
        }

        if (value == null)
        {
            return default;
        }

        try
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)(type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }
        catch (Exception exception) when (exception is FormatException or InvalidCastException or ArgumentException or OverflowException)
        {
            return default;
        }
    }
}
