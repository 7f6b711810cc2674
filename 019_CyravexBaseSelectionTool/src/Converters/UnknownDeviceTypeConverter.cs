/*
 * Swaps device type ids in a solution graph to and from the "UnknownDeviceType" placeholder.
 * Convert replaces each id that the product service does not list with the placeholder, and keeps
 * the real id in an "OriginalDeviceType" property. ConvertBack restores that id and removes the
 * property. Both methods turn off the graph's aggregate change events and each device's
 * notifications while editing. They restore the earlier settings in finally blocks, so the
 * settings also come back when an exception is thrown.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Graph;

namespace Cyravex.Base.SelectionTool.Converters
{
  public class UnknownDeviceTypeConverter
  {
    private readonly IEditionsService _editionsService;
    private readonly IProductService _productService;

    public UnknownDeviceTypeConverter(IProductService productService, IEditionsService editionsService)
    {
      _productService = productService;
      _editionsService = editionsService;
    }

    public void Convert(ISolutionGraph graph)
    {
      // The previous flag is restored rather than forced to true, so a caller that had already
      // turned raising off still finds it off afterwards.
      var oldRaiseValue = graph.RaiseAggregatesObjectChanged;
      graph.RaiseAggregatesObjectChanged = false;
      try
      {
        // A hash set gives a constant-time membership test for each device scanned.
        var knownDeviceTypes = new HashSet<string>(GetKnownDeviceTypes());
        var devices = GetDevices(graph);
        // Devices that already carry the placeholder are not known types, so they are skipped to
        // keep the stored original type.
        foreach (var device in devices.Where(d => d.DeviceTypeId != "UnknownDeviceType" && !knownDeviceTypes.Contains(d.DeviceTypeId)))
        {
          // Notifications stay off for the whole swap, so neither the stored property nor the new
          // id is notified, and the old setting returns in finally.
          var notification = device.NotificationEnabled;
          device.NotificationEnabled = false;
          try
          {
            ((GraphElement)device).SetProperty("OriginalDeviceType", device.DeviceTypeId, true);
            // Runs after the original id is stored, because that value is lost once overwritten.
            // Example: a device typed "X" that is not in the list ends with OriginalDeviceType "X"
            // and DeviceTypeId "UnknownDeviceType".
            device.DeviceTypeId = "UnknownDeviceType";
          }
          finally
          {
            device.NotificationEnabled = notification;
          }
        }
      }
      finally
      {
        graph.RaiseAggregatesObjectChanged = oldRaiseValue;
      }
    }

    public void ConvertBack(ISolutionGraph graph)
    {
      var oldRaiseValue = graph.RaiseAggregatesObjectChanged;
      graph.RaiseAggregatesObjectChanged = false;
      try
      {
        var devices = GetDevices(graph);
        // Only placeholder devices are restored. Continuing the example, "X" is read back, the
        // property is removed and DeviceTypeId becomes "X" again.
        foreach (var device in devices.Where(d => d.DeviceTypeId == "UnknownDeviceType"))
        {
          var notification = device.NotificationEnabled;
          device.NotificationEnabled = false;
          try
          {
            // The value is read before the property is removed, since removal would lose it.
            var originalDeviceType = (string)((GraphElement)device).GetProperty("OriginalDeviceType");
            ((GraphElement)device).RemoveProperty("OriginalDeviceType");
            device.DeviceTypeId = originalDeviceType;
          }
          finally
          {
            device.NotificationEnabled = notification;
          }
        }
      }
      finally
      {
        graph.RaiseAggregatesObjectChanged = oldRaiseValue;
      }
    }

    private static IEnumerable<Device> GetDevices(ISolutionGraph graph)
    {
      return graph.GetIdentifiables<Device>();
    }

    private IEnumerable<string> GetKnownDeviceTypes()
    {
      // If the edition service uses device placeholders, the type list is filtered with
      // EditionsFilterMode.Use, otherwise with None.
      var nodeReleaseMode = _editionsService.UseDevicePlaceholders ? EditionsFilterMode.Use : EditionsFilterMode.None;
      // The placeholder is excluded so it can never count as a known type.
      return _productService.GetAllDeviceTypeIds(nodeReleaseMode).Except(new[] { "UnknownDeviceType" });
    }
  }
}
