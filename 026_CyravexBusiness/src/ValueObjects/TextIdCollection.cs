using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.ValueObjects
{
  /// <summary>
  /// Several texts to be looked up by id (a message parameter that the rules viewer shows one text per line).
  /// </summary>
  public sealed class TextIdCollection
  {
    public TextIdCollection(IEnumerable<TextId> textIds)
    {
      TextIds = textIds.ToList();
    }

    public IReadOnlyList<TextId> TextIds { get; }

    public override string ToString() => string.Join(", ", TextIds);
  }
}
