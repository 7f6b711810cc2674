// Missing from the first commit: the option-handling source document; collects the devices and writes them as one SCL block
// (declarations from AppendVariables, assignments from AppendCodeBlock of each device's exporter).
using System.Collections.Generic;
using System.IO;
using System.Text;
using Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Model;

public class OptionHandlingDocument
{
    private const string BlockName = "OptionHandling";

    private readonly List<OptionHandlingDevice> _devices = new List<OptionHandlingDevice>();
    private readonly DeviceExporterFactory _exporterFactory = new DeviceExporterFactory();

    public IReadOnlyList<OptionHandlingDevice> Devices => _devices;

    public void AddOptionHandlingDevice(OptionHandlingDevice device)
    {
        _devices.Add(device);
    }

    /// <summary>
    /// Writes the block as UTF-8 text into a new stream positioned at its start. Devices whose type has no exporter
    /// are left out.
    /// </summary>
    public Stream WriteFile()
    {
        var exported = new List<(BaseDeviceExporter Exporter, OptionHandlingDevice Device)>();
        foreach (var device in _devices)
        {
            var exporter = _exporterFactory.GetDeviceExporter(device.Device);
            if (exporter != null)
            {
                exported.Add((exporter, device));
            }
        }

        var builder = new StringBuilder();
        builder.AppendLine($"FUNCTION_BLOCK \"{BlockName}\"");
        builder.AppendLine("VERSION : 0.1");
        builder.AppendLine("VAR");
        foreach (var (exporter, device) in exported)
        {
            exporter.AppendVariables(builder, device);
        }
        builder.AppendLine("END_VAR");
        builder.AppendLine();
        builder.AppendLine("BEGIN");
        foreach (var (exporter, device) in exported)
        {
            exporter.AppendCodeBlock(builder, device);
        }
        builder.AppendLine("END_FUNCTION_BLOCK");

        var stream = new MemoryStream(new UTF8Encoding(false).GetBytes(builder.ToString()));
        return stream;
    }
}
