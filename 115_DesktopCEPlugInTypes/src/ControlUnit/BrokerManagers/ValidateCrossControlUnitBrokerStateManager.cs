/*
 * Reads, writes and deletes the cross-control-unit validation result in persistent storage. Three
 * boolean flags are kept under their own property names, and the remaining values are kept as one
 * JSON string under a separate name. GetResult puts both parts together, SetResult writes them
 * back in one batch unless nothing changed, and DeleteResult removes the provider's
 * cross-control-unit flag names plus the JSON entry.
 */
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types;

using Cyravex.Plugin;

using Newtonsoft.Json;

using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.PropertyNames.ControlUnit;


namespace Desktop.CE.PlugIn.Types.ControlUnit.BrokerManagers;

internal sealed class ValidateCrossControlUnitBrokerStateManager(
  IPersistentStorage storage,
  IReadOnlyAccessor readOnlyAccessor
)
  : BrokerStateManager<CrossControlUnitValidationData>(storage, readOnlyAccessor)
{
  /// <summary>
  /// Supplies the flag property names: the visitor in SetResult uses it to name each flag change,
  /// and DeleteResult asks it which names to remove.
  /// </summary>
  private readonly ControlUnitValidationFlagsStorageNameProvider _storageNameProvider = new ControlUnitValidationFlagsStorageNameProvider();

  public override CrossControlUnitValidationData GetResult()
  {
    // If a name is absent, its flag keeps whatever value TryGetValue leaves in the out variable.
    // These three names match the provider's CrossControlUnit list.
    _storage.TryGetValue(_readOnlyAccessor, ControlUnitStoragePropertyNames.CombiSeparatedError, out bool combiSeparatedError);
    _storage.TryGetValue(_readOnlyAccessor, ControlUnitStoragePropertyNames.Combi828DMomoSeparatedError, out bool combi828DMomoSeparatedError);
    _storage.TryGetValue(_readOnlyAccessor, ControlUnitStoragePropertyNames.CombiMixedOtherAxesWith828DError, out bool combiMixedOtherAxesWith828DError);

    var flags = new CrossControlUnitValidationFlags
    {
      CombiSeparatedError = combiSeparatedError,
      Combi828DMomoSeparatedError = combi828DMomoSeparatedError,
      CombiMixedOtherAxesWith828DError = combiMixedOtherAxesWith828DError,
    };

    // When no JSON entry is stored, Values stays this freshly constructed object rather than being
    // left unset.
    var values = new CrossControlUnitValidationValues();
    string jsonString;
    if (_storage.TryGetValue(_readOnlyAccessor, ControlUnitStoragePropertyNames.CrossControlUnitValidationValues, out jsonString))
    {
      values = JsonConvert.DeserializeObject<CrossControlUnitValidationValues>(jsonString);
    }

    return new CrossControlUnitValidationData
    {
      Flags = flags,
      Values = values
    };
  }

  public override void SetResult(CrossControlUnitValidationData result)
  {
    // A fresh read is compared with the new result using the type's default equality. If they are
    // equal, nothing is written to storage.
    if (EqualityComparer<CrossControlUnitValidationData>.Default.Equals(result, GetResult()))
    {
      return;
    }

    var valuesJson = JsonConvert.SerializeObject(result.Values);

    var persistentStorageChanges = new PersistentStorageChangeListBuilder(_readOnlyAccessor).Add(ControlUnitStoragePropertyNames.CrossControlUnitValidationValues, valuesJson).Build();

    var flagsVisitor = new StorageChangeVisitor(_readOnlyAccessor, _storageNameProvider);
    result?.Flags.Accept(flagsVisitor);
    persistentStorageChanges = [.. persistentStorageChanges.Concat(flagsVisitor.StorageChanges)];

    // The JSON entry and every flag change go through a single batch call, so values and flags are
    // written together.
    _storage.MakeBatchChanges(persistentStorageChanges);
  }

  public override void DeleteResult()
  {
    var persistentStorageChanges = _storageNameProvider.GetNames(ValidationType.CrossControlUnit)
      .Select(name => PersistentStorageChange.Remove(_readOnlyAccessor, name))
      .ToList();

    persistentStorageChanges.Add(PersistentStorageChange.Remove(_readOnlyAccessor, ControlUnitStoragePropertyNames.CrossControlUnitValidationValues));

    _storage.MakeBatchChanges(persistentStorageChanges);
  }
}
