using System.Collections;
using System.Reflection;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Calculation.Tests;

/// <summary>
/// Product data for the tests: article groups and catalogue properties that the test fills, answered
/// through IProductService as the calculation services ask for them. Queries the tests do not fill
/// answer "nothing known" (false, null, empty).
/// </summary>
public class ProductData : DispatchProxy
{
    private readonly HashSet<(string Mlfb, string Group)> _groups = new();
    private readonly Dictionary<(string Mlfb, string Key), ValueWithUnit> _properties = new();

    public static (IProductService Service, ProductData Data) Create()
    {
        var service = Create<IProductService, ProductData>();
        return (service, (ProductData)(object)service);
    }

    public ProductData Article(string mlfb, string groups, params (string Key, ValueWithUnit Value)[] properties)
    {
        foreach (var group in groups.Split(',', StringSplitOptions.RemoveEmptyEntries))
            _groups.Add((mlfb, group));
        foreach (var (key, value) in properties)
            _properties[(mlfb, key)] = value;
        return this;
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        switch (method.Name)
        {
            case nameof(IProductService.IsMemberOfArticleGroup):
                return _groups.Contains(((string)args[0], (string)args[1]));
            case nameof(IProductService.GetArticleGroupNames):
                return _groups.Where(g => g.Mlfb == (string)args[0]).Select(g => g.Group).ToList();
            case nameof(IProductService.GetArticlePropertyValue):
            case nameof(IProductService.GetPropertyValueById):
                return Value((string)args[0], (string)args[1]);
        }

        var type = method.ReturnType;
        if (type == typeof(void)) return null;
        if (type == typeof(string)) return null;
        if (type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type) && type.IsInterface)
            return Array.CreateInstance(type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object), 0);
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    /// <summary>A property the catalogue does not hold reads as a null number.</summary>
    private ValueWithUnit Value(string mlfb, string key)
        => _properties.TryGetValue((mlfb, key), out var value) ? value : ValueWithUnit.CreateNull(Unit.Number);
}
