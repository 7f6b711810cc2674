/*
 * Persists the motor's dimensioning and validation results and applies user selections such as
 * brake, lubricant, gearbox rating, sorting, efficiency and pole/speed/frequency.
 * InternalSetValidationResults first asks IsUpdateNeededForValidationResult whether anything
 * differs, then builds one list of per-key changes through the AddStorageChangeToList overloads
 * and commits it with a single Storage.MakeBatchChanges call. A missing value becomes a Remove of
 * its key, not a stored null. The public setters read the current value through a getter and run a
 * SizerCommand only when it differs. Inside the command they write through MotorPersistence over
 * the command's graph, and the *InTransaction variants write into a graph the caller already
 * holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Persistence;
namespace Desktop.Motor.PlugIn.Types;

public partial class Motor : IMotor, IExpanderStateStoreDevice, IExpanderStateStoreReadOnlyDevice, IEquipmentInfoProvider
{
    /// <summary>
    /// Takes the full set of check results from one motor validation run and mirrors them into the
    /// motor's storage keys; every key is either set or removed, so after a run no key keeps a
    /// value from an earlier run.
    /// </summary>
    private void InternalSetValidationResults(MotorCurrentsForLoads motorCurrentsForLoads, double? sumOfMotorInertia, double? requiredOutputFrequency, bool showHint4MotorThermalBehaviour, MotorDimensioningStatusConstraints dimensioningStatusConstraints, MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment, MotorDimensioningStatusLoadMotor dimensioningStatusLoadMotor, MotorDimensioningStatusMains dimensioningStatusMains, MotorDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings, MotorDimensioningStatusDimensioningSpecs dimensioningStatusDimensioningSpecs, ValidationResult? dimensioningStatusProductAvailableInDataBase, ValidationResult? dimensioningStatusOperatingConditions, GearBoxDimensioningStatus dimensioningStatusGearBox, GearBoxAdapterDimensioningStatus dimensioningStatusAdapter, PlanetaryGearboxDetailsResults planetaryGearboxDetailsResults, ValidationResult? dimensioningStatusGearBoxFitsMotor, ValidationResult? dimensioningStatusServiceFactor, GearboxCategory? gearboxCategory, ConfigurationEngineServiceResult? configServiceResultMotor, ConfigurationEngineServiceResult? configServiceResultAdapterGearbox, ConfigurationEngineServiceResult? configServiceResultInverter, ElectricalBrakingChecksResult electricalBrakingChecksResult, MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus, DefaultVPM defaultVpm, ValidationResult? dimensioningStatusSelectedFreqConv, DriveSystemBrakingResistorDimensioningStatus brakingResistorCheckStatus)
    {
        // Skips the whole write when the stored results already match, so an unchanged validation
        // causes no storage batch.
        if (!IsUpdateNeededForValidationResult(motorCurrentsForLoads, sumOfMotorInertia, requiredOutputFrequency, showHint4MotorThermalBehaviour, dimensioningStatusConstraints, dimensioningStatusEnvironment, dimensioningStatusLoadMotor, dimensioningStatusMains, dimensioningStatusPortfolioSettings, dimensioningStatusDimensioningSpecs, dimensioningStatusProductAvailableInDataBase, dimensioningStatusOperatingConditions, dimensioningStatusGearBox, dimensioningStatusAdapter, planetaryGearboxDetailsResults, dimensioningStatusGearBoxFitsMotor, dimensioningStatusServiceFactor, gearboxCategory, configServiceResultMotor, configServiceResultAdapterGearbox, configServiceResultInverter, electricalBrakingChecksResult, mechanicalBrakeCheckStatus, defaultVpm, dimensioningStatusSelectedFreqConv, brakingResistorCheckStatus))
        {
            return;
        }

        // The capacity is only a preallocation for the list; it grows if more changes are added.
        List<PersistentStorageChange> changes = new List<PersistentStorageChange>(33);
        AddStorageChangeToList("MotorCurrentsForLoads", motorCurrentsForLoads, changes);
        // When defaultVpm is null both VPM keys get a null and are removed, rather than keeping
        // older defaults.
        AddStorageChangeToList("Default_VPM410", defaultVpm?.VPM410, changes);
        AddStorageChangeToList("Default_VPM820", defaultVpm?.VPM820, changes);
        AddStorageChangeToList("SumOfMotorInertia", sumOfMotorInertia, changes);
        AddStorageChangeToList("RequiredOutputFrequency", requiredOutputFrequency, changes);
        // This picks the non-nullable bool overload, which stores only true; false removes the
        // key, so a reader must treat a missing key as false.
        AddStorageChangeToList("ShowHint4MotorThermalBehaviour", showHint4MotorThermalBehaviour, changes);
        AddStorageChangeToList("DimensioningStatusConstraints", dimensioningStatusConstraints, changes);
        AddStorageChangeToList("DimensioningStatusEnvironment", dimensioningStatusEnvironment, changes);
        AddStorageChangeToList("DimensioningStatusLoadMotor", dimensioningStatusLoadMotor, changes);
        AddStorageChangeToList("DimensioningStatusMains", dimensioningStatusMains, changes);
        AddStorageChangeToList("DimensioningStatusPortfolioSettings", dimensioningStatusPortfolioSettings, changes);
        AddStorageChangeToList("DimensioningStatusDimensioningSpecs", dimensioningStatusDimensioningSpecs, changes);
        // The cast to int? selects the int? overload, so the value is stored as an integer and a
        // null result removes the key.
        AddStorageChangeToList("DimensioningStatusProductAvailableInDataBase", (int?)dimensioningStatusProductAvailableInDataBase, changes);
        AddStorageChangeToList("DimensioningStatusOperatingConditions", (int?)dimensioningStatusOperatingConditions, changes);
        AddStorageChangeToList("DimensioningStatusSelectedFreqConv", (int?)dimensioningStatusSelectedFreqConv, changes);
        AddStorageChangeToList("GearboxCategory", (int?)gearboxCategory, changes);
        AddStorageChangeToList("DimensioningStatusGearBox", dimensioningStatusGearBox, changes);
        AddStorageChangeToList("DimensioningStatusAdapter", dimensioningStatusAdapter, changes);
        AddStorageChangeToList("PlanetaryGearboxDetailsResults", planetaryGearboxDetailsResults, changes);
        AddStorageChangeToList("DimensioningStatusGearBoxFitsMotor", (int?)dimensioningStatusGearBoxFitsMotor, changes);
        AddStorageChangeToList("DimensionStatusServiceFactor", (int?)dimensioningStatusServiceFactor, changes);
        AddStorageChangeToList("ElectricalBrakingChecksResult", electricalBrakingChecksResult, changes);
        AddStorageChangeToList("MechanicalBrakeCheckStatus", mechanicalBrakeCheckStatus, changes);
        AddStorageChangeToList("BrakingResistorCheckStatus", brakingResistorCheckStatus, changes);
        // The three configuration engine keys are written only when a motor result exists; the
        // adapter/gearbox and inverter results are passed to the merger as they are, even if null.
        if (configServiceResultMotor != null)
        {
            // ConfigurationMerger combines the three engine results into one state, message and
            // consequence set, so storage keeps one combined status instead of one per component.
            ConfigurationMerger configurationMerger = new ConfigurationMerger(configServiceResultAdapterGearbox, configServiceResultMotor, configServiceResultInverter);
            var mergedMessage = configurationMerger.MergedMessage;
            var mergedState = configurationMerger.MergedState;
            var mergedConsequences = configurationMerger.MergedConsequences;
            // The merged state is stored as its integer value.
            changes.Add(PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineStatus", (int)mergedState));
            changes.Add(PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineStatusMessage", mergedMessage));
            // Consequences are stored in the form produced by ConfigDataSerializationHelper, so
            // readers must deserialize them with the matching helper.
            changes.Add(PersistentStorageChange.SetValue(ReadOnlyMotor, "ConfigurationEngineConsequences", ConfigDataSerializationHelper.SerializeConfigEngineConsequences(mergedConsequences)));
        }
        else
        {
            // Without a motor result the previous engine status, message and consequences are
            // removed so they cannot be shown against the new validation.
            changes.Add(PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatus"));
            changes.Add(PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatusMessage"));
            changes.Add(PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineConsequences"));
        }

        // All set and remove changes are applied together in one batch call.
        Storage.MakeBatchChanges(changes);
    }

    /// <summary>
    /// Nullable double: a value is stored as is and null removes the key, e.g. sumOfMotorInertia
    /// null removes "SumOfMotorInertia".
    /// </summary>
    private void AddStorageChangeToList(string propertyName, double? value, ICollection<PersistentStorageChange> changes)
    {
        changes.Add(value.HasValue ? PersistentStorageChange.SetValue(ReadOnlyMotor, propertyName, value.Value) : PersistentStorageChange.Remove(ReadOnlyMotor, propertyName));
    }

    /// <summary>
    /// Nullable int: used for the values cast to int?, with null meaning removal.
    /// </summary>
    private void AddStorageChangeToList(string propertyName, int? value, ICollection<PersistentStorageChange> changes)
    {
        changes.Add(value.HasValue ? PersistentStorageChange.SetValue(ReadOnlyMotor, propertyName, value.Value) : PersistentStorageChange.Remove(ReadOnlyMotor, propertyName));
    }

    /// <summary>
    /// Nullable bool: unlike the bool overload, false is stored here and only null removes the key.
    /// </summary>
    private void AddStorageChangeToList(string propertyName, bool? value, ICollection<PersistentStorageChange> changes)
    {
        changes.Add(value.HasValue ? PersistentStorageChange.SetValue(ReadOnlyMotor, propertyName, value.Value) : PersistentStorageChange.Remove(ReadOnlyMotor, propertyName));
    }

    /// <summary>
    /// Plain bool: true is stored as true and false removes the key; for example
    /// showHint4MotorThermalBehaviour = false leaves no "ShowHint4MotorThermalBehaviour" entry.
    /// </summary>
    private void AddStorageChangeToList(string propertyName, bool value, ICollection<PersistentStorageChange> changes)
    {
        changes.Add(value ? PersistentStorageChange.SetValue(ReadOnlyMotor, propertyName, value: true) : PersistentStorageChange.Remove(ReadOnlyMotor, propertyName));
    }

    /// <summary>
    /// Serializable objects are stored as given when not null; null removes the key.
    /// </summary>
    private void AddStorageChangeToList(string propertyName, ISerializable? value, ICollection<PersistentStorageChange> changes)
    {
        changes.Add((value != null) ? PersistentStorageChange.SetValue(ReadOnlyMotor, propertyName, value) : PersistentStorageChange.Remove(ReadOnlyMotor, propertyName));
    }

    /// <summary>
    /// Removes the listed validation keys in one batch; other keys written by
    /// InternalSetValidationResults, such as SumOfMotorInertia, RequiredOutputFrequency, the VPM
    /// defaults or the braking check results, are not in this list and stay in storage.
    /// </summary>
    public void DeleteValidateMotorValidationResult()
    {
        List<PersistentStorageChange> changes = new List<PersistentStorageChange>
        {
            PersistentStorageChange.Remove(ReadOnlyMotor, "MotorCurrentsForLoads"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusConstraints"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusEnvironment"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusLoadMotor"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusMains"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusPortfolioSettings"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusDimensioningSpecs"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusProductAvailableInDataBase"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusOperatingConditions"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusSelectedFreqConv"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusGearBox"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusAdapter"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "DimensioningStatusGearBoxFitsMotor"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatus"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineStatusMessage"),
            PersistentStorageChange.Remove(ReadOnlyMotor, "ConfigurationEngineConsequences")
        };
        Storage.MakeBatchChanges(changes);
    }

    /// <summary>
    /// Both flags are written in one command, so a change to either one also rewrites the other
    /// with the value passed in.
    /// </summary>
    public void SetBrakeRequiredAndDynamicCheck(bool brakeRequired, bool dynamicBrakeCheck, IReadOnlyList<UpdatedDeviceArticles>? updatedArticles)
    {
        // Nothing is executed when both flags already equal the stored values, and the updated
        // articles are then not written either.
        if (brakeRequired != GetIsBrakeRequired() || dynamicBrakeCheck != GetDynamicBrakeCheckSelected())
        {
            // The delegate captures the parameters; Execute runs it against the command's graph,
            // and all writes below go through that graph.
            new SizerCommand("ID_Command_ChangedBrakeRequired", delegate (IGraph graphAccessor)
            {
                // MotorPersistence wraps the command's graph so the property writes land in this
                // command's transaction.
                MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
                motorPersistence.SetIsBrakeRequired(SizerMotor, brakeRequired);
                motorPersistence.SetDynamicBrakeCheckSelected(SizerMotor, dynamicBrakeCheck);
                // Only the first entry whose DeviceId equals this motor's Id is passed on; if none
                // matches, FirstOrDefault passes null.
                if (updatedArticles != null && updatedArticles.Any())
                {
                    SetUpdatedArticlesInTransaction(Enumerable.FirstOrDefault(updatedArticles, (UpdatedDeviceArticles x) => x.DeviceId == Id), graphAccessor);
                }
            }).Execute();
        }
    }

    /// <summary>
    /// Writes into a graph the caller already has open; there is no comparison with the current
    /// value and no command of its own.
    /// </summary>
    public void SetBrakeRequiredInTransaction(IGraph writableGraph, bool brakeRequired)
    {
        new MotorPersistence(new TstPropertyPersistence(writableGraph)).SetIsBrakeRequired(SizerMotor, brakeRequired);
    }

    public void SetGearboxTypeInTransaction(IGraph writableGraph, GearboxType value)
    {
        // The domain enum is converted by MotorEnumPersistenceMapper before it is written, so
        // storage holds the persisted form of the enum.
        new MotorPersistence(new TstPropertyPersistence(writableGraph)).SetGearboxType(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(value));
    }

    /// <summary>
    /// Same pattern as the brake setter: compare with the stored lubricant, then write it and this
    /// device's updated articles in one command.
    /// </summary>
    public void SetRequiredGearLubricant(GearLubricant gearLubricant, IReadOnlyList<UpdatedDeviceArticles>? updatedArticles)
    {
        if (gearLubricant != GetRequiredGearLubricant())
        {
            new SizerCommand("ID_Command_ChangedGearLubricant", delegate (IGraph graphAccessor)
            {
                new MotorPersistence(new TstPropertyPersistence(graphAccessor)).SetRequiredGearLubricant(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(gearLubricant));
                if (updatedArticles != null && updatedArticles.Any())
                {
                    SetUpdatedArticlesInTransaction(Enumerable.FirstOrDefault(updatedArticles, (UpdatedDeviceArticles x) => x.DeviceId == Id), graphAccessor);
                }
            }).Execute();
        }
    }

    /// <summary>
    /// Runs a command only when the rating differs; unlike the lubricant setter it takes no updated
    /// articles.
    /// </summary>
    public void SetGearBoxRating(GearBoxRating gearBoxRating)
    {
        if (gearBoxRating != GetGearBoxRating())
        {
            new SizerCommand("Sizer_ID_Command_ChangedGearBoxRating", delegate (IGraph graphAccessor)
            {
                new MotorPersistence(new TstPropertyPersistence(graphAccessor)).SetGearBoxRating(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(gearBoxRating));
            }).Execute();
        }
    }

    /// <summary>
    /// Writes the sorting criteria for the base type list only when it differs from the stored one.
    /// </summary>
    public void SetBaseTypeListSortingCriteria(SortingCriteria sortingCriteria)
    {
        if (sortingCriteria != GetBaseTypeListSortingCriteria())
        {
            new SizerCommand("ID_Command_ChangedSortingCriteria", delegate (IGraph graphAccessor)
            {
                new MotorPersistence(new TstPropertyPersistence(graphAccessor)).SetBaseTypeListSortingCriteria(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(sortingCriteria));
            }).Execute();
        }
    }

    /// <summary>
    /// Writes the required efficiency class only when it differs from the stored one.
    /// </summary>
    public void SetRequiredEnergyEfficiency(EfficiencyClass energyEfficiency)
    {
        if (energyEfficiency != GetRequiredEnergyEfficiency())
        {
            new SizerCommand("ID_Command_ChangedEnergyEfficiency", delegate (IGraph graphAccessor)
            {
                new MotorPersistence(new TstPropertyPersistence(graphAccessor)).SetRequiredEnergyEfficiency(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(energyEfficiency));
            }).Execute();
        }
    }

    /// <summary>
    /// Only the pole/speed/frequency selection is compared; a call that changes only
    /// windingsSelection runs no command and does not store the windings.
    /// </summary>
    public void SetPoleSpeedFrequencySelection(PoleSpeedFrequencySelection? poleSpeedFrequencySelection, WindingsSelection? windingsSelection, IReadOnlyList<UpdatedDeviceArticles>? updatedArticles)
    {
        if (poleSpeedFrequencySelection != GetPoleSpeedFrequencySelection())
        {
            new SizerCommand("ID_Command_ChangedPolesReferenceSpeed", delegate (IGraph graphAccessor)
            {
                SetPoleSpeedFrequencySelection_InTransaction(graphAccessor, poleSpeedFrequencySelection);
                // Windings are written only when IsAvailable_Windings allows them for the current
                // motor solution and the Axis4 drive-system check; the as-cast passes null when
                // the group is not an IReadOnlyExtensibleGroup.
                if (MotorDimensioningSpecifications.IsAvailable_Windings(GetMotorSolution(), PortfolioSelectionConsequences.IsAxis4DriveSystem(ReadOnlyMotor.GetGroup() as IReadOnlyExtensibleGroup)))
                {
                    SetWindingsSelection_InTransaction(graphAccessor, windingsSelection);
                }

                // As in the other setters, the updated articles for this device's Id are written
                // in the same transaction as the selection.
                if (updatedArticles != null && updatedArticles.Any())
                {
                    SetUpdatedArticlesInTransaction(Enumerable.FirstOrDefault(updatedArticles, (UpdatedDeviceArticles x) => x.DeviceId == Id), graphAccessor);
                }
            }).Execute();
        }
    }
}
