/*
 * Writes linear-motor settings (heat sink profiles needed, air gap) through SizerCommand blocks,
 * reads the linear motor's dimensioning specifications, and keeps per-key expander open/closed
 * flags in one dictionary held in Storage under the fixed key "ConfigurationExpandedState". Each
 * setter first compares the new value with the stored one and returns without creating or
 * executing any command when nothing changes. Inside each command a new LinearMotorPersistence is
 * built over the graph accessor that the command supplies, so every write goes through that
 * accessor. The nested CommandNames class holds the string ids passed to SizerCommand.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Persistence.LinearMotor;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Persistence;
using Desktop.Common.PlugIn.Types.Article;
using Shared.Motor.Infrastructure.Persistence.AlienMotor;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.PlugIn.Types
{
    public partial class Motor : IMotor
    {
        /// <inheritdoc />
        public void SetHeatSinkProfilesNeeded(bool heatSinkProfilesNeeded, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        {
            // Equal values exit here, so no SizerCommand is created or executed for a call that
            // changes nothing.
            if (GetHeatSinkProfilesNeeded() == heatSinkProfilesNeeded)
            {
                return;
            }
            // Begins undo plot
            new SizerCommand(CommandNames.CommandSetHeatSinkProfilesNeeded,
                        (graphAccessor) =>
                        {
                            // The persistence is built inside the lambda from the command's
                            // graphAccessor rather than from a field, so the write uses the
                            // accessor SizerCommand hands in when the command executes.
                            var linearMotorPersistence = new LinearMotorPersistence(new TstPropertyPersistence(graphAccessor), FeatureToggleState);
                            linearMotorPersistence.SetHeatSinkProfilesNeeded(SizerMotor, heatSinkProfilesNeeded);
                            // "?.Any() is true" skips both a null list and an empty one. Only the
                            // entry whose DeviceId equals this motor's Id is passed on; when no
                            // entry matches, FirstOrDefault gives null and that null is what
                            // SetUpdatedArticlesInTransaction receives, using the same
                            // graphAccessor as the heat sink write.
                            if (updatedArticles?.Any() is true)
                                SetUpdatedArticlesInTransaction(updatedArticles.FirstOrDefault(x => x.DeviceId == Id), graphAccessor);
                        }
                ).Execute();
            // End undo plot
        }

        /// <inheritdoc/>
        public void SetAirGap(SZDouble? airGap)
        {
            // The stored and requested nullable air gaps are compared with Compare.Double.IsEqual
            // rather than ==, and a command is built only when they differ.
            if (!Compare.Double.IsEqual(ReadOnlyLinearMotorPersistence.GetAirGap(SizerMotor), airGap))
            {
                // Begin UNDO plot register
                new SizerCommand(CommandNames.CommandSetAirGap,
                          (graphAccessor) =>
                          {
                              var linearMotorPersistence = new LinearMotorPersistence(new TstPropertyPersistence(graphAccessor), FeatureToggleState);
                              // A value is stored as given, but a null airGap removes the stored
                              // air gap through DeleteAirGap instead of writing an empty value.
                              if (airGap.HasValue)
                              {
                                  linearMotorPersistence.SetAirGap(SizerMotor, airGap);
                              }
                              else
                              {
                                  linearMotorPersistence.DeleteAirGap(SizerMotor);
                              }
                          }
                  ).Execute();
                // End UNDO plot register
            }
        }


        /// <inheritdoc/>
        public LinearMotorDimSpecs GetLinearMotorDimSpecs()
        {
            // Reads the persisted dimensioning specifications for SizerMotor, and
            // LinearMotorPersistenceMapper turns them into the LinearMotorDimSpecs domain object
            // that is returned.
            var dimSpecsPers = ReadOnlyLinearMotorPersistence.GetDimensioningSpecifications(SizerMotor);
            var domainModel = LinearMotorPersistenceMapper.ToDomain(dimSpecsPers);
            return domainModel;
        }


        /// <inheritdoc/>
        public void StoreExpanderState(string key, bool state)
        {
            // Holen (bzw. wenn not existent erstellen) des Settings-Dictionaries aus dem Speicher
            if (!Storage.TryGetValue<Dictionary<string, bool>>(ReadOnlyMotor, "ConfigurationExpandedState", out var settings))
            {
                // On the first call for this motor no dictionary exists yet, so an empty one is
                // started and the key below becomes its first entry.
                settings = new Dictionary<string, bool>();
            }

            // Setzen des Keys auf den angegeben Wert
            if (settings.ContainsKey(key))
            {
                // An existing key is overwritten; a new key is added below; either way the whole
                // dictionary is then written back to Storage under the same key, replacing what
                // was stored.
                settings[key] = state;
            }
            else
            {
                settings.Add(key, state);
            }

            // Einf?gen des Dictionaries in den Storage - damit wir das Dictionary ?ber das Speichern/Laden der Datei persistieren k?nnen.
            Storage.SetValue(ReadOnlyMotor, "ConfigurationExpandedState", settings);
        }

        /// <inheritdoc/>
        public bool GetExpanderState(string key)
        {
            // Holen des Dictionaries aus dem Storage
            if (Storage.TryGetValue<Dictionary<string, bool>>(ReadOnlyMotor, "ConfigurationExpandedState", out var settings))
            {
                // Holen des Wertes
                if (settings.TryGetValue(key, out var expanderState))
                {
                    // A flag is returned only when both the dictionary and the key exist; every
                    // other case falls through to false, so an expander that was never stored
                    // reads as closed.
                    return expanderState;
                }
            }

            // Standard-Rückgabe wenn 1. das Dictionary nicht existiert 2. wir auf den Key nicht zugreifen konnten
            return false;
        }

        /// <inheritdoc/>
        public EquipmentIdentifierInfo GetEquipmentIdentifierInfo() =>
            new EquipmentIdentifierInfo(ReadOnlyMotor);


        /// <inheritdoc/>
        public string GetDeviceId()
        {
            return Id;
        }

        // Command plot names
        private static class CommandNames
        {
            /// <summary>
            /// Each constant is a command id passed to SizerCommand as its name; the two setters
            /// above use CommandSetHeatSinkProfilesNeeded and CommandSetAirGap.
            /// </summary>
            public const string CommandSetBrakeRequired = "ID_Command_ChangedBrakeRequired";
            public const string CommandSetRequiredEfficiencyClass = "ID_Command_ChangedEnergyEfficiency";

            public const string CommandSetRequiredGearboxProperties = "ID_Command_ChangedGearboxProperties";
            public const string CommandSetReluctanceOptimizing = "ID_Command_ChangedReluctanceOptimizedFor";
            public const string CommandSetSortingCriteria = "ID_Command_ChangedSortingCriteria";
            public const string CommandSetPolesReferenceSpeed = "ID_Command_ChangedPolesReferenceSpeed";
            public const string CommandSetDriveSystemAndOptions = "ID_SetDriveSystemAndOptions";
            public const string CommandDeleteSelectedDriveSystem = "ID_DeleteSelectedDriveSystem";
            public const string CommandSetLoadFactorsForSimpleSelection = "ID_Command_ChangedLoadFactorsForSimpleSelection";

            public const string CommandSetChangedOverloadChangeable = "ID_Command_ChangedOverloadChangeable";
            public const string CommandSetTemperatureClass = "ID_Command_ChangedTemperatureRiseClass";
            public const string CommandSetOptimalGearRatioOnly = "ID_Command_SetOptimalGearRatioOnly";
            public const string CommandSetSpeedRange = "ID_Command_ChangedSpeedRange";
            public const string CommandSetInverterMounting = "ID_Command_ChangedInverterMounting";
            public const string CommandSetPulseFrequency = "ID_Command_ChangedPulseFrequency";
            public const string CommandSetDaisyChainSupply = "ID_Command_ChangedDaisyChainSupply";

            public const string CommandSetInertiaClasses = "ID_Command_ChangedInertiaClasses";
            public const string CommandSetRatedSpeeds = "ID_Command_ChangedRatedSpeeds";
            public const string CommandSetCoolingMethods = "ID_Command_ChangedCoolingMethods";
            public const string CommandSetGearLubricant = "ID_Command_ChangedGearLubricant";
            public const string CommandSetGearBoxRating = "Sizer_ID_Command_ChangedGearBoxRating";
            public const string CommandSetAssumedMotorCableLength = "Sizer_ID_Command_ChangedAssumedMotorCableLength";
            public const string CommandSetPrecisionCoolerNeeded = "ID_Command_ChangedPrecisionCoolerNeeded";
            public const string CommandSetSecondarySectionConfiguration = "ID_Command_ChangedSecondarySectionConfiguration";
            public const string CommandSetHeatSinkProfilesNeeded = "ID_Command_ChangedHeatSinkProfilesNeeded";
            public const string CommandSetMaxTraversingDistance = "ID_Command_ChangedMaxTraversingDistance";
            public const string CommandSetAirGap = "ID_Command_ChangedAirGap";
        }
    }
}
