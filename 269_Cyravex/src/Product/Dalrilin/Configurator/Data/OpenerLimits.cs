/*
 * Reads the property-key names for switcher, closer and opener limits from the first openerLimits
 * element and serves them by OcsPropertyKey.
 */
using System.IO;
using System.Xml.Linq;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;

namespace Cyravex.Product.Dalrilin.Configurator.Data;

public class OpenerLimits : IOpenerLimits
{
    private const string SwitcherAttributeName = "ModuleSwitchersKey";
    private const string ClosersAttributeName = "ModuleClosersKey";
    private const string OpenersAttributeName = "ModuleOpenersKey";

    private readonly Dictionary<OcsPropertyKey, string> _propertyKeys = [];

    public OpenerLimits(XElement xml)
    {
        var openerLimits = xml.Descendants("openerLimits").FirstOrDefault();
        if (openerLimits == null)
            throw new InvalidDataException("Missing XML-Node: openerLimits");

        // A missing attribute is stored as an empty string rather than skipped, so all three keys
        // are always present.
        _propertyKeys.Add(OcsPropertyKey.Switchers, openerLimits.Attribute(SwitcherAttributeName)?.Value ?? string.Empty);
        _propertyKeys.Add(OcsPropertyKey.Closers, openerLimits.Attribute(ClosersAttributeName)?.Value ?? string.Empty);
        _propertyKeys.Add(OcsPropertyKey.Openers, openerLimits.Attribute(OpenersAttributeName)?.Value ?? string.Empty);
    }

    /// <summary>
    /// Only the three keys added in the constructor exist; any other OcsPropertyKey throws
    /// KeyNotFoundException.
    /// </summary>
    public string GetPropertyKeyValue(OcsPropertyKey propertyKey) => _propertyKeys[propertyKey];
}
