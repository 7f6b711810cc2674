/*
 * Gives plug-in callers read and write access to one persisted mechanical-system device. Reads go
 * through a read-only property persistence keyed by an object built from the device Id, and
 * persisted models are mapped to domain models; each getter reports a missing value by returning
 * false with a null out value. Each setter first reads the stored values and returns false when
 * nothing would change. Otherwise it does its write inside a named command whose callback builds a
 * writable persistence over the command's graph accessor, and Execute starts that callback. The
 * validation result and state are kept apart from this, in the persistent storage keyed by the
 * device object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Shared.Common.DomainModel;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Load.Infrastructure.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.PropertySetters;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.PlugIn.Types;

/// <summary>
/// Two stores are used: the property persistence, reached through SizerMechanicalSystem for device
/// data, and _storage, reached through the device object itself for validation data.
/// </summary>
public class MechanicalSystem : IMechanicalSystem
{
    /// <summary>
    /// Holds the validation result and validation state under fixed string keys, with the device
    /// object as owner.
    /// </summary>
    private readonly IPersistentStorage _storage;
    /// <summary>
    /// Used only as the owner key for _storage; device data is reached through
    /// SizerMechanicalSystem instead.
    /// </summary>
    private readonly IReadOnlyDevice _mechanicalSystem;
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;

    public string Id { get; }
    public string Name { get; }

    /// <summary>
    /// Created once in the constructor over the given property persistence; every Try getter reads
    /// through it, including the reads that setters do before deciding whether to write.
    /// </summary>
    private IReadOnlyMechanicalSystemPersistence ReadOnlyMechanicalSystemPersistence { get; }
    /// <summary>
    /// Built from the device Id and passed to every read and write, so reads and command writes
    /// address the same device.
    /// </summary>
    private SizerMechanicalSystem SizerMechanicalSystem { get; }

    public MechanicalSystem(IReadOnlyDevice mechanicalSystem,
        IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IPersistentStorage storage,
        IMechanicalSystemsLoader mechanicalSystemsLoader)
    {
        // Only the device and the storage are checked for null here; the property persistence and
        // the loader are stored as given.
        _mechanicalSystem = mechanicalSystem ?? throw new ArgumentNullException(nameof(mechanicalSystem));
        _storage = storage ?? throw new ArgumentNullException(nameof(storage));
        ReadOnlyMechanicalSystemPersistence = new ReadOnlyMechanicalSystemPersistence(readOnlyPropertyPersistence);
        SizerMechanicalSystem = new SizerMechanicalSystem(mechanicalSystem.Id);
        Id = mechanicalSystem.Id;
        // Name keeps the value GetName returned at construction and is not read again afterwards.
        Name = mechanicalSystem.GetName();
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
    }

    /// <summary>
    /// Reads the device type id and base name from persistence and asks the loader for the matching
    /// definition; success means only that the loader returned non-null.
    /// </summary>
    public bool TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition mechanicalSystemDefinition)
    {
        var mechanicalSystemTypeId = ReadOnlyMechanicalSystemPersistence.GetDeviceTypeId(SizerMechanicalSystem);
        var baseMechName = ReadOnlyMechanicalSystemPersistence.GetBaseMechName(SizerMechanicalSystem);

        mechanicalSystemDefinition = _mechanicalSystemsLoader.GetMechanicalSystemDefinition(mechanicalSystemTypeId, baseMechName);

        return mechanicalSystemDefinition != null;
    }

    /// <summary>
    /// Returns stored values only for parameters the current definition declares, in definition
    /// order. Example: definition A, B, C and stored C, A, X give A, C; X is dropped and B is
    /// skipped. The result is made of new objects, so changing them does not touch stored data
    /// until a setter writes the list back.
    /// </summary>
    public bool TryGetParameterValues(out List<ParameterValue> parameterValues)
    {
        // Stays null on both failure paths: no stored list, or no resolvable definition.
        parameterValues = null;
        var projectParameterValues =
            ReadOnlyMechanicalSystemPersistence.GetParameterValues(SizerMechanicalSystem)
                ?.ConvertAll(x => MechanicalSystemPersistenceMapper.ToDomain(x));

        if (projectParameterValues == null)
        {
            return false;
        }
        
        if(!TryGetMechanicalSystemDefinition(out var currentMechanicalSystemDefinition))
        {
            return false;
        }

        var parametersDefinitions = currentMechanicalSystemDefinition.Parameters;
        // Capacity is the definition count; the list ends shorter when some parameters have no
        // stored value.
        parameterValues = new List<ParameterValue>(parametersDefinitions.Count);

        foreach (var parameterDefinition in parametersDefinitions)
        {
            // Matching is by exact name, and if the stored list holds a name twice, the first
            // entry wins.
            var projectParameterValue =
                projectParameterValues.FirstOrDefault(x => x.Name == parameterDefinition.Name);

            if (projectParameterValue == null)
            {
                continue;
            }

            // Only Name, Value and SigDigit are copied; IsReadOnly keeps its default on these
            // objects.
            var parameterValue = new ParameterValue
            {
                Name = projectParameterValue.Name,
                Value = projectParameterValue.Value,
                SigDigit = projectParameterValue.SigDigit
            };

            parameterValues.Add(parameterValue);
        }

        return true;
    }

    public bool TryGetSelectorValues(out Dictionary<string, string> selectorValues)
    {
        // The stored dictionary is handed out as read; null means no selectors are stored.
        selectorValues = ReadOnlyMechanicalSystemPersistence.GetSelectorValues(SizerMechanicalSystem);
        return !(selectorValues == null);
    }

    public bool TryGetTransmission(out Transmission transmission)
    {
        // Either list may be null after the conditional conversion; GearPropertySetter decides
        // whether a transmission can be built from what is present.
        var gears = ReadOnlyMechanicalSystemPersistence.GetGearValues(SizerMechanicalSystem)
            ?.ConvertAll(x => LoadPersistenceMapper.ToDomain(x));
        var gearUnits = ReadOnlyMechanicalSystemPersistence.GetGearUserUnits(SizerMechanicalSystem)
            ?.ConvertAll(x => LoadPersistenceMapper.ToDomain(x));

        transmission = GearPropertySetter.GetTransmission(gears, gearUnits);

        return transmission != null;
    }

    public bool TryGetUnitValues(out Dictionary<string, UnitId> unitValues)
    {
        var unitIdValues = ReadOnlyMechanicalSystemPersistence.GetUnitValues(SizerMechanicalSystem);
        // A missing dictionary stays null instead of being passed to ConvertValues.
        unitValues =
            unitIdValues == null ? null : LoadPersistenceMapper.ConvertValues(unitIdValues, x => LoadPersistenceMapper.ToDomain(x));

        return unitValues != null;
    }

    /// <summary>
    /// Null from persistence means no object editor data is stored; otherwise each entry is mapped
    /// to the domain model.
    /// </summary>
    public bool TryGetObjectEditorData(out IList<ObjectData> objectDataList)
    {
        objectDataList =
            ReadOnlyMechanicalSystemPersistence.GetObjectEditorData(SizerMechanicalSystem)
                ?.ConvertAll(x => MechanicalSystemPersistenceMapper.ToDomain(x));

        return objectDataList != null;
    }

    /// <summary>
    /// The same null-means-missing rule applies to the object editor units.
    /// </summary>
    public bool TryGetObjectEditorUnits(out ObjectEditorUnits objectEditorUnits)
    {
        var persistedObjectEditorUnits = ReadOnlyMechanicalSystemPersistence.GetObjectEditorUnits(SizerMechanicalSystem);
        objectEditorUnits = persistedObjectEditorUnits == null
            ? null
            : MechanicalSystemPersistenceMapper.ToDomain(persistedObjectEditorUnits);

        return objectEditorUnits != null;
    }

    /// <summary>
    /// The storage key comes from GetKeys, so any parameter name it does not list reads the motor
    /// inertia entries.
    /// </summary>
    public bool TryGetInertiaCalculatorData(string parameterName, out IList<GeneralInertiaData> generalInertiaEditorData)
    {
        var keys = GetKeys(parameterName);
        generalInertiaEditorData =
            ReadOnlyMechanicalSystemPersistence.GetGeneralInertiaData(SizerMechanicalSystem, keys.DataKey)
                ?.ConvertAll(x => MechanicalSystemPersistenceMapper.ToDomain(x));

        return generalInertiaEditorData != null;
    }

    /// <summary>
    /// Uses the units key of the same GetKeys pair as TryGetInertiaCalculatorData, so data and
    /// units for one parameter name stay paired.
    /// </summary>
    public bool TryGetInertiaCalculatorUnits(string parameterName, out GeneralInertiaEditorUnits generalInertiaEditorUnits)
    {
        var keys = GetKeys(parameterName);
        var persistedGeneralInertiaEditorUnits =
            ReadOnlyMechanicalSystemPersistence.GetGeneralInertiaEditorUnits(SizerMechanicalSystem, keys.UnitsKey);
        generalInertiaEditorUnits = persistedGeneralInertiaEditorUnits == null
            ? null
            : MechanicalSystemPersistenceMapper.ToDomain(persistedGeneralInertiaEditorUnits);

        return generalInertiaEditorUnits != null;
    }

    public bool TryGetValidateMechanicalSystemResult(out ValidateMechanicalSystemResult result)
    {
        // The success flag of TryGetValue is ignored; the result is judged only by whether the out
        // value is null.
        _storage.TryGetValue(_mechanicalSystem, "ValidateMechanicalSystemResult", out result);
        return result != null;
    }
    
    public bool TryGetRadialForceData(out ExternalRadialForceData externalRadialForceData)
    {
        var data = ReadOnlyMechanicalSystemPersistence.GetRadialForceData(SizerMechanicalSystem);
        externalRadialForceData = data == null ? null : MechanicalSystemPersistenceMapper.ToDomain(data);

        return externalRadialForceData != null;
    }

    public bool TryGetRadialForceUnits(out ExternalRadialForceUnits externalRadialForceUnits)
    {
        var units = ReadOnlyMechanicalSystemPersistence.GetRadialForceUnits(SizerMechanicalSystem);
        externalRadialForceUnits = units == null ? null : MechanicalSystemPersistenceMapper.ToDomain(units);

        return externalRadialForceUnits != null;
    }

    /// <summary>
    /// Returns false for null or read-only input, for missing parameters, or for a name not in the
    /// current list. It returns true both after a write and when the value is already equal, in
    /// which case nothing is written.
    /// </summary>
    public bool SetParameterValue(ParameterValue parameterValue)
    {
        if (parameterValue == null || parameterValue.IsReadOnly)
        {
            return false;
        }
        
        if(!TryGetParameterValues(out var currentParameters))
        {
            return false;
        }

        // The lookup is against the definition-filtered list, so a name stored in persistence but
        // absent from the definition counts as not found.
        var currentParameter = currentParameters?.FirstOrDefault(x => x.Name.Equals(parameterValue.Name));
        if (currentParameter == null)
        {
            return false;
        }

        if (currentParameter.Equals(parameterValue) == false)
        {
            var parameters = currentParameters;
            // The change is applied to the fresh copies, and then the whole list is persisted, not
            // only the changed entry.
            parameters.ForEach(x =>
            {
                if (x.Name.Equals(parameterValue.Name))
                {
                    x.Value = parameterValue.Value;
                    x.SigDigit = parameterValue.SigDigit;
                    x.IsReadOnly = parameterValue.IsReadOnly;
                }
            });

            // The write happens inside the callback passed to the command, which captures the
            // updated list; Execute starts it under the given command name.
            new SizerCommand("ID_Command_ChangedMechanicsData", graphAccessor =>
            {
                // A writable persistence is built over the command's graph accessor, separate from
                // the read-only persistence used for reading.
                var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
                var persistenceAccessor = new PersistenceAccessor();
                persistenceAccessor.Set(tstPropertyPersistence);

                var mechanicalSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);
                var parametersList = new List<ProjectParameterValue>(parameters.Count);
                foreach (var value in parameters)
                {
                    // IsReadOnly is not carried into the project value, so this path never
                    // persists it.
                    var tempParameter = new ProjectParameterValue
                    {
                        Name = value.Name,
                        Value = value.Value,
                        SigDigit = value.SigDigit
                    };

                    parametersList.Add(tempParameter);
                }

                mechanicalSystemPersistence.SetParameterValues(SizerMechanicalSystem,
                    parametersList.ConvertAll(x => MechanicalSystemPersistenceMapper.ToPersisted(x)));
            }).Execute();
        }

        return true;
    }

    /// <summary>
    /// Returns false when no selectors are stored or when the name already maps to the same string.
    /// A new name falls through and is added. The selector dictionary, the caller's parameter list
    /// and the caller's units are then written in one command.
    /// </summary>
    public bool SetSelectorValue(string name, string selectorValue, List<ParameterValue> updatedParameterList, Dictionary<string, UnitId> units)
    {
        var hasStoredSelectorValue = TryGetSelectorValues(out var selectorValues);
        if (!hasStoredSelectorValue)
        {
            return false;
        }

        if (selectorValues.ContainsKey(name))
        {
            var storedSelectorValue = selectorValues.FirstOrDefault(x => x.Key.Equals(name));
            if (storedSelectorValue.Value.Equals(selectorValue))
            {
                return false;
            }
        }

        // Adds or overwrites the entry in the dictionary that TryGetSelectorValues returned.
        selectorValues[name] = selectorValue;

        new SizerCommand("ID_Command_ChangedMechanicsData", graphAccessor =>
        {
            var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(tstPropertyPersistence);
            var mechanicalSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);

            // The selectors are copied into a new dictionary before being written.
            var store = new Dictionary<string, string>();
            foreach (var value in selectorValues)
            {
                store.Add(value.Key, value.Value);
            }

            // The caller's list replaces the stored parameters as given, without filtering against
            // the definition and without IsReadOnly.
            var updatedParameters = new List<ProjectParameterValue>(updatedParameterList.Count);
            foreach (var value in updatedParameterList)
            {
                var tempParameter = new ProjectParameterValue
                {
                    Name = value.Name,
                    Value = value.Value,
                    SigDigit = value.SigDigit
                };

                updatedParameters.Add(tempParameter);
            }

            mechanicalSystemPersistence.SetSelectorValues(SizerMechanicalSystem, store);
            mechanicalSystemPersistence.SetParameterValues(SizerMechanicalSystem,
                updatedParameters.ConvertAll(x => MechanicalSystemPersistenceMapper.ToPersisted(x)));
            // Unit values are replaced by the caller's dictionary as a whole, not merged with the
            // stored ones.
            mechanicalSystemPersistence.SetUnitValues(SizerMechanicalSystem,
                LoadPersistenceMapper.ConvertValues(units, x => LoadPersistenceMapper.ToPersisted(x)));
        }).Execute();

        return true;
    }

    /// <summary>
    /// The current gears and units are read only to ask GearPropertySetter whether the new
    /// transmission differs; when it does not, nothing is written and false is returned.
    /// </summary>
    public bool TrySetTransmission(Transmission transmission)
    {
        var gears = ReadOnlyMechanicalSystemPersistence.GetGearValues(SizerMechanicalSystem)
            ?.ConvertAll(x => LoadPersistenceMapper.ToDomain(x));
        var gearUnits = ReadOnlyMechanicalSystemPersistence.GetGearUserUnits(SizerMechanicalSystem)
            ?.ConvertAll(x => LoadPersistenceMapper.ToDomain(x));

        var neededUpdate = GearPropertySetter.IsUpdateNeededForTransmission(transmission, gears, gearUnits);

        if (!neededUpdate)
        {
            return false;
        }

        new SizerCommand("ID_Command_ChangedGearbox", graphAccessor =>
        {
            var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(tstPropertyPersistence);
            var mechanicalSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);

            // Both persisted lists are rebuilt from the transmission alone, replacing the stored
            // gears and gear units.
            var newGears = GearPropertySetter.GetProjectGearsFromTransmission(transmission);
            var newGearUnits = GearPropertySetter.GetProjectGearUnitsFromTransmission(transmission);
            mechanicalSystemPersistence.SetGearValues(SizerMechanicalSystem,
                newGears.ConvertAll(x => LoadPersistenceMapper.ToPersisted(x)));
            mechanicalSystemPersistence.SetGearUserUnits(SizerMechanicalSystem,
                newGearUnits.ConvertAll(x => LoadPersistenceMapper.ToPersisted(x)));
        }).Execute();

        return true;
    }

    /// <summary>
    /// Only updates a unit that is already stored. Example: with stored {"Speed": u1},
    /// SetUnitValue("Torque", u2) finds no key, FirstOrDefault yields the default pair, and false
    /// is returned; SetUnitValue("Speed", u1) also returns false because the value is unchanged.
    /// </summary>
    public bool SetUnitValue(string parameterName, UnitId unitId)
    {
        if (!TryGetUnitValues(out var unitValues))
        {
            return false;
        }

        var currentUnitValue = unitValues.FirstOrDefault(x => x.Key.Equals(parameterName));
        if (currentUnitValue.Equals(default(KeyValuePair<string, UnitId>)) || currentUnitValue.Value == unitId)
        {
            return false;
        }

        // The whole dictionary, including the one changed entry, is written back.
        unitValues[parameterName] = unitId;

        new SizerCommand("ID_Command_ChangedMechanicsData", graphAccessor =>
        {
            var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(tstPropertyPersistence);
            var mechanicalSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);

            mechanicalSystemPersistence.SetUnitValues(SizerMechanicalSystem,
                LoadPersistenceMapper.ConvertValues(unitValues, x => LoadPersistenceMapper.ToPersisted(x)));
        }).Execute();

        return true;
    }

    /// <summary>
    /// Needs stored units, objects and parameters all present, and returns false if any is missing.
    /// Incoming parameters are merged by name into the current list, and names not in that list are
    /// ignored. Objects and units are written only when non-null.
    /// </summary>
    public bool SetObjectEditorData(IList<ParameterValue> parameterValues, IList<ObjectData> objects,
        ObjectEditorUnits units)
    {
        TryGetObjectEditorUnits(out var storedUnits);
        TryGetObjectEditorData(out var storedObjects);
        TryGetParameterValues(out var currentParameters);

        if (storedUnits == null || storedObjects == null || currentParameters == null)
        {
            return false;
        }

        // Intersect works on distinct elements, so duplicate entries in parameterValues make the
        // counts differ and the data counts as changed. Example: three distinct inputs all equal
        // to current values give 3 == 3.
        var sameParameterValues = currentParameters.Intersect(parameterValues).Count() == parameterValues.Count;

        // All three parts must match for the call to be a no-op; any difference rewrites the whole
        // parameter list.
        if (Equals(storedUnits, units) && sameParameterValues && storedObjects.SequenceEqualSafe(objects))
        {
            return false;
        }

        foreach (var parameterValue in parameterValues)
        {
            currentParameters.ForEach(x =>
            {
                if (x.Name.Equals(parameterValue.Name))
                {
                    x.Value = parameterValue.Value;
                    x.SigDigit = parameterValue.SigDigit;
                    x.IsReadOnly = parameterValue.IsReadOnly;
                }
            });
        }

        // The parameter list is written even when only objects or units changed, because the
        // merged list is always persisted.
        new SizerCommand("ID_Command_SetObjectEditorUnits", graphAccessor =>
        {
            var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(tstPropertyPersistence);
            var mechanicalSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);

            var currentParametersList = new List<ProjectParameterValue>(currentParameters.Count);
            foreach (var value in currentParameters)
            {
                var tempParameter = new ProjectParameterValue
                {
                    Name = value.Name,
                    Value = value.Value,
                    SigDigit = value.SigDigit
                };

                currentParametersList.Add(tempParameter);
            }

            mechanicalSystemPersistence.SetParameterValues(SizerMechanicalSystem,
                currentParametersList.ConvertAll(x => MechanicalSystemPersistenceMapper.ToPersisted(x)));

            if (objects != null)
            {
                mechanicalSystemPersistence.SetObjectEditorData(SizerMechanicalSystem,
                    objects.ToList().ConvertAll(x => MechanicalSystemPersistenceMapper.ToPersisted(x)));
            }

            if (units != null)
            {
                mechanicalSystemPersistence.SetObjectEditorUnits(SizerMechanicalSystem,
                    MechanicalSystemPersistenceMapper.ToPersisted(units));
            }
        }).Execute();

        return true;
    }

    /// <summary>
    /// Writes through the persistence the caller passes in, so the update joins the caller's
    /// command instead of starting its own. Current values are still read through the read-only
    /// persistence.
    /// </summary>
    private void SaveSumInertiaWithoutTransaction(
        IMechanicalSystemPersistence mechanicalSystemPersistence,
        ParameterValue parameterValue)
    {
        // Defaults to changed; when no parameters can be read, the sum is not written.
        var valueChanged = true;

        // When the parameter is found and equal to the incoming value, valueChanged becomes false
        // and nothing is written.
        if (TryGetParameterValues(out var currentParameters))
        {
            var currentParameter = currentParameters?.FirstOrDefault(x => x.Name.Equals(parameterValue.Name));
            if (currentParameter == null)
            {
                return;
            }

            valueChanged = currentParameter.Equals(parameterValue) == false;
        }

        if (!valueChanged || currentParameters == null)
        {
            return;
        }

        // The list is non-null here, because a failed lookup has already returned above.
        var parameters = currentParameters;
        // As in SetParameterValue, the change is applied by name and then the full parameter list
        // is persisted.
        parameters.ForEach(x =>
        {
            if (x.Name.Equals(parameterValue.Name))
            {
                x.Value = parameterValue.Value;
                x.SigDigit = parameterValue.SigDigit;
                x.IsReadOnly = parameterValue.IsReadOnly;
            }
        });

        var parametersList = new List<ProjectParameterValue>(parameters.Count);
        foreach (var value in parameters)
        {
            var tempParameter = new ProjectParameterValue
            {
                Name = value.Name,
                Value = value.Value,
                SigDigit = value.SigDigit
            };

            parametersList.Add(tempParameter);
        }

        mechanicalSystemPersistence.SetParameterValues(SizerMechanicalSystem,
            parametersList.ConvertAll(x => MechanicalSystemPersistenceMapper.ToPersisted(x)));
    }

    /// <summary>
    /// The parameter name of sumInertia selects the storage keys. If stored data and units already
    /// match, false is returned and the sum is not written, even when sumInertia itself differs.
    /// </summary>
    public bool SetInertiaCalculatorData(IList<GeneralInertiaData> data, GeneralInertiaEditorUnits units,
        ParameterValue sumInertia)
    {
        var keys = GetKeys(sumInertia.Name);
        TryGetInertiaCalculatorUnits(sumInertia.Name, out var storedUnits);
        TryGetInertiaCalculatorData(sumInertia.Name, out var storedData);

        if (Equals(storedUnits, units) && storedData.SequenceEqualSafe(data))
        {
            return false;
        }

        new SizerCommand("ID_Command_ChangedMechanicsData", graphAccessor =>
        {
            var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(tstPropertyPersistence);
            var mechanicalSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);

            // Data, units and the sum parameter are written in this order, within one command.
            mechanicalSystemPersistence.SetGeneralInertiaData(SizerMechanicalSystem, keys.DataKey,
                data.ToList().ConvertAll(x => MechanicalSystemPersistenceMapper.ToPersisted(x)));
            mechanicalSystemPersistence.SetGeneralInertiaEditorUnits(SizerMechanicalSystem, keys.UnitsKey,
                MechanicalSystemPersistenceMapper.ToPersisted(units));
            // The sum is written only if it differs from the stored parameter of the same name and
            // that parameter exists in the definition-filtered list.
            SaveSumInertiaWithoutTransaction(mechanicalSystemPersistence, sumInertia);
        }).Execute();

        return true;
    }

    /// <summary>
    ///     Returns the keys for the data and the units of the desired parameter.
    /// </summary>
    /// <returns>The keys for the combination of data and units.</returns>
    private static (string DataKey, string UnitsKey) GetKeys(string parameterName) =>
        parameterName switch
        {
            "InertiaWheel"
                or "InertiaRoller"
                or "InertiaSprocket"
                => (DataKey: "WheelInertiaCalculatorData",
                    UnitsKey: "WheelInertiaCalculatorUnits"),
            "InertiaLoad"
                => (DataKey: "LoadInertiaCalculatorData",
                    UnitsKey: "LoadInertiaCalculatorUnits"),
            "SpindleMomentOfInertia"
                => (DataKey: "SpindleInertiaCalculatorData",
                    UnitsKey: "SpindleInertiaCalculatorUnits"),
            "ToolOrPieceMomentOfInertia"
                => (DataKey: "ToolInertiaCalculatorData",
                    UnitsKey: "ToolInertiaCalculatorUnits"),
            _
                => (DataKey: "MotorInertiaCalculatorData",
                    UnitsKey: "MotorInertiaCalculatorUnits")
        };

    public bool SetMechanicalSystemValidationResult(ValidateMechanicalSystemResult result)
    {
        // A null result leaves the storage untouched.
        if (result == null)
            return false;

        _storage.SetValue(_mechanicalSystem, "ValidateMechanicalSystemResult", result);
        return true;
    }

    /// <summary>
    /// NotInitialized is rejected, and every other state is stored as its integer value.
    /// </summary>
    public void SetMechanicalSystemValidationState(ValidationState validationState)
    {
        if (validationState == ValidationState.NotInitialized)
        {
            throw new ArgumentException("Setting an uninitialized validation state is not allowed",
                nameof(validationState));
        }

        _storage.SetValue(_mechanicalSystem, "ValidateMechanicalSystemState",
            (int)validationState);
    }

    /// <summary>
    /// Removes only the state; DeleteMechanicalSystemValidationResult removes result and state
    /// together.
    /// </summary>
    public void DeleteMechanicalSystemValidationState()
    {
        _storage.Remove(_mechanicalSystem, "ValidateMechanicalSystemState");
    }

    public ValidationState GetValidateMechanicalSystemState()
    {
        // The success flag is ignored, so when the key is missing the caller gets whatever value
        // the storage assigned to the out parameter.
        _storage.TryGetValue(_mechanicalSystem, "ValidateMechanicalSystemState", out ValidationState value);
        return value;
    }

    public void DeleteMechanicalSystemValidationResult()
    {
        // Both removals are built first and then applied in one batch call.
        var removeResult =
            PersistentStorageChange.Remove(_mechanicalSystem, "ValidateMechanicalSystemResult");
        
        var removeState =
            PersistentStorageChange.Remove(_mechanicalSystem, "ValidateMechanicalSystemState");
        
        _storage.MakeBatchChanges(new[] { removeResult, removeState });
    }

    /// <summary>
    /// Returns false only when both data and units equal the stored ones. Null inputs are skipped
    /// rather than written. Example: null data with changed units writes only the units and returns
    /// true.
    /// </summary>
    public bool SetRadialForceData(ExternalRadialForceData externalRadialForceData,
        ExternalRadialForceUnits externalRadialForceUnits)
    {
        TryGetRadialForceData(out var storedRadialForceData);
        TryGetRadialForceUnits(out var storedRadialForceUnits);

        if (Equals(externalRadialForceData, storedRadialForceData)
            && Equals(externalRadialForceUnits, storedRadialForceUnits))
        {
            return false;
        }

        new SizerCommand("ID_Command_ExtendedChecks", graphAccessor =>
        {
            var tstPropertyPersistence = new TstPropertyPersistence(graphAccessor);
            var persistenceAccessor = new PersistenceAccessor();
            persistenceAccessor.Set(tstPropertyPersistence);
            var mechanicalSystemPersistence = new MechanicalSystemPersistence(persistenceAccessor);

            if (externalRadialForceData != null)
            {
                mechanicalSystemPersistence.SetRadialForceData(SizerMechanicalSystem,
                    MechanicalSystemPersistenceMapper.ToPersisted(externalRadialForceData));
            }

            if (externalRadialForceUnits != null)
            {
                mechanicalSystemPersistence.SetRadialForceUnits(SizerMechanicalSystem,
                    MechanicalSystemPersistenceMapper.ToPersisted(externalRadialForceUnits));
            }
        }).Execute();

        return true;
    }
}
