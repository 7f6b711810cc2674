namespace Cyravex.Plugin;

/// <summary>
///   ASP.NET attribute. Indicates a child control type of the marked control, given by its tag name and control type.
///   Example: 
///   <samp>[<see cref="AspChildControlTypeAttribute"/>("tagName", typeof(OtherControl))]</samp>
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class AspChildControlTypeAttribute : Attribute
{
    /// <param name="tagName">Specifies the tag name of the control</param>
    /// <param name="controlType">Specifies the type of the control</param>
    public AspChildControlTypeAttribute([NotNull] string tagName, [NotNull] Type controlType)
    {
        TagName = tagName;
        ControlType = controlType;
    }
    /// <summary>
    /// Both values are set only by the constructor. The private setters keep them read-only for
    /// anyone reading the attribute.
    /// </summary>
    [NotNull] public string TagName { get; private set; }
    [NotNull] public Type ControlType { get; private set; }
}

/// <summary>
///   ASP.NET attribute. Indicates that the marked member is an ASP.NET data field.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
internal sealed class AspDataFieldAttribute : Attribute;

/// <summary>
///   ASP.NET attribute. Indicates that the marked member is an ASP.NET data field enumerable.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
internal sealed class AspDataFieldsAttribute : Attribute;

/// <summary>
///   ASP.NET attribute. Indicates that the marked property is an ASP.NET method property.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class AspMethodPropertyAttribute : Attribute;

/// <summary>
///   ASP.NET attribute. Indicates an attribute that is required by the marked ASP.NET control.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class AspRequiredAttributeAttribute : Attribute
{
    /// <param name="attribute">Specifies the required attribute name</param>
    public AspRequiredAttributeAttribute([NotNull] string attribute) => Attribute = attribute;

    /// <summary>
    /// Holds one required attribute name. AllowMultiple lets a control carry this attribute several
    /// times, once per required name.
    /// </summary>
    [NotNull] public string Attribute { get; private set; }
}

/// <summary>
///   ASP.NET attribute. Indicates that the marked property is an ASP.NET type.
/// </summary>
/// <param name="createConstructorReferences">Specifies if there should be a constructor reference created. Example: "new ns.foo()"</param>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class AspTypePropertyAttribute(bool createConstructorReferences) : Attribute
{
    /// <summary>
    /// Copied once from the primary constructor parameter. The private setter means it does not
    /// change after construction.
    /// </summary>
    public bool CreateConstructorReferences { get; private set; } = createConstructorReferences;
}
