/*
 * Answers both IServiceLocator and IProductService through one DispatchProxy class. Code that asks
 * the service locator for the product service therefore gets a proxy that answers from the static
 * Properties and DeviceTypeIds tables. Install builds the two proxies, links the locator proxy to
 * the product proxy and registers the locator, so it has to run before the tested code resolves
 * services. Every interface call lands in Invoke, which switches on the method name.
 */
using System.Reflection;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Tests;

/// <summary>
/// Product data for the tests: the services reach IProductService through the service locator,
/// as in the program; this answers the few queries they make from a table the test fills.
/// </summary>
public class FakeProductData : DispatchProxy
{
    /// <summary>
    /// Values are keyed by identifier, then by property key. The table is static, so every test
    /// that uses this class sees the same entries.
    /// </summary>
    public static readonly Dictionary<string, Dictionary<string, string>> Properties = new();
    public static readonly List<string> DeviceTypeIds = new();

    public static void Install()
    {
        var productService = Create<IProductService, FakeProductData>();
        var locator = Create<IServiceLocator, FakeProductData>();
        ((FakeProductData)(object)locator)._instance = productService;
        ServiceLocator.SetLocatorProvider(() => locator);
    }

    private object _instance;

    protected override object Invoke(MethodInfo method, object[] args)
    {
        switch (method.Name)
        {
            // Every GetInstance call returns the product proxy, whatever type is asked for.
            case nameof(IServiceLocator.GetInstance) when _instance != null:
                return _instance;
            case nameof(IProductService.GetDeviceTypeIds):
                return DeviceTypeIds.ToList();
            case nameof(IProductService.GetArticlePropertyValue):
                return Value((string)args[0], (string)args[1]);
            case nameof(IProductService.GetPropertiesFromIdentifiables):
                // Yields one entry for each id and key pair that has a stored value and leaves out
                // pairs missing from the table. Example: ids {A, B} with key X, where only A has
                // X, gives the single pair (A, X).
                var keys = ((IEnumerable<string>)args[1]).ToList();
                return ((IEnumerable<string>)args[0])
                    .SelectMany(id => keys.Where(key => Lookup(id, key) != null)
                        .Select(key => new IdentifiableKeyValuePair<string, string, ValueWithUnit>(id, key, Value(id, key))))
                    .ToList();
            default:
                throw new NotSupportedException(method.Name);
        }
    }

    private static string Lookup(string id, string key) =>
        Properties.TryGetValue(id, out var properties) && properties.TryGetValue(key, out var value) ? value : null;

    private static ValueWithUnit Value(string id, string key)
    {
        // Text that parses as an invariant-culture double, such as "1.5", becomes a number with
        // Unit.Number, while text such as "M12" stays text. A missing entry becomes a null
        // ValueWithUnit instead of null.
        var text = Lookup(id, key);
        if (text == null)
        {
            return ValueWithUnit.CreateNull(null);
        }

        // Numbers come as numbers, as the product data hold them.
        return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number)
            ? ValueWithUnit.Create(number, Unit.Number)
            : ValueWithUnit.Create(text);
    }
}
