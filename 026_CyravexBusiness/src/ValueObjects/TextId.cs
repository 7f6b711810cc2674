namespace Cyravex.Business.ValueObjects
{
  /// <summary>
  /// A text to be looked up by its id and text type (for a message parameter, a hint, a link...), instead of a
  /// literal string. Two TextIds are equal when id and type are.
  /// </summary>
  public sealed record TextId(string Id, TextTypes TextType = TextTypes.ProductText)
  {
    /// <summary>A text of the given type whose id is filled in later (or taken from the context).</summary>
    public TextId(TextTypes textType) : this(string.Empty, textType)
    {
    }

    public override string ToString() => Id;
  }
}
