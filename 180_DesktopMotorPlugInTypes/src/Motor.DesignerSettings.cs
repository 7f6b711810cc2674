/*
 * Writes motor design, configurator and dimensioning settings into the motor's persisted property
 * graph. Each public setter reads the current value through the matching getter and returns early
 * when nothing would change. Otherwise it runs its writes inside a named SizerCommand whose
 * callback receives a graph accessor. The writes go through a MotorPersistence built over a
 * TstPropertyPersistence for that accessor, which stores the mapped persisted value or deletes the
 * property when the new value is null. Methods ending in InTransaction do the same writes on a
 * graph from a caller already inside a command, so they can share one command with article
 * updates, while configuration saving delegates to ConfigUpdater in an Initialize, save,
 * Deinitialize sequence.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Motor.Infrastructure.Persistence;
using Siemens.Sizer.Significance;
using Mapper = Shared.Motor.Infrastructure.Persistence.MotorEnumPersistenceMapper;

#endregion

namespace Desktop.Motor.PlugIn.Types;

public partial class Motor : IReadOnlyMotor, IMotor
{
    #region Public Instance Methods

    #region Designer

    /// <summary>
    /// Writes or deletes the pole/speed/frequency selection on a graph supplied by a caller already
    /// inside a command; it opens no command of its own.
    /// </summary>
    private void SetPoleSpeedFrequencySelection_InTransaction(
      IGraph graph,
      PoleSpeedFrequencySelection? poleSpeedFrequencySelection)
    {
      PoleSpeedFrequencySelection? currentSelection = this.GetPoleSpeedFrequencySelection();
      // Values count as equal only when both the underlying value and its presence match. Example:
      // current null, new value equal to the enum default: GetValueOrDefault gives equal values
      // but HasValue differs, so the write goes ahead. This unchanged check runs before the graph
      // null check, so an unchanged value returns even when the graph is null.
      if ((poleSpeedFrequencySelection.GetValueOrDefault() != currentSelection.GetValueOrDefault() ? 1 : (poleSpeedFrequencySelection.HasValue != currentSelection.HasValue ? 1 : 0)) == 0)
        return;
      Precondition.IsNotNull(graph, nameof (graph));
      MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graph));
      
      // A null selection removes the stored property instead of storing a default value.
      if (poleSpeedFrequencySelection.HasValue)
        motorPersistence.SetPoleSpeedFrequencySelection(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(poleSpeedFrequencySelection.Value));
      else
        motorPersistence.DeletePoleSpeedFrequencySelection(this.SizerMotor);
    }
    /// <summary>
    /// Changes the windings selection and, in the same command, applies article updates for this
    /// motor so that both are written by one command.
    /// </summary>
    public void SetWindingsSelection(
      WindingsSelection? windingsSelection,
      IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
    {
      WindingsSelection? currentWindingsSelection = this.GetWindingsSelection();
      if ((windingsSelection.GetValueOrDefault() != currentWindingsSelection.GetValueOrDefault() ? 1 : (windingsSelection.HasValue != currentWindingsSelection.HasValue ? 1 : 0)) != 0)
      {
        // The selection write and the article update both run in this callback with the same graph
        // accessor.
        new SizerCommand("ID_Command_ChangedPolesReferenceSpeed", graphAccessor =>
        {
          // The inner method repeats the unchanged check; here it finds a difference because the
          // outer check already found one.
          this.SetWindingsSelection_InTransaction(graphAccessor, windingsSelection);
          // A null or empty article list skips the article step and leaves only the selection
          // change.
          if (updatedArticles == null || !updatedArticles.Any<UpdatedDeviceArticles>())
            return;
          // Only the first entry whose DeviceId equals this motor's Id is applied and later
          // matching entries are ignored, whereas SetGearboxProperties applies every matching
          // entry.
          this.SetUpdatedArticlesInTransaction(updatedArticles.FirstOrDefault<UpdatedDeviceArticles>(x => x.DeviceId == this.Id), graphAccessor);
        }).Execute();
      }
    }

    public void SetTemperatureClass(TemperatureClass? temperatureClass)
    {
      TemperatureClass? currentTemperatureClass = this.GetTemperatureClass();
      // Same presence-aware comparison as the other enum setters: the command runs only when the
      // value or its null-ness differs.
      if ((temperatureClass.GetValueOrDefault() != currentTemperatureClass.GetValueOrDefault() ? 1 : (temperatureClass.HasValue != currentTemperatureClass.HasValue ? 1 : 0)) != 0)
      {
        new SizerCommand("ID_Command_ChangedTemperatureRiseClass", graphAccessor =>
        {
          MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
          
          // Null clears the stored temperature class; otherwise the domain enum is mapped to its
          // persisted form before it is written.
          if (temperatureClass.HasValue)
            motorPersistence.SetTemperatureClass(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(temperatureClass.Value));
          else
            motorPersistence.DeleteTemperatureClass(this.SizerMotor);
        }).Execute();
      }
    }

    public void SetRequiredSpeedRange(SpeedRange? speedRange)
    {
      SpeedRange? requiredSpeedRange = this.GetRequiredSpeedRange();
      if ((speedRange.GetValueOrDefault() != requiredSpeedRange.GetValueOrDefault() ? 1 : (speedRange.HasValue != requiredSpeedRange.HasValue ? 1 : 0)) != 0)
      {
        new SizerCommand("ID_Command_ChangedSpeedRange", graphAccessor =>
        {
          MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
          
          if (speedRange.HasValue)
            motorPersistence.SetRequiredSpeedRange(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(speedRange.Value));
          else
            motorPersistence.DeleteRequiredSpeedRange(this.SizerMotor);
        }).Execute();
      }
    }
        /// <summary>
        /// resetDaisyChain asks for the daisy-chain supply to be cleared together with a newly set
        /// mounting.
        /// </summary>
        public void SetInverterMounting(InverterMounting? inverterMounting, bool resetDaisyChain = false)
        {
            var existingValue = GetInverterMounting();
            // Lifted equality on nullables: null equals null and a set value never equals null, so
            // this matches the presence-aware check the other setters spell out.
            if ((inverterMounting ==
                 existingValue)) return;
            
            new SizerCommand("ID_Command_ChangedInverterMounting", graphAccessor =>
            {
                
                MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
                // With resetDaisyChain, setting a mounting also deletes the daisy-chain supply in
                // the same command, while clearing the mounting leaves the stored daisy-chain
                // supply as it is.
                if (resetDaisyChain)
                {
                    if (inverterMounting.HasValue)
                    {
                        motorPersistence.SetInverterMounting(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(inverterMounting.Value));
                        motorPersistence.DeleteDaisyChainSupply(SizerMotor);
                    }
                    else
                    {
                        motorPersistence.DeleteInverterMounting(SizerMotor);
                    }
                }
                else
                {
                    // Without the reset flag only the mounting property is touched.
                    if (inverterMounting.HasValue)
                        motorPersistence.SetInverterMounting(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(inverterMounting.Value));
                    else
                        motorPersistence.DeleteInverterMounting(SizerMotor);
                }
              
                
            }).Execute();
        }
    public void SetPulseFrequency(PulseFrequency? pulseFrequency)
    {
      PulseFrequency? currentPulseFrequency = this.GetPulseFrequency();
      if ((pulseFrequency.GetValueOrDefault() != currentPulseFrequency.GetValueOrDefault() ? 1 : (pulseFrequency.HasValue != currentPulseFrequency.HasValue ? 1 : 0)) != 0)
      {
        new SizerCommand("ID_Command_ChangedPulseFrequency", graphAccessor =>
        {
          MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
          
          if (pulseFrequency.HasValue)
            motorPersistence.SetPulseFrequency(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(pulseFrequency.Value));
          else
            motorPersistence.DeletePulseFrequency(this.SizerMotor);
        }).Execute();
      }
    }
    
    ///<inheritdoc cref="Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor"/>
    public void SetDaisyChainSupply(DaisyChain? daisyChain)
    {
      DaisyChain? daisyChainSupply = this.GetDaisyChainSupply();
      if ((daisyChain.GetValueOrDefault() != daisyChainSupply.GetValueOrDefault() ? 1 : (daisyChain.HasValue != daisyChainSupply.HasValue ? 1 : 0)) != 0)
      {
        new SizerCommand("ID_Command_ChangedDaisyChainSupply", graphAccessor =>
        {
          MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
          
          if (daisyChain.HasValue)
            motorPersistence.SetDaisyChainSupply(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(daisyChain.Value));
          else
            motorPersistence.DeleteDaisyChainSupply(this.SizerMotor);
        }).Execute();
      }
    }

    /// <summary>
    /// Compares the whole load-factor value with object.Equals, so what counts as unchanged follows
    /// that type's Equals implementation.
    /// </summary>
    public void SetLoadFactorsForSimpleSelection(
      LoadFactorsForSimpleSelection? loadFactorsForSimpleSelection)
    {
      LoadFactorsForSimpleSelection factorsForSimpleSelection = this.GetLoadFactorsForSimpleSelection();
      if (object.Equals(loadFactorsForSimpleSelection, factorsForSimpleSelection))
        return;
      new SizerCommand("ID_Command_ChangedLoadFactorsForSimpleSelection", graphAccessor =>
      {
        this.SetLoadFactorsForSimpleSelectionInTransaction(graphAccessor, loadFactorsForSimpleSelection);
      }).Execute();
    }

    /// <summary>
    /// Requires a non-null graph and non-null load factors, which LoadFactorsPersistenceMapper
    /// converts before they are stored. Unlike the enum setters, this method has no delete path.
    /// </summary>
    public void SetLoadFactorsForSimpleSelectionInTransaction(
      IGraph writableGraph,
      LoadFactorsForSimpleSelection? loadFactorsForSimpleSelection)
    {
      Precondition.IsNotNull(writableGraph, nameof (writableGraph));
      Precondition.IsNotNull(loadFactorsForSimpleSelection, nameof (loadFactorsForSimpleSelection));
      MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(writableGraph));
      
      motorPersistence.SetLoadFactorsForSimpleSelection(this.SizerMotor, LoadFactorsPersistenceMapper.ToPersisted(loadFactorsForSimpleSelection));
    }

    /// <summary>
    /// Lets other commands change the windings inside their own transaction. It repeats the
    /// unchanged check itself, so calling it with the current value writes nothing, and the graph
    /// is checked only after that early return.
    /// </summary>
    public void SetWindingsSelection_InTransaction(IGraph graph, WindingsSelection? windingsSelection)
    {
      WindingsSelection? currentWindingsSelection = this.GetWindingsSelection();
      if ((windingsSelection.GetValueOrDefault() != currentWindingsSelection.GetValueOrDefault() ? 1 : (windingsSelection.HasValue != currentWindingsSelection.HasValue ? 1 : 0)) == 0)
        return;
      ArgumentNullException.ThrowIfNull(graph, nameof (graph));
      MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graph));
      
      if (windingsSelection.HasValue)
        motorPersistence.SetWindingsSelection(SizerMotor, MotorEnumPersistenceMapper.ToPersisted(windingsSelection.Value));
      else
        motorPersistence.DeleteWindingsSelection(this.SizerMotor);
    }

    /// <summary>
    /// Takes a non-nullable value, so this setter can store or overwrite the optimization target
    /// but never delete it.
    /// </summary>
    public void SetOptimizedFor(OptimizedFor optimizing)
    {
      OptimizedFor? currentOptimizedFor = this.GetOptimizedFor();
      // Returns only when a value is already stored and equals the new one; when nothing is
      // stored, any value, including the enum default, is written.
      if (optimizing == currentOptimizedFor.GetValueOrDefault() && currentOptimizedFor.HasValue)
        return;
      new SizerCommand("ID_Command_ChangedReluctanceOptimizedFor", graphAccessor =>
      {
        new MotorPersistence(new TstPropertyPersistence(graphAccessor)).SetOptimizedFor(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(optimizing));
      }).Execute();
    }

    /// <summary>
    /// Writes all gearbox settings together and then the article updates for this motor, all inside
    /// one command.
    /// </summary>
    public void SetGearboxProperties(
      GearboxType selectedGearbox,
      bool designAccordingToVdi,
      int dailyOperatingTime,
      SZDouble? operatingFrequencyValue,
      SZDouble? serviceFactor,
      bool operatingFrequencyOverride,
      bool serviceFactorOverride,
      OptimizedFor? optimizing,
      GearboxCoupling coupling,
      MountingPositions mountingPosition,
      OutputSide outputSide,
      IEnumerable<UpdatedDeviceArticles> updatedArticles)
    {
      // IsTransactionRequired decides field by field whether any write is needed; its rules for
      // nullable inputs decide whether a null counts as a change.
      if (!this.IsTransactionRequired(selectedGearbox, designAccordingToVdi, dailyOperatingTime, operatingFrequencyValue, serviceFactor, operatingFrequencyOverride, serviceFactorOverride, optimizing, coupling, mountingPosition, outputSide))
        return;
      new SizerCommand("ID_Command_ChangedGearboxProperties", graphAccessor =>
      {
        this.SetGearboxPropertiesInTransaction(selectedGearbox, designAccordingToVdi, dailyOperatingTime, operatingFrequencyValue, serviceFactor, operatingFrequencyOverride, serviceFactorOverride, optimizing, coupling, mountingPosition, outputSide, graphAccessor);
        if (updatedArticles == null)
          return;
        foreach (UpdatedDeviceArticles deviceArticles in updatedArticles)
        {
          // Every entry whose DeviceId equals this motor's Id is applied in enumeration order;
          // entries for other devices are skipped.
          if (!(deviceArticles.DeviceId != this.Id))
            this.SetUpdatedArticlesInTransaction(deviceArticles, graphAccessor);
        }
      }).Execute();
    }

    /// <summary>
    /// Returns true when any gearbox field differs from the stored state under the rules below.
    /// </summary>
    private bool IsTransactionRequired(GearboxType selectedGearbox, bool designAccordingToVdi, int dailyOperatingTime, SZDouble? operatingFrequencyValue, SZDouble? serviceFactor, bool operatingFrequencyOverride, bool serviceFactorOverride, OptimizedFor? optimizing, GearboxCoupling coupling, MountingPositions mountingPosition, OutputSide outputSide)
    {
        bool gearboxTypeChanged = selectedGearbox != (this.GetGearboxType());
        bool optimizedForChanged = false;
        bool couplingChanged = coupling != (this.GetGearboxCoupling());
        bool designAccordingToVdiChanged = designAccordingToVdi != (this.GetDesignAccordingToVDI());
        bool dailyOperatingTimeChanged = dailyOperatingTime != (this.GetDailyOperatingTime());
        bool operatingFrequencyValueChanged = false;
      bool serviceFactorChanged = false;
      bool mountingPositionChanged = mountingPosition != this.GetMountingPosition();
      bool outputSideChanged = outputSide != this.GetOutputSide();
      OptimizedFor? currentOptimizedFor = this.GetOptimizedFor();
      // The optimization target, operating frequency and service factor count as changed only when
      // both the new and the stored value are present, so a null on either side counts as
      // unchanged. Example: stored service factor 1.5 and new null gives false here, although
      // SetGearboxPropertiesInTransaction would delete the stored value if another field triggered
      // the write.
      if (optimizing.HasValue && currentOptimizedFor.HasValue && !object.Equals(optimizing.Value, currentOptimizedFor.Value))
        optimizedForChanged = true;
      SZDouble? currentOperatingFrequencyValue = this.GetOperatingFrequencyValue();
      // The numeric fields are compared with Compare.Double.IsEqual on the unwrapped doubles
      // rather than with ==.
      if (operatingFrequencyValue.HasValue && currentOperatingFrequencyValue.HasValue && !Siemens.Sizer.Significance.Compare.Double.IsEqual(operatingFrequencyValue.Value.Value, currentOperatingFrequencyValue.Value.Value))
        operatingFrequencyValueChanged = true;
      SZDouble? requiredServiceFactor = this.GetRequiredServiceFactor();
      if (serviceFactor.HasValue && requiredServiceFactor.HasValue && !Siemens.Sizer.Significance.Compare.Double.IsEqual(serviceFactor.Value.Value, requiredServiceFactor.Value.Value))
        serviceFactorChanged = true;
      bool currentOperatingFrequencyOverride = this.GetOperatingFrequencyOverride();
      // An override counts as changed when the flags differ or when both are true, so only the
      // both-false case is treated as unchanged. Example: new true and stored true gives false for
      // != and true for &, so the result is true and a transaction is required.
      bool operatingFrequencyOverrideChanged = operatingFrequencyOverride != currentOperatingFrequencyOverride || operatingFrequencyOverride & currentOperatingFrequencyOverride;
      bool currentServiceFactorOverride = this.GetServiceFactorOverride();
      bool serviceFactorOverrideChanged = serviceFactorOverride != currentServiceFactorOverride || serviceFactorOverride & currentServiceFactorOverride;
      // The non-short-circuit | combines all the flags, which were all computed above, every
      // getter having already been called.
      return gearboxTypeChanged | designAccordingToVdiChanged | dailyOperatingTimeChanged | operatingFrequencyOverrideChanged | operatingFrequencyValueChanged | optimizedForChanged | couplingChanged | serviceFactorChanged | serviceFactorOverrideChanged | mountingPositionChanged | outputSideChanged;
    }

    /// <summary>
    /// Requires non-null arguments and delegates to UpdateArticleTransactionCode with this motor's
    /// read-only view and the caller's graph, so the caller must already be inside a command.
    /// </summary>
    public void SetUpdatedArticlesInTransaction(
      UpdatedDeviceArticles updatedDeviceArticles,
      IGraph graphAccessor)
    {
      Precondition.IsNotNull(updatedDeviceArticles, nameof (updatedDeviceArticles));
      Precondition.IsNotNull(graphAccessor, nameof (graphAccessor));
      this.UpdateArticleTransactionCode.SetUpdatedArticlesInTransaction(updatedDeviceArticles, this.ReadOnlyMotor, graphAccessor);
    }

    /// <summary>
    /// Writes every gearbox field unconditionally, unchanged ones included, onto the graph of the
    /// surrounding command.
    /// </summary>
    private void SetGearboxPropertiesInTransaction(
      GearboxType selectedGearbox,
      bool designAccordingToVdi,
      int dailyOperatingTime,
      SZDouble? operatingFrequencyValue,
      SZDouble? serviceFactor,
      bool operatingFrequencyOverride,
      bool serviceFactorOverride,
      OptimizedFor? optimizing,
      GearboxCoupling coupling,
      MountingPositions mountingPosition,
      OutputSide outputSide,
      IGraph graphAccessor)
    {
      MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
      
      motorPersistence.SetGearboxType(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(selectedGearbox));
      motorPersistence.SetDesignAccordingToVdi(this.SizerMotor, designAccordingToVdi);
      motorPersistence.SetDailyOperatingTime(this.SizerMotor, dailyOperatingTime);
      motorPersistence.SetOperatingFrequencyOverride(this.SizerMotor, operatingFrequencyOverride);
      motorPersistence.SetServiceFactorOverride(this.SizerMotor, serviceFactorOverride);
      motorPersistence.SetGearboxCoupling(this.SizerMotor, coupling);
      motorPersistence.SetMountingPosition(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(mountingPosition));
      motorPersistence.SetOutputSide(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(outputSide));
      // A null optimization target leaves the stored one untouched, whereas a null operating
      // frequency or service factor below deletes the stored value.
      if (optimizing.HasValue)
        motorPersistence.SetOptimizedFor(this.SizerMotor, MotorEnumPersistenceMapper.ToPersisted(optimizing.Value));
      if (operatingFrequencyValue.HasValue)
        motorPersistence.SetOperatingFrequencyValue(this.SizerMotor, operatingFrequencyValue.Value);
      else
        motorPersistence.DeleteOperatingFrequencyValue(this.SizerMotor);
      if (serviceFactor.HasValue)
        motorPersistence.SetRequiredServiceFactor(this.SizerMotor, serviceFactor.Value);
      else
        motorPersistence.DeleteRequiredServiceFactor(this.SizerMotor);
    }

    #endregion

    #endregion

    #region Configurator

    /// <inheritdoc cref="IMotor.SaveChangedConfiguration"/>
    public void SaveChangedConfiguration(IConfiguration configuration)
    {
      // Uses an empty connected order number and a motor count of 1.
      SaveChangedConfiguration(configuration, String.Empty, 1);
    }
    
    public void SaveChangedConfiguration(IConfiguration configuration, string connectedOrderNumber, int numberOfMotors)
    {
      // When ConfigUpdater is null, all three calls are skipped and nothing is saved. Otherwise
      // Initialize runs first so that the updater has the motor, storage and services before the
      // save, and Deinitialize follows the save call.
      ConfigUpdater?.Initialize(this.ReadOnlyMotor, this.Storage, this.TstServices);

      ConfigUpdater?.SaveChangedConfiguration(configuration, connectedOrderNumber, numberOfMotors);
      ConfigUpdater?.Deinitialize();
    }

    /// <inheritdoc cref="IMotor.SaveChangedConfiguration4DriveSystem"/>
    public void SaveChangedConfiguration4DriveSystem(bool isMotorMounted, IConfiguration motorConfiguration, IConfiguration inverterConfiguration)
    {
      // Same Initialize, save, Deinitialize sequence for the drive-system case with separate motor
      // and inverter configurations.
      ConfigUpdater?.Initialize(this.ReadOnlyMotor, this.Storage, this.TstServices);
      
      ConfigUpdater?.SaveChangedConfiguration4DriveSystem(isMotorMounted, motorConfiguration, inverterConfiguration);
      ConfigUpdater?.Deinitialize();
    }

    /// <inheritdoc cref="IMotor.SaveChangedConfiguration4DriveTrain"/>
    public void SaveChangedConfiguration4DriveTrain (IConfiguration motorConfiguration, IConfiguration gearboxConfiguration, int numberOfMotors)
    {
      // Same sequence for the drive-train case, passing the gearbox configuration and the motor
      // count through.
      ConfigUpdater?.Initialize(this.ReadOnlyMotor, this.Storage, this.TstServices);
     
      ConfigUpdater?.SaveChangedConfiguration4DriveTrain(motorConfiguration, gearboxConfiguration, numberOfMotors);
      ConfigUpdater?.Deinitialize();
    }
    #endregion

    #region Dimensioning
    /// <summary>
    /// Compares the raw doubles of the stored and new limits with the nullable overload of
    /// Compare.Double.IsEqual, so the handling of an absent limit follows that method.
    /// </summary>
    public void SetInertiaRatioLimit(SZDouble? inertiaRatioLimit)
    {
      SZDouble? ratioLimit = GetInertiaRatioLimit();
      var currentLimitValue = ratioLimit?.Value;
      var newLimitValue = inertiaRatioLimit?.Value;
      if (Siemens.Sizer.Significance.Compare.Double.IsEqual(currentLimitValue, newLimitValue))
        return;
      
      new SizerCommand("ID_Dimensioning_Inertia_Ratio_Limit", graphAccessor =>
      {
        graphAccessor.GetWriter(ReadOnlyMotor);
        MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
        
        // A null limit deletes the stored property; otherwise the value is unwrapped by the cast
        // and stored.
        if (inertiaRatioLimit != null)
          motorPersistence.SetInertiaRatioLimit(this.SizerMotor, (SZDouble) inertiaRatioLimit);
        else
          motorPersistence.DeleteInertiaRatioLimit(this.SizerMotor);
      }).Execute();
    }

    public void SetAssumedMotorCableLength(SZDouble? assumedMotorCableLength)
    {
      SZDouble? currentCableLength = this.GetAssumedMotorCableLength();
      // Unwraps both lengths to double? so the nullable comparison can see absent lengths; the
      // result is the same as the ?. form used in SetInertiaRatioLimit.
      var currentLengthValue = currentCableLength.HasValue ? new double?(((SZDouble) currentCableLength).Value) : new double?();
      var newLengthValue = assumedMotorCableLength.HasValue ? new double?(((SZDouble) assumedMotorCableLength).Value) : new double?();
      if (Siemens.Sizer.Significance.Compare.Double.IsEqual(currentLengthValue, newLengthValue))
        return;
      new SizerCommand("Sizer_ID_Command_ChangedAssumedMotorCableLength", graphAccessor =>
        {
          MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
          
          // A null length deletes the stored property; otherwise the unwrapped length is written.
          if (assumedMotorCableLength.HasValue)
            motorPersistence.SetAssumedMotorCableLength(this.SizerMotor, (SZDouble) assumedMotorCableLength);
          else
            motorPersistence.DeleteAssumedMotorCableLength(this.SizerMotor);
        }).Execute();
    }

    /// <summary>
    /// Compares the stored and new lists with SequenceEqualSafe and writes only when they differ.
    /// </summary>
    public void SetInertiaClasses(IReadOnlyList<InertiaClass> inertiaClasses)
    {
      if (!GetInertiaClasses().SequenceEqualSafe(inertiaClasses))
      {
        new SizerCommand("ID_Command_ChangedInertiaClasses", graphAccessor =>
        {
          MotorPersistence motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphAccessor));
          
          // A null or empty list deletes the stored classes rather than storing an empty list.
          // Otherwise each class is mapped through the Mapper alias, and the list is stored in
          // input order.
          if (inertiaClasses != null && inertiaClasses.Any())
          {
            List<PersistedInertiaClass>
              persistedClasses = inertiaClasses.Select(x => Mapper.ToPersisted(x)).ToList();
            motorPersistence.SetInertiaClasses(SizerMotor, persistedClasses);
          }
          else
          {
            motorPersistence.DeleteInertiaClasses(this.SizerMotor);
          }
        }).Execute();
      }
    }

    #endregion
}
