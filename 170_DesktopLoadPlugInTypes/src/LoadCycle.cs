/*
 * Adapts one load-cycle device to ILoadCycle by reading and writing its load-cycle, constant-load,
 * load-characteristic, gearbox and validation data. Reads go through a read-only persistence keyed
 * by a SizerLoadCycle built from the device id, and every persisted model is mapped to its domain
 * type before it is returned or compared. Property writes are wrapped in a SizerCommand whose
 * callback gets an IGraph and builds a writable LoadCyclePersistence over it. Most setters first
 * compare the new value with the persisted one and skip the command when they are equal or when an
 * input is null. Validation state and result, the last valid discretized load and the brake
 * acknowledge flag bypass commands and go straight into IPersistentStorage under string keys on
 * the device.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.Persistence.LoadCycle;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Load.Infrastructure.Persistence.LoadCycle;
using Shared.Load.Infrastructure.PropertySetters;
using PersistedProjectGearParameterValues = Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.PersistedProjectGearParameterValues;
using PersistedProjectGearUnit = Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.PersistedProjectGearUnit;
using SizerLoadCycle = Shared.Load.Infrastructure.Interfaces.ProjectNavigation.SizerLoadCycle;

namespace Desktop.Load.PlugIn.Types
{
  /// <summary>
  /// Each instance serves exactly one device: every storage key is set on _loadCycleDevice, and
  /// every persistence call uses the SizerLoadCycle made from its id.
  /// </summary>
  public sealed class LoadCycle : ILoadCycle
  {
    /// <summary>
    /// Supplies Id and Name, is the owner of every IPersistentStorage key, and is read directly for
    /// the "ImportedFilename" property in SetLoadCycleData.
    /// </summary>
    private readonly IReadOnlyDevice _loadCycleDevice;
    /// <summary>
    /// Holds values written without a command: validation state and result, the last valid
    /// discretized load and the brake acknowledge flag.
    /// </summary>
    private readonly IPersistentStorage _storage;
    /// <summary>
    /// Used only by TryGetMechanicalSystemDefinition.
    /// </summary>
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    /// <summary>
    /// Read side for all property-based data, created once in the constructor from the property
    /// persistence passed in.
    /// </summary>
    private IReadOnlyLoadCyclePersistence ReadOnlyLoadCyclePersistence
    {
      get;
    }

    /// <summary>
    /// Key passed to every read and write persistence call so that they all address this device's
    /// data.
    /// </summary>
    private SizerLoadCycle SizerLoadCycle
    {
      get;
    }

    /// <summary>
    /// Throws ArgumentNullException when loadCycleDevice or storage is null; the property
    /// persistence is only handed on to ReadOnlyLoadCyclePersistence.
    /// </summary>
    public LoadCycle(IReadOnlyDevice loadCycleDevice, IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IPersistentStorage storage, IMechanicalSystemsLoader mechanicalSystemsLoader)
    {
      _loadCycleDevice = loadCycleDevice ?? throw new ArgumentNullException(nameof(loadCycleDevice));
      _storage = storage ?? throw new ArgumentNullException(nameof(storage));
      _mechanicalSystemsLoader = mechanicalSystemsLoader;

      ReadOnlyLoadCyclePersistence = new ReadOnlyLoadCyclePersistence(readOnlyPropertyPersistence);
      // Built from the device id after the null check above, so _loadCycleDevice is known to be
      // non-null here.
      SizerLoadCycle = new SizerLoadCycle(_loadCycleDevice.Id);
    }

    public string Id => _loadCycleDevice.Id;

    public string Name => _loadCycleDevice.GetName();

    /// <summary>
    /// The state is stored as an int by SetDiscretizationValidationState and cast back here; if the
    /// key is absent the result is ValidationIsNotPossible. Because C# enum casts are unchecked, an
    /// int with no matching member still converts without error.
    /// </summary>
    public ValidationState GetDiscretizationValidationState()
    {
      if (_storage.TryGetValue<int>(_loadCycleDevice, "FreeMechanicalSystemValidationState", out var value))
      {
        return (ValidationState) value;
      }

      return ValidationState.ValidationIsNotPossible;
    }

    /// <summary>
    /// Counterpart of SetDiscretizationValidationResult, which stores the enum as an int under the
    /// same key.
    /// </summary>
    public ValidationResult GetDiscretizationValidationResult()
    {
      // A missing result reads as Irrelevant.
      bool hasValue = _storage.TryGetValue<int>(_loadCycleDevice, "FreeMechanicalSystemValidationResult", out var value);
      if (hasValue)
      {
        return (ValidationResult) value;
      }

      return ValidationResult.Irrelevant;
    }

    /// <summary>
    /// Returns null when nothing is persisted for this device; otherwise returns the mapped domain
    /// copy.
    /// </summary>
    public LoadCycleData? GetLoadCycleData()
    {
      var persisted = ReadOnlyLoadCyclePersistence.GetLoadCycleData(SizerLoadCycle);
      return persisted == null ? null : LoadCyclePersistenceMapper.ToDomain(persisted);
    }

    /// <summary>
    /// All three values are read before any check, and the result is all-or-nothing. If any of them
    /// is missing, every out value is null and the method returns false, so a caller never gets a
    /// partial set.
    /// </summary>
    public bool TryGetConstantLoadEditorData(out ConstantLoadData? constantLoadData, out LoadCycleData? loadCycle, out ConstantLoadEditorSignificance? significance)
    {
      var persistedConstantLoadData = ReadOnlyLoadCyclePersistence.GetConstantLoadData(SizerLoadCycle);
      var persistedLoadCycle = ReadOnlyLoadCyclePersistence.GetLoadCycleData(SizerLoadCycle);
      var persistedSignificance = ReadOnlyLoadCyclePersistence.GetConstantLoadEditorSignificance(SizerLoadCycle);

      if (persistedConstantLoadData == null || persistedLoadCycle == null || persistedSignificance == null)
      {
        constantLoadData = null;
        loadCycle = null;
        significance = null;
        return false;
      }

      constantLoadData = LoadCyclePersistenceMapper.ToDomain(persistedConstantLoadData);
      loadCycle = LoadCyclePersistenceMapper.ToDomain(persistedLoadCycle);
      significance = LoadCyclePersistenceMapper.ToDomain(persistedSignificance);

      return true;
    }

    /// <summary>
    /// The significance is only read once a load cycle exists. Either value missing gives false
    /// with both outs null. The significance comes from the mechanical-system editor significance
    /// accessor.
    /// </summary>
    public bool TryGetLoadCycleAndSignificance(out LoadCycleData? loadCycle, out LoadCycleEditorSignificance? significance)
    {
      var persistedLoadCycle = ReadOnlyLoadCyclePersistence.GetLoadCycleData(SizerLoadCycle);

      if (persistedLoadCycle == null)
      {
        loadCycle = null;
        significance = null;
        return false;
      }

      var persistedSignificance = ReadOnlyLoadCyclePersistence.GetMechanicalSystemEditorSignificance(SizerLoadCycle);

      if (persistedSignificance == null)
      {
        loadCycle = null;
        significance = null;
        return false;
      }

      loadCycle = LoadCyclePersistenceMapper.ToDomain(persistedLoadCycle);
      significance = LoadCyclePersistenceMapper.ToDomain(persistedSignificance);
      return true;
    }

    /// <summary>
    /// A null or empty device type id counts as "not this kind". Otherwise the id string must
    /// exactly match the ToString form of the load-cycle device type id; IsLoadCycleImport and
    /// IsConstantLoad below follow the same pattern.
    /// </summary>
    public bool IsLoadCycle()
    {
      string? deviceTypeId = ReadOnlyLoadCyclePersistence.GetDeviceTypeId(SizerLoadCycle);
      if (string.IsNullOrEmpty(deviceTypeId))
      {
        return false;
      }

      return deviceTypeId == LoadCycleDeviceType.SizerDeviceTypeId.ToString();
    }

    /// <summary>
    /// Same check as IsLoadCycle, against the load-cycle-import device type id.
    /// </summary>
    public bool IsLoadCycleImport()
    {
      string? deviceTypeId = ReadOnlyLoadCyclePersistence.GetDeviceTypeId(SizerLoadCycle);
      if (string.IsNullOrEmpty(deviceTypeId))
      {
        return false;
      }

      return deviceTypeId == LoadCycleImportDeviceType.SizerDeviceTypeId.ToString();
    }

    /// <summary>
    /// Same check as IsLoadCycle, against the constant-load device type id.
    /// </summary>
    public bool IsConstantLoad()
    {
      string? deviceTypeId = ReadOnlyLoadCyclePersistence.GetDeviceTypeId(SizerLoadCycle);
      if (string.IsNullOrEmpty(deviceTypeId))
      {
        return false;
      }

      return deviceTypeId == ConstantLoadDeviceType.SizerDeviceTypeId.ToString();
    }

    /// <summary>
    /// Null means no ratio is persisted; SetGearboxRatioInputData treats that case as "must write".
    /// </summary>
    public double? GetGearboxRatioInputData()
    {
      return ReadOnlyLoadCyclePersistence.GetGearboxRatio(SizerLoadCycle);
    }

    public LoadCycleEditorMaxLimits? GetLoadCycleEditorMaxLimits()
    {
      var persisted = ReadOnlyLoadCyclePersistence.GetLoadCycleEditorMaxLimits(SizerLoadCycle);
      return persisted == null ? null : LoadCyclePersistenceMapper.ToDomain(persisted);
    }

    public LoadCycleEditorTableUnits? GetLoadCycleEditorTableUnits()
    {
      var persisted = ReadOnlyLoadCyclePersistence.GetLoadCycleEditorTableUnits(SizerLoadCycle);
      return persisted == null ? null : LoadCyclePersistenceMapper.ToDomain(persisted);
    }

    public ConstantLoadEditorUnits? GetConstantLoadEditorUnits()
    {
      var persisted = ReadOnlyLoadCyclePersistence.GetConstantLoadEditorUnits(SizerLoadCycle);
      return persisted == null ? null : LoadCyclePersistenceMapper.ToDomain(persisted);
    }

    /// <summary>
    /// Read from IPersistentStorage, not from property persistence; an absent key yields null.
    /// </summary>
    public DiscretizedLoad? GetLastValidDiscretizedLoad()
    {
      bool hasValue = _storage.TryGetValue<DiscretizedLoad>(_loadCycleDevice, "LoadCycleLastValidDiscretized", out var discretized);
      return hasValue ? discretized : null;
    }

    /// <summary>
    /// Reads the imported filename through property persistence. SetLoadCycleData compares against
    /// the device's "ImportedFilename" property instead.
    /// </summary>
    public string? GetOpenXMLFilename()
    {
      return ReadOnlyLoadCyclePersistence.GetImportedFilename(SizerLoadCycle);
    }

    /// <summary>
    /// Written directly to storage as an int, with no command and no equality check;
    /// GetDiscretizationValidationState casts it back.
    /// </summary>
    public void SetDiscretizationValidationState(ValidationState validationState)
    {
      _storage.SetValue(_loadCycleDevice, "FreeMechanicalSystemValidationState", (int) validationState);
    }

    /// <summary>
    /// Stored as an int, like the state, so GetDiscretizationValidationResult can cast it back.
    /// </summary>
    public void SetDiscretizationValidationResult(ValidationResult validationResult)
    {
      _storage.SetValue(_loadCycleDevice, "FreeMechanicalSystemValidationResult", (int) validationResult);
    }

    /// <summary>
    /// Both keys are removed in one batch. Afterwards the getters fall back to
    /// ValidationIsNotPossible and Irrelevant.
    /// </summary>
    public void DeleteDiscretizationValidationResult()
    {
      var changes = new[]
      {
        PersistentStorageChange.Remove(_loadCycleDevice, "FreeMechanicalSystemValidationState"),
        PersistentStorageChange.Remove(_loadCycleDevice, "FreeMechanicalSystemValidationResult")
      };

      _storage.MakeBatchChanges(changes);
    }

    /// <summary>
    /// Nothing happens when either argument is null. Each argument is compared with its persisted
    /// value, and if either differs, both are rewritten in a single command. Example: same load
    /// cycle but a new significance gives needsLcDataUpdate false and needsSignificanceUpdate true,
    /// so the command still writes both values.
    /// </summary>
    public void SetLoadCycleDataAndSignificance(LoadCycleData? loadCycle, LoadCycleEditorSignificance? significance)
    {
      if (loadCycle == null || significance == null)
      {
        return;
      }

      var needsLcDataUpdate = true;
      var needsSignificanceUpdate = true;

      // Reuses GetLoadCycleData, so a missing persisted load cycle leaves needsLcDataUpdate true.
      var persistedLoadCycle = GetLoadCycleData();
      if (persistedLoadCycle != null && persistedLoadCycle.Equals(loadCycle))
        needsLcDataUpdate = false;

      // The comparison uses the same significance accessor that TryGetLoadCycleAndSignificance
      // returns.
      var persistedLoadCycleSignificance = ReadOnlyLoadCyclePersistence.GetMechanicalSystemEditorSignificance(SizerLoadCycle);

      var persistedDomainSignificance = persistedLoadCycleSignificance == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedLoadCycleSignificance);

      if (persistedDomainSignificance != null && persistedDomainSignificance.Equals(significance))
        needsSignificanceUpdate = false;

      if (needsSignificanceUpdate || needsLcDataUpdate)
      {
        // The writes live only inside this callback. The command supplies the graph, and the
        // callback builds TstPropertyPersistence, then PersistenceAccessor, then
        // LoadCyclePersistence over it; the other setters in this class repeat the same chain.
        var newSizerCommand = new SizerCommand("ID_Command_ChangedLoadCycleData", (IGraph graphAccessor) =>
        {
          var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
          var persistenceAccessor = new PersistenceAccessor();
          persistenceAccessor.Set(tstPropertyPersistence);
          var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
          loadCyclePersistence.SetLoadCycleData(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(loadCycle));
          loadCyclePersistence.SetLoadCycleEditorSignificance(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(significance));
        });

        newSizerCommand.Execute();
        // Runs only when something was written, so the brake flag follows the load cycle that was
        // just stored.
        TriggerBrakeHintMessageInStorage(loadCycle);
      }
    }

    /// <summary>
    /// IsConstantLoadEditorDataUpdateNeeded also returns false for any null argument, so nothing is
    /// written in that case.
    /// </summary>
    public void SetConstantLoadEditorData(ConstantLoadData? constantLoadData, LoadCycleData? loadCycle, ConstantLoadEditorSignificance? significance)
    {
      if (!IsConstantLoadEditorDataUpdateNeeded(constantLoadData, loadCycle, significance))
      {
        return;
      }

      // Writes the load cycle, the constant-load data and its significance together, even if only
      // one of them differed.
      var newSizerCommand = new SizerCommand("ID_Command_ChangedConstantLoadData", (IGraph graphAccessor) =>
      {
        var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(tstPropertyPersistence);
        var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
        loadCyclePersistence.SetLoadCycleData(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(loadCycle));
        loadCyclePersistence.SetConstantLoadData(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(constantLoadData));
        loadCyclePersistence.SetConstantLoadEditorSignificance(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(significance));
      });

      newSizerCommand.Execute();
    }

    /// <summary>
    /// Returns false if any argument is null. Otherwise it checks constant-load data, then the load
    /// cycle, then the significance, and returns true at the first one that is missing in
    /// persistence or not Equal; values after that are not read. Example: when constant-load data
    /// differs, the load cycle and significance are never fetched.
    /// </summary>
    private bool IsConstantLoadEditorDataUpdateNeeded(ConstantLoadData? constantLoadData, LoadCycleData? loadCycle, ConstantLoadEditorSignificance? significance)
    {
      if (constantLoadData == null || loadCycle == null || significance == null)
      {
        return false;
      }

      var persistedConstantLoadData = ReadOnlyLoadCyclePersistence.GetConstantLoadData(SizerLoadCycle);
      var persistedDomainConstantLoadData = persistedConstantLoadData == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedConstantLoadData);
      if (persistedDomainConstantLoadData == null || !persistedDomainConstantLoadData.Equals(constantLoadData))
      {
        return true;
      }

      var persistedLoadCycle = ReadOnlyLoadCyclePersistence.GetLoadCycleData(SizerLoadCycle);
      var persistedDomainLoadCycle = persistedLoadCycle == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedLoadCycle);
      if (persistedDomainLoadCycle == null || !persistedDomainLoadCycle.Equals(loadCycle))
      {
        return true;
      }

      var persistedLoadCycleSignificance = ReadOnlyLoadCyclePersistence.GetConstantLoadEditorSignificance(SizerLoadCycle);
      var persistedDomainSignificance = persistedLoadCycleSignificance == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedLoadCycleSignificance);
      return persistedDomainSignificance == null || !persistedDomainSignificance.Equals(significance);
    }

    /// <summary>
    /// A missing stored ratio always leads to a write. An existing one is compared through the
    /// shared double comparison helper rather than with ==, and the command runs only when that
    /// comparison says the values differ.
    /// </summary>
    public void SetGearboxRatioInputData(double gearboxRatioInput)
    {
      var existing = ReadOnlyLoadCyclePersistence.GetGearboxRatio(SizerLoadCycle);
      if (!existing.HasValue || !Siemens.Sizer.Significance.Compare.Double.IsEqual(existing.Value, gearboxRatioInput))
      {
        var newSizerCommand = new SizerCommand("ID_Command_ChangedGearbox", (graphAccessor) =>
        {
          var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
          var persistenceAccessor = new PersistenceAccessor();
          persistenceAccessor.Set(tstPropertyPersistence);
          var persistence = new LoadCyclePersistence(persistenceAccessor);
          persistence.SetGearboxRatio(SizerLoadCycle, gearboxRatioInput);
        });
        newSizerCommand.Execute();
      }
    }

    /// <summary>
    /// The shared guard returns false for null arguments and for values that equal the persisted
    /// ones. In every other case both the limits and the significance are rewritten in one command.
    /// </summary>
    public void SetLoadCycleEditorMaxLimitsAndSignificance(LoadCycleEditorMaxLimits? maxLimits, LoadCycleEditorSignificance? significance)
    {
      if (!IsLoadCycleEditorUpdateNeeded(maxLimits, significance))
      {
        return;
      }

      var newSizerCommand = new SizerCommand("ID_Command_ChangedLoadCycleData", (IGraph graphAccessor) =>
      {
        var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(tstPropertyPersistence);
        var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
        loadCyclePersistence.SetLoadCycleEditorMaxLimits(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(maxLimits));
        loadCyclePersistence.SetLoadCycleEditorSignificance(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(significance));
      });

      newSizerCommand.Execute();
    }

    /// <summary>
    /// Limits are checked first; the significance is fetched only when the limits match. Its
    /// persisted value comes from the mechanical-system editor significance accessor and is
    /// compared with the value passed in.
    /// </summary>
    private bool IsLoadCycleEditorUpdateNeeded(LoadCycleEditorMaxLimits? maxLimits, LoadCycleEditorSignificance? significance)
    {
      if (maxLimits == null || significance == null)
      {
        return false;
      }

      var persistedMaxLimits = ReadOnlyLoadCyclePersistence.GetLoadCycleEditorMaxLimits(SizerLoadCycle);
      var persistedDomainMaxLimits = persistedMaxLimits == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedMaxLimits);
      if (persistedDomainMaxLimits == null || !persistedDomainMaxLimits.Equals(maxLimits))
      {
        return true;
      }

      var persistedSignificance = ReadOnlyLoadCyclePersistence.GetMechanicalSystemEditorSignificance(SizerLoadCycle);
      var persistedDomainSignificance = persistedSignificance == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedSignificance);
      return persistedDomainSignificance == null || !persistedDomainSignificance.Equals(significance);
    }

    /// <summary>
    /// A null argument is ignored. Equal persisted units skip the write, and missing persisted
    /// units are always written.
    /// </summary>
    public void SetLoadCycleEditorTableUnits(LoadCycleEditorTableUnits? units)
    {
      if (units == null)
      {
        return;
      }

      var persistedUnits = ReadOnlyLoadCyclePersistence.GetLoadCycleEditorTableUnits(SizerLoadCycle);
      var persistedDomainUnits = persistedUnits == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedUnits);
      if (persistedDomainUnits != null && persistedDomainUnits.Equals(units))
      {
        return;
      }

      var newSizerCommand = new SizerCommand("ID_Command_ChangedLoadCycleData", (IGraph graphAccessor) =>
      {
        var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(tstPropertyPersistence);
        var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
        loadCyclePersistence.SetLoadCycleEditorTableUnits(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(units));
      });

      newSizerCommand.Execute();
    }

    /// <summary>
    /// Same pattern as SetLoadCycleEditorTableUnits, for constant-load units, but under the
    /// constant-load command id.
    /// </summary>
    public void SetConstantLoadEditorTableUnits(ConstantLoadEditorUnits? units)
    {
      if (units == null)
      {
        return;
      }

      var persistedUnits = ReadOnlyLoadCyclePersistence.GetConstantLoadEditorUnits(SizerLoadCycle);
      var persistedDomainUnits = persistedUnits == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedUnits);
      if (persistedDomainUnits != null && persistedDomainUnits.Equals(units))
      {
        return;
      }

      var newSizerCommand = new SizerCommand("ID_Command_ChangedConstantLoadData", (IGraph graphAccessor) =>
      {
        var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(tstPropertyPersistence);
        var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
        loadCyclePersistence.SetConstantLoadEditorUnits(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(units));
      });

      newSizerCommand.Execute();
    }

    /// <summary>
    /// Writes when either the load cycle or the filename changed. Example: the load cycle is equal,
    /// the current filename is null and filename is "". string.Equals(null, "") is false, so the
    /// command runs and, because the filename is empty, deletes the stored filename.
    /// </summary>
    public void SetLoadCycleData(LoadCycleData? loadCycle, string? filename = null)
    {
      if (loadCycle is null)
      {
        return;
      }

      var needsLcDataUpdate = false;
      //Check existing entries -> needed for import
      var persistedLoadCycle = GetLoadCycleData();
      if (persistedLoadCycle is null || !persistedLoadCycle.Equals(loadCycle))
      {
        needsLcDataUpdate = true;
      }

      // Compared with the device property rather than through ReadOnlyLoadCyclePersistence.
      string? currentFilename = _loadCycleDevice.GetProperty("ImportedFilename");
      if (!needsLcDataUpdate && string.Equals(currentFilename, filename))
      {
        return;
      }

      var newSizerCommand = new SizerCommand("ID_Command_ChangedLoadCycleData", (IGraph graphAccessor) =>
      {
        var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(tstPropertyPersistence);
        var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);

        loadCyclePersistence.SetLoadCycleData(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(loadCycle));
        // A null or empty filename removes any stored filename instead of storing an empty one.
        // Because of this, calling with the default argument clears an earlier import name.
        if (string.IsNullOrEmpty(filename))
        {
          loadCyclePersistence.DeleteImportedFilename(SizerLoadCycle);
        }
        else
        {
          loadCyclePersistence.SetImportedFilename(SizerLoadCycle, filename);
        }
      });

      newSizerCommand.Execute();
      // Like SetLoadCycleDataAndSignificance, the brake flag is refreshed only after a write has
      // happened.
      TriggerBrakeHintMessageInStorage(loadCycle);
    }

    /// <summary>
    /// Keeps the acknowledge flag in step with loadCycle.Load.HasBrakeOn. When the brake is on, an
    /// absent or false flag is set to true, and a flag that is already true is left untouched to
    /// avoid a redundant write. When the brake is off, the key is removed if present. A null load
    /// cycle changes nothing.
    /// </summary>
    public void TriggerBrakeHintMessageInStorage(LoadCycleData? loadCycle)
    {
      if (loadCycle == null)
      {
        return;
      }

      if (loadCycle.Load.HasBrakeOn)
      {
        var hasBeenSet = _storage.TryGetValue<bool>(_loadCycleDevice, "LoadCycleAcknowledgeFlag4Brake", out var propValue);
        if (!(hasBeenSet && propValue))
        {
          _storage.SetValue(_loadCycleDevice, "LoadCycleAcknowledgeFlag4Brake", true);
        }
      }
      else if (_storage.HasValue(_loadCycleDevice, "LoadCycleAcknowledgeFlag4Brake"))
      {
        _storage.Remove(_loadCycleDevice, "LoadCycleAcknowledgeFlag4Brake");
      }
    }

    /// <summary>
    /// A null value removes the key, so GetLastValidDiscretizedLoad then returns null rather than a
    /// stale load.
    /// </summary>
    public void SetLastValidDiscretizedLoad(DiscretizedLoad? discretized)
    {
      if (discretized == null)
      {
        _storage.Remove(_loadCycleDevice, "LoadCycleLastValidDiscretized");
      }
      else
      {
        _storage.SetValue(_loadCycleDevice, "LoadCycleLastValidDiscretized", discretized);
      }
    }

    /// <summary>
    /// Writes when no filename is persisted or the stored one differs by ordinal string comparison;
    /// an equal name skips the command.
    /// </summary>
    public void SetOpenXMLFilename(string filename)
    {
      var persistedFilename = ReadOnlyLoadCyclePersistence.GetImportedFilename(SizerLoadCycle);

      if (persistedFilename == null || !string.Equals(persistedFilename, filename))
      {
        var newSizerCommand = new SizerCommand("ID_Command_ChangedImportedLoadCycleFile", (IGraph graphAccessor) =>
        {
          var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
          var persistenceAccessor = new PersistenceAccessor();
          persistenceAccessor.Set(tstPropertyPersistence);
          var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
          loadCyclePersistence.SetImportedFilename(SizerLoadCycle, filename);
        });

        newSizerCommand.Execute();
      }
    }

    /// <summary>
    /// Null persisted lists stay null through the null-conditional ConvertAll and are handed to
    /// GearPropertySetter as they are. The method returns true exactly when that call yields a
    /// transmission.
    /// </summary>
    public bool TryGetTransmission(out Transmission? transmission)
    {
      var gearValues = ReadOnlyLoadCyclePersistence.GetGearValues(SizerLoadCycle);
      var gearUserUnits = ReadOnlyLoadCyclePersistence.GetGearUserUnits(SizerLoadCycle);
      var domainGearValues = gearValues?.ConvertAll(pg => LoadPersistenceMapper.ToDomain(pg));
      var domainGearUserUnits = gearUserUnits?.ConvertAll(pgu => LoadPersistenceMapper.ToDomain(pgu));

      transmission = GearPropertySetter.GetTransmission(domainGearValues, domainGearUserUnits);
      return transmission != null;
    }

    /// <summary>
    /// Either id may be null here; it is passed as-is to the loader, and success means the loader
    /// returned a definition.
    /// </summary>
    public bool TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition? mechanicalSystemDefinition)
    {
      var deviceTypeId = ReadOnlyLoadCyclePersistence.GetDeviceTypeId(SizerLoadCycle);
      var baseMechName = ReadOnlyLoadCyclePersistence.GetBaseMechName(SizerLoadCycle);

      mechanicalSystemDefinition = _mechanicalSystemsLoader.GetMechanicalSystemDefinition(deviceTypeId, baseMechName);

      return mechanicalSystemDefinition != null;
    }

    /// <summary>
    /// Returns false, with no command, when GearPropertySetter reports that the persisted gears
    /// already match. Otherwise it rewrites the gear values and units and returns true.
    /// </summary>
    public bool TrySetTransmission(Transmission? transmission)
    {
      var gearValues = ReadOnlyLoadCyclePersistence.GetGearValues(SizerLoadCycle);
      var gearUserUnits = ReadOnlyLoadCyclePersistence.GetGearUserUnits(SizerLoadCycle);
      var domainGearValues = gearValues?.ConvertAll(gv => LoadPersistenceMapper.ToDomain(gv));
      var domainGearUserUnits = gearUserUnits?.ConvertAll(gu => LoadPersistenceMapper.ToDomain(gu));

      bool needsUpdate = GearPropertySetter.IsUpdateNeededForTransmission(transmission, domainGearValues, domainGearUserUnits);
      if (!needsUpdate)
      {
        return false;
      }

      var newSizerCommand = new SizerCommand("ID_Command_ChangedGearbox", graphAccessor =>
      {
        var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
        var persistenceAccessor = new PersistenceAccessor();
        persistenceAccessor.Set(tstPropertyPersistence);
        var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);

        // The new gear lists are derived inside the callback, so they are computed only when the
        // command runs.
        var newDomainGearValues = GearPropertySetter.GetProjectGearsFromTransmission(transmission);
        var newDomainGearUserUnits = GearPropertySetter.GetProjectGearUnitsFromTransmission(transmission);
        loadCyclePersistence.SetGearValues(SizerLoadCycle, newDomainGearValues.ConvertAll(gv => LoadPersistenceMapper.ToPersisted(gv)));
        loadCyclePersistence.SetGearUserUnits(SizerLoadCycle, newDomainGearUserUnits.ConvertAll(gu => LoadPersistenceMapper.ToPersisted(gu)));
      });
      newSizerCommand.Execute();
      return true;
    }

    /// <summary>
    /// A null argument is ignored. When no persisted characteristic exists, needsUpdate stays true
    /// and the data is written.
    /// </summary>
    public void SetLoadCharacteristicEditorData(LoadCharacteristicData? loadCharacteristicData)
    {
      //check if data needs to be changed at all
      bool needsUpdate = true;
      if (loadCharacteristicData is null)
      {
        return;
      }

      var propertyLoadCharacteristic = ReadOnlyLoadCyclePersistence.GetLoadCharacteristicData(SizerLoadCycle);
      var domainLoadCharacteristic = propertyLoadCharacteristic == null ? null : LoadCyclePersistenceMapper.ToDomain(propertyLoadCharacteristic);
      if (domainLoadCharacteristic != null && domainLoadCharacteristic.Equals(loadCharacteristicData))
      {
        needsUpdate = false;
      }

      if (needsUpdate)
      {
        var newSizerCommand = new SizerCommand("ID_Command_ChangedLoadCharacteristicData", (IGraph graphAccessor) =>
        {
          var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
          var persistenceAccessor = new PersistenceAccessor();
          persistenceAccessor.Set(tstPropertyPersistence);
          var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
          loadCyclePersistence.SetLoadCharacteristicData(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(loadCharacteristicData));
        });

        newSizerCommand.Execute();
      }
    }

    /// <summary>
    /// A null argument is ignored. Units are written when none are persisted or when they differ,
    /// under the load-characteristic command id.
    /// </summary>
    public void SetLoadCharacteristicTableUnits(LoadCharacteristicEditorUnits? units)
    {
      if (units == null)
      {
        return;
      }

      var persistedUnits = ReadOnlyLoadCyclePersistence.GetLoadCharacteristicEditorUnits(SizerLoadCycle);
      var persistedDomainUnits = persistedUnits == null ? null : LoadCyclePersistenceMapper.ToDomain(persistedUnits);
      if (persistedDomainUnits is null || !persistedDomainUnits.Equals(units))
      {
        var newSizerCommand = new SizerCommand("ID_Command_ChangedLoadCharacteristicData", (IGraph graphAccessor) =>
        {
          var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
          var persistenceAccessor = new PersistenceAccessor();
          persistenceAccessor.Set(tstPropertyPersistence);
          var loadCyclePersistence = new LoadCyclePersistence(persistenceAccessor);
          loadCyclePersistence.SetLoadCharacteristicEditorUnits(SizerLoadCycle, LoadCyclePersistenceMapper.ToPersisted(units));
        });

        newSizerCommand.Execute();
      }
    }

    /// <summary>
    /// The out value is the mapped persisted data or null, and the return value tells which of the
    /// two it is.
    /// </summary>
    public bool TryGetLoadCharacteristicData(out LoadCharacteristicData? loadCharacteristicData)
    {
      var persistedData = ReadOnlyLoadCyclePersistence.GetLoadCharacteristicData(SizerLoadCycle);
      loadCharacteristicData = persistedData is null ? null : LoadCyclePersistenceMapper.ToDomain(persistedData);
      return loadCharacteristicData != null;
    }

    /// <summary>
    /// Both the load-characteristic and the spindle-with-load-points device types count as a load
    /// characteristic; a null or empty id counts as neither.
    /// </summary>
    public bool IsLoadCharacteristic()
    {
      string? deviceTypeId = ReadOnlyLoadCyclePersistence.GetDeviceTypeId(SizerLoadCycle);
      if (string.IsNullOrEmpty(deviceTypeId))
      {
        return false;
      }

      return deviceTypeId == LoadCharacteristicDeviceType.SizerDeviceTypeId.ToString() ||
             deviceTypeId == SpindleWithLoadPointsDeviceType.SizerDeviceTypeId.ToString();
    }

    /// <summary>
    /// Counterpart of SetLoadCharacteristicTableUnits; returns null when no units are persisted.
    /// </summary>
    public LoadCharacteristicEditorUnits? GetLoadCharacteristicEditorUnits()
    {
      var persisted = ReadOnlyLoadCyclePersistence.GetLoadCharacteristicEditorUnits(SizerLoadCycle);
      return persisted == null ? null : LoadCyclePersistenceMapper.ToDomain(persisted);
    }
  }
}
