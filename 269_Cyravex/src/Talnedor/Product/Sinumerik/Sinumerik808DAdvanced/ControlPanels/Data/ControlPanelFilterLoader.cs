/*
 * Reads the control panel filter list from a JSON resource embedded in the executing assembly. The
 * list is read fresh on each call, with enum properties deserialized by string converter. A
 * missing resource raises InvalidOperationException.
 */
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Data;

internal class ControlPanelFilterLoader : IControlPanelFilterLoader
{
    public IEnumerable<ControlPanelFilter> LoadFilter()
    {
        const string capacityFilterFileName = "ControlPanelFilters.json";
        var assembly = Assembly.GetExecutingAssembly();

        // The manifest name must match exactly, namespace prefix included; otherwise the stream is
        // null.
        using (var stream = assembly.GetManifestResourceStream($"Cyravex.Tst.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Structure.{capacityFilterFileName}"))
        {
            using(var reader = new StreamReader(stream ?? throw new InvalidOperationException()))
            {
                var fileContent = reader.ReadToEnd();
                var options = new JsonSerializerOptions();
                // Lets Layout and MountingPosition appear in the JSON as enum names instead of
                // only numbers.
                options.Converters.Add(new JsonStringEnumConverter());
                return JsonSerializer.Deserialize<List<ControlPanelFilter>>(fileContent, options);
            }
        }
    }
}
