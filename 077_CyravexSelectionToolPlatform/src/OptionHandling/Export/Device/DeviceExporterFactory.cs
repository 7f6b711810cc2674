/*
 * Chooses the exporter subclass for a device by matching its DeviceTypeId against seven fixed
 * strings and returns a new instance on each call. Any other type id, including one that differs
 * only in casing, yields null, which callers must check before use.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class DeviceExporterFactory
{
  public BaseDeviceExporter GetDeviceExporter(Cyravex.Business.SelectionTool.Model.Device device)
  {
    switch (device.DeviceTypeId)
    {
      case "ET200_AL":
        return new Et200AlExporter();
      case "ET200_MP":
        return new Et200MpExporter();
      case "ET200_PRO":
        return new Et200ProExporter();
      case "ET200_S":
        return new Et200SExporter();
      case "ET200_SP":
        return new Et200SpExporter();
      case "S7_1200":
        return new S71200Exporter();
      case "S7_1500":
        return new S71500Exporter();
      default:
        return null;
    }
  }
}
