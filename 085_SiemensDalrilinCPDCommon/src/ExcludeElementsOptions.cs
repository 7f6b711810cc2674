namespace Siemens.Dalrilin.CPD.Common;

using System;

/// <summary>
/// Enumeration to provide opportunity to choose which elements will be excluded.
/// </summary>
[Flags]
public enum ExcludeElementsOptions
{
    /// <summary>
    /// No option to exclude.
    /// </summary>
    None = 0,

    /// <summary>
    /// Selecting Elements named "None" not to be included.
    /// </summary>
    ElementsNamedNone = 1 << 0,

    /// <summary>
    /// Selecting Elements with value "zero" not to be included.
    /// </summary>
    ElementsWithValueZero = 1 << 1,

    /// <summary>
    /// Selecting Elements with binding ignore attributes not to be included.
    /// </summary>
    ElementsWithBindingIgnoreAttribute = 1 << 2,

    /// <summary>
    /// Selects options to remove elements named "None" or with value "zero".
    /// </summary>
    ElementsNamedNoneOrWithValueZero = ElementsNamedNone | ElementsWithValueZero,

    /// <summary>
    /// Selects options to remove elements named "None" or with binding ignore attributes.
    /// </summary>
    ElementsNamedNoneOrWithBindingIgnoreAttribute = ElementsNamedNone | ElementsWithBindingIgnoreAttribute,

    /// <summary>
    /// Selects options to remove elements with value "zero" or with binding ignore attributes.
    /// </summary>
    ElementsWithValueZeroOrWithBindingIgnoreAttribute = ElementsWithValueZero | ElementsWithBindingIgnoreAttribute,
    
    /// <summary>
    /// Selects options to remove elements named "None" or with value "zero" or with binding ignore attributes.
    /// </summary>
    ElementsNamedNoneOrWithValueZeroOrWithBindingIgnoreAttribute = ElementsNamedNone | ElementsWithValueZero | ElementsWithBindingIgnoreAttribute,
}
