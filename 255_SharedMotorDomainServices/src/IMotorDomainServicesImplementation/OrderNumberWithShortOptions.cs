/*
 * Holds an immutable pair of an order number and optional short options with value equality. Two
 * instances are equal when both strings match ordinally, and the hash combines the same two
 * strings.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

public class OrderNumberWithShortOptions : EqualityComparerBase<OrderNumberWithShortOptions>,
  ICloneable<OrderNumberWithShortOptions>, IOrderNumberWithShortOptions
{
  public string Ordernumber { get; }

  public string ShortOptions { get; }

  public OrderNumberWithShortOptions(string ordernumber, string shortOptions = null)
  {
    Ordernumber = ordernumber;
    ShortOptions = shortOptions;
  }

  /// <summary>
  /// Empty strings become null in the copy, so ("", "x") clones to (null, "x").
  /// </summary>
  public OrderNumberWithShortOptions Clone() =>
    new(!string.IsNullOrEmpty(Ordernumber) ? Ordernumber : null,
      !string.IsNullOrEmpty(ShortOptions) ? ShortOptions : null);

  public override bool Equals(object obj)
  {
    if (obj == null)
    {
      return false;
    }

    if (ReferenceEquals(this, obj))
    {
      return true;
    }

    // Any other type or a differing order number is rejected before the short options are
    // compared. Null and empty count as different values here.
    if (obj as OrderNumberWithShortOptions is not { } orderNumberWithShortOptions ||
        !string.Equals(Ordernumber, orderNumberWithShortOptions.Ordernumber))
    {
      return false;
    }

    return string.Equals(ShortOptions, orderNumberWithShortOptions.ShortOptions);
  }

  public override int GetHashCode() => HashCode.Combine(Ordernumber, ShortOptions);
}
