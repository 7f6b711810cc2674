using System.Xml.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Represents a constraint of a use case with its usage context (hierarchy item).
/// </summary>
[System.Diagnostics.DebuggerDisplay("{Hierarchy}: {Key}")]
public class Constraint
{
    public Constraint()
    { }

    /// <summary>
    /// Hierarchy is the element's local name; Key stays null when the attribute is absent.
    /// </summary>
    public Constraint(XElement element)
    {
        Key = element.Attribute("Key")?.Value;
        Hierarchy = element.Name.LocalName;
    }

    /// <summary>
    /// Defines whether the constraint is applied in the use case.
    /// </summary>
    /// <returns></returns>
    public bool IsApplicable()
    {
        // A null key counts as applicable; only the exact marker text excludes it.
        return Key != "#NotApplicable";
    }

    /// <summary>
    /// Defines whether a constraint is assigned in the use case.
    /// </summary>
    /// <returns></returns>
    public bool IsAvailable()
    {
        // Likewise only the exact marker text marks the constraint as unavailable.
        return Key != "#ConstraintsNotAvailable";
    }

    public string Hierarchy { get; set; }

    public string Key { get; set; }
}
