/*
 * Runs an initializer on the validation data stored under a key, creating and adding a new entry
 * first when the key is missing.
 */
using Shared.CE.DomainModel.Validation;
using System;
using System.Collections.Generic;

namespace Shared.CE.DomainServices.CrossControlUnitValidation;

internal static class CrossControlUnitDataExtensions
{
  public static void AddOrUpdate(
      this IDictionary<string, CrossControlUnitValidationData> collection,
      string key,
      Action<CrossControlUnitValidationData> initializer)
  {
    ArgumentNullException.ThrowIfNull(collection);
    ArgumentNullException.ThrowIfNull(key);
    ArgumentNullException.ThrowIfNull(initializer);

    // An existing entry is changed in place and never re-added, so repeated calls for one key add
    // up their changes.
    if(collection.TryGetValue(key, out var value))
    {
      initializer?.Invoke(value);
      return;
    }

    var newValue = new CrossControlUnitValidationData();
    initializer?.Invoke(newValue);
    collection.Add(key, newValue);
  }
}
