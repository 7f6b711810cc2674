using System;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// marks the properties which are expected to have an extraordinary large size
/// to be stored in small dictionaries
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
                AllowMultiple = true)]
public class ExpectedSizeAttribute : System.Attribute
{
    #region Constructors

    /// <summary>
    /// Can be applied several times to the same member because AllowMultiple is true. The expected
    /// size is a long, so it can exceed the int range.
    /// </summary>
    public ExpectedSizeAttribute(long expectedSize,
                                 string reason,
                                 int genericsLevel = 0)
    {
        ExpectedSize = expectedSize;
        Reason = reason;
        GenericsLevel = genericsLevel;
    }

    #endregion Constructors

    #region Properties

    public long ExpectedSize { get; private set; }

    public string Reason { get; private set; }

    public int GenericsLevel { get; private set; }

    #endregion Properties
}
