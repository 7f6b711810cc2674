/*
 * Stores value under the location key in the patch's key-value container through its indexer, then
 * returns the container. Both patch and location must be non-null.
 */
using System;

namespace Cyravex.Undo
{
  public class SetPropertyAction<TKey, TValue> : IPatchAction<IKeyValueContainer<TKey, TValue>, TKey, TValue>
  {
    public IKeyValueContainer<TKey, TValue> Execute(AbstractPatch<IKeyValueContainer<TKey, TValue>> patch, TKey location, TValue value)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");
      // ReSharper disable once CompareNonConstrainedGenericWithNull
      if (null == location)
        throw new ArgumentNullException("location");

      patch.Value[location] = value;
      return patch.Value;
    }
  }
}
