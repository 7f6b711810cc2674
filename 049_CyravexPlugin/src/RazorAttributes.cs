namespace Cyravex.Plugin;

/// <summary>
///   Razor attribute. Use the following attribute for passing the definition of a field to an inherited type. 
/// </summary>
/// <param name="type">Specified the field type</param>
/// <param name="fieldName">Specified the field name</param>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal sealed class RazorInjectionAttribute([NotNull] string type, [NotNull] string fieldName) : Attribute
{
    /// <summary>
    /// The field type is given as a string, not a Type, and AllowMultiple lets one assembly declare
    /// several injected fields.
    /// </summary>
    [NotNull] public string Type { get; } = type;
    [NotNull] public string FieldName { get; } = fieldName;
}

/// <summary>
///   Razor attribute. Use the following attribute for passing a directive to an inherited type. 
/// </summary>
/// <param name="directive">Specifies the razor directive</param>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal sealed class RazorDirectiveAttribute([NotNull] string directive) : Attribute
{
    /// <summary>
    /// One directive per attribute instance. An assembly can repeat the attribute to pass several
    /// directives.
    /// </summary>
    [NotNull] public string Directive { get; } = directive;
}

/// <summary>
///   Razor attribute. Indicates using a custom page base type
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal sealed class RazorPageBaseTypeAttribute : Attribute
{
    /// <param name="baseType">The type to use as the page base for Razor pages</param>
    public RazorPageBaseTypeAttribute([NotNull] string baseType) => BaseType = baseType;

    /// <param name="baseType">The type to use as the page base for Razor pages</param>
    /// <param name="pageName">The name of the Razor pages that inherit from the custom base type</param>
    public RazorPageBaseTypeAttribute([NotNull] string baseType, string pageName)
    {
        // This constructor also names the pages that use the base type. The one-argument
        // constructor leaves PageName null, which is why it is marked CanBeNull.
        BaseType = baseType;
        PageName = pageName;
    }

    /// <summary>
    ///   The type to use as the registered as the base for all Razor pages in this assembly
    /// </summary>
    [NotNull] public string BaseType { get; }

    /// <summary>
    ///   Indicates the name of Razor pages in this assembly that inherit from a custom base type.
    /// </summary>
    [CanBeNull]
    public string PageName { get; }
}

/// <summary>
///   Razor attribute. Use the following attribute for marking a method as a html helper to be declared at all sites. 
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
internal sealed class RazorHelperCommonAttribute : Attribute;

/// <summary>
///   Razor attribute. Use the following attribute for marking the layout property for an inherited type. 
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class RazorLayoutAttribute : Attribute;

/// <summary>
///   Razor attribute. Indicates the method is a write literal method. 
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
internal sealed class RazorWriteLiteralMethodAttribute : Attribute;

/// <summary>
///   Razor attribute. Indicates the method is a write method. 
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
internal sealed class RazorWriteMethodAttribute : Attribute;

/// <summary>
///   Razor attribute. Indicates that a parameter is written in a razor write method. 
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class RazorWriteMethodParameterAttribute : Attribute;
