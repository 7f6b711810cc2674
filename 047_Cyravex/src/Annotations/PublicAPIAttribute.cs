namespace Cyravex.Annotations
{
  /// <summary>
  /// Marks a publicly available API that is used from outside and must not be removed as unused.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, Inherited = false)]
  public sealed class PublicAPIAttribute : Attribute
  {
    public PublicAPIAttribute()
    {
    }

    public PublicAPIAttribute(string comment)
    {
      Comment = comment;
    }

    public string Comment { get; }
  }
}
