using System;

namespace Cyravex.Annotations;

/// <summary>
/// Describes the kinds of implicit usage of a symbol.
/// </summary>
[Flags]
public enum ImplicitUseKindFlags
{
    /// <summary>
    /// Access, assignment and instantiation with a fixed constructor signature.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

    /// <summary>
    /// The symbol is accessed.
    /// </summary>
    Access = 1,

    /// <summary>
    /// The symbol is assigned.
    /// </summary>
    Assign = 2,

    /// <summary>
    /// The type is instantiated with a fixed constructor signature.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,

    /// <summary>
    /// The type is instantiated without a fixed constructor signature.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8
}
