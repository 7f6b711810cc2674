/*
 * Writes newValue under the location key of the patch's container and returns the container.
 * oldValue is not compared, so the key is set whatever it held before.
 */
using System;

namespace Cyravex.Undo
{
  public class ReplacePropertyAction<TKey, TValue> : IPatchReplaceAction<IKeyValueContainer<TKey, TValue>, TKey, TValue>
  {
    public IKeyValueContainer<TKey, TValue> Execute(AbstractPatch<IKeyValueContainer<TKey, TValue>> patch, TKey location, TValue oldValue, TValue newValue)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");
      // ReSharper disable once CompareNonConstrainedGenericWithNull
      if (null == location)
        throw new ArgumentNullException("location");

      patch.Value[location] = newValue;
      return patch.Value;
    }
  }
}
