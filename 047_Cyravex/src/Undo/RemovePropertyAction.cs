/*
 * Removes the key given as location from the patch's key-value container and returns that same
 * container. Both patch and location must be non-null.
 */
using System;

namespace Cyravex.Undo
{
  public class RemovePropertyAction<TKey, TValue> : IPatchAction<IKeyValueContainer<TKey, TValue>, TKey, TValue>
  {
    public IKeyValueContainer<TKey, TValue> Execute(AbstractPatch<IKeyValueContainer<TKey, TValue>> patch, TKey location, TValue value)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");
      // ReSharper disable once CompareNonConstrainedGenericWithNull
      if (null == location)
        throw new ArgumentNullException("location");

      // The cast to the concrete KeyValueContainer is what reaches RemoveProperty, so any other
      // IKeyValueContainer implementation throws InvalidCastException.
      var keyValueContainer = ((KeyValueContainer<TKey, TValue>)patch.Value);
      keyValueContainer.RemoveProperty(location);
      return patch.Value;
    }
  }
}
