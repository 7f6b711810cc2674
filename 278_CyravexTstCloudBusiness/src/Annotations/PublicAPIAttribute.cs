namespace Cyravex.Annotations
{
  /// <summary>
  /// Marks a type as used from outside (here: the pricing contract of the web API). The other
  /// Cyravex.Annotations attributes are in the Cyravex assembly (047), which lacks this one.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, Inherited = false)]
  internal sealed class PublicAPIAttribute : Attribute
  {
  }
}
