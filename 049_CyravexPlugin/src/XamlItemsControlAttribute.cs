namespace Cyravex.Plugin;

/// <summary>
///   XAML keyword. Indicates that the marked type is an XAML items control.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class XamlItemsControlAttribute : Attribute;

/// <summary>
///   XAML keyword. Indicates that the marked property is used for the item binding of an XAML items control.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class XamlItemBindingOfItemsControlAttribute : Attribute;
