/*
 * Turns graph and storage change sets into UI notification categories for frequency converter
 * devices. CheckGraphChanges starts an empty set and runs a fixed series of handlers. Some
 * handlers live in the base class. The rest are below, and each pairs a group of watched
 * properties or containers with the notification ids to raise. Each handler gathers the matching
 * changes through GraphChangeSetHelper and hands them to ChangeSetObserver.AddNotifications
 * together with its ids. CheckStorageChanges does the same for persisted validation entries. The
 * handlers share only the device type id and the result set passed in.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.Infrastructure.Adapter.Interfaces;
using Desktop.DQ.PlugIn.Types;
using Cyravex.Plugin;
using Desktop.Converter.PlugIn.Types.Common;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter
{
    public class FrequencyConverterChangeSetObserver : ConverterChangeSetObserver, IFrequencyConverterChangeSetObserver, IChangeSetObserver
    {
        /// <summary>
        /// The frequency converter device type Guid as a string. It is passed to every helper call
        /// so only changes on devices of this type are considered.
        /// </summary>
        private readonly string _deviceTypeId = FrequencyConverterDeviceType.SizerDeviceTypeId.ToString();
        
        /// <summary>
        /// Declared with new, so a caller holding a ConverterChangeSetObserver reference reaches
        /// the base method rather than this one. Each call builds and returns a fresh set.
        /// </summary>
        public new IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
        {
            var result = new HashSet<OccurredNotifications>();

            #region ObservedProperties

            // The first three handlers are inherited and take the device type id explicitly. The
            // handlers below read it from the field instead.
            HandleNameChanges(changeSet, result, _deviceTypeId);
            HandlePathChanges(changeSet, result, _deviceTypeId);
            HandleFilterSettingsChanges(changeSet, result, _deviceTypeId);
            HandleSelectedBaseTypeChanges(changeSet, result);
            HandleOrderNumberForConfigurationChanges(changeSet, result);
            HandleConverterSettingsChanges(changeSet, result);
            Handle24VChanges(changeSet, result);
            HandleSimpleLoadChanges(changeSet, result);
            HandleControlUnitAdapterChanges(changeSet, result);
            HandleDqParticipantChanges(changeSet, result);
            HandleDriveCliqHubChanges(changeSet, result);

            #endregion

            return result;
        }

        /// <summary>
        /// A change to "DataId_Basetype" on the device means a different product was selected, so
        /// it maps to ProductChanged.
        /// </summary>
        private void HandleSelectedBaseTypeChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var watchedPropertyNames = new HashSet<string>
            {
                "DataId_Basetype",
            };

            var notifyResources = new HashSet<int>
            {
                (int)ConverterNotifications.ProductChanged,
            };

            var notifications = new HashSet<string>();
            notifications.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, watchedPropertyNames, changeSet.DeviceChanges));

            ChangeSetObserver.AddNotifications(changeNotifications, notifications, notifyResources);
        }

        /// <summary>
        /// The pulse frequency and the two IGBT dimensioning flags are dimensioning inputs, so any
        /// of them raises DimensioningSpecificationsChanged.
        /// </summary>
        private void HandleConverterSettingsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var watchedPropertyNames = new HashSet<string>
            {
                "RequiredPulseFrequency",
                "DimSpecsConsiderIGBTServiceLife",
                "DimSpecsConsiderIGBTLowOutputFrequency",
            };

            var notifyResources = new HashSet<int>
            {
                (int)ConverterNotifications.DimensioningSpecificationsChanged, 
            };

            var notifications = new HashSet<string>();
            notifications.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, watchedPropertyNames, changeSet.DeviceChanges));

            ChangeSetObserver.AddNotifications(changeNotifications, notifications, notifyResources);
        }
        
        /// <summary>
        /// Merges three sources into one set: article edits, article creation or removal in the
        /// non-configuration DQ container types, and the "BrakingResistorCustomSolution" property.
        /// Any hit raises both ArticleInformationChanged and ConfigurationChanged.
        /// </summary>
        private void HandleOrderNumberForConfigurationChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var watchedPropertyNames = new HashSet<string>
            {
                "BrakingResistorCustomSolution",
            };

            var notifications = new HashSet<string>();
            // Covers edits to existing articles inside the listed container types.
            notifications.UnionWith(GraphChangeSetHelper.WereArticlesChangedAtDevice(_deviceTypeId, changeSet.ArticleChanges,
                                                                                     new HashSet<string>(CommonNamesInTST.SizerFreqConvNonConfigDQContainerTypes)));
            // Covers articles added to or removed from those containers. The edit check alone
            // would not report these.
            notifications.UnionWith(GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(_deviceTypeId, changeSet,
                                                                                                            new HashSet<string>(CommonNamesInTST.SizerFreqConvNonConfigDQContainerTypes)));
            notifications.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, watchedPropertyNames,
                                                                                            changeSet.DeviceChanges));

            // Both ids are added together because the order number affects both article data and
            // configuration.
            var addConsiderationResource = new HashSet<int>
                                           {
                                               (int)ConverterNotifications.ArticleInformationChanged,
                                               (int)ConverterNotifications.ConfigurationChanged
                                           };

            ChangeSetObserver.AddNotifications(changeNotifications, notifications, addConsiderationResource);
        }
        
        /// <summary>
        /// The extra rated and peak 24 V currents feed the auxiliary consumption, so they raise
        /// AdditionalConsumerChanged.
        /// </summary>
        private void Handle24VChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var watchedPropertyNames = new HashSet<string>
            {
                "ExtraRatedCurrentFor24V",
                "ExtraPeakCurrentFor24V",                
            };

            var notifyResources = new HashSet<int>
            {
                (int)Converter24VConsumerNotifications.AdditionalConsumerChanged, 
            };

            var notifications = new HashSet<string>();
            notifications.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, watchedPropertyNames, changeSet.DeviceChanges));

            ChangeSetObserver.AddNotifications(changeNotifications, notifications, notifyResources);
        }
        
        /// <summary>
        /// The overload flag and the four required RMS, mean and max values make up the simple load
        /// definition. Any change to them raises SimpleLoadChanged.
        /// </summary>
        private void HandleSimpleLoadChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var watchedPropertyNames = new HashSet<string>
            {
                "IsOverloadValuesChecked",
                "RequiredRMSCurrent",
                "RequiredMeanPower",
                "RequiredMaxCurrent",
                "RequiredMaxPower",                
            };

            var notifyResources = new HashSet<int>
            {
                (int)ConverterNotifications.SimpleLoadChanged 
            };

            var notifications = new HashSet<string>();
            notifications.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, watchedPropertyNames, changeSet.DeviceChanges));

            ChangeSetObserver.AddNotifications(changeNotifications, notifications, notifyResources);
        }
        
        /// <summary>
        /// Watches the adapter flag on the device's "Inverter" container, not on the device itself.
        /// The literal matches FrequencyConverterDeviceType.ContainerType_Inverter.
        /// </summary>
        private void HandleControlUnitAdapterChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var watchedPropertyNames = new HashSet<string>
            {
                "HasConfiguredCuaAdapter",
            };

            var notifyResources = new HashSet<int>
            {
                (int)ConverterNotifications.ConfigurationChanged, 
            };

            // The helper result is passed directly because this handler has only one source.
            var notifications = GraphChangeSetHelper.HasAnyOfPropertiesChangedForArticleContainerOfDevice(_deviceTypeId, "Inverter", watchedPropertyNames, changeSet.ArticleContainerChanges);
            ChangeSetObserver.AddNotifications(changeNotifications, notifications, notifyResources);
        }
        
        /// <summary>
        /// A DQ participant counts as a configuration change both when its id changes and when a
        /// "DqParticipant" container is added or removed.
        /// </summary>
        private void HandleDqParticipantChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var watchedPropertyNames = new HashSet<string>
                                           {
                                               "DqParticipantId",
                                           };

            var notifyResources = new HashSet<int>
            {
                (int)ConverterNotifications.ConfigurationChanged, 
            };

            var notifications = new HashSet<string>();
            notifications.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForArticleContainerOfDevice(_deviceTypeId, "DqParticipant",
                                                                                                              watchedPropertyNames, 
                                                                                                              changeSet.ArticleContainerChanges));
            // Creation and removal are checked separately because a new container is not reported
            // as a property change.
            notifications.UnionWith(GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(_deviceTypeId, "DqParticipant", changeSet));
            ChangeSetObserver.AddNotifications(changeNotifications, notifications, notifyResources);
        }
        
        /// <summary>
        /// DRIVE-CLiQ hub changes come from a GraphChangeSet extension and are reported as
        /// ConfigurationChanged.
        /// </summary>
        private void HandleDriveCliqHubChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
        {
            var notifyResources = new HashSet<int>
            {
                (int)ConverterNotifications.ConfigurationChanged, 
            };

            var notifications = changeSet.GetDriveCliqHubChanges(_deviceTypeId);
            ChangeSetObserver.AddNotifications(changeNotifications, notifications, notifyResources);
        }

        #region Persistent changes

        /// <summary>
        /// See: <see cref="IChangeSetObserver.CheckStorageChanges"/>
        /// </summary>
        /// <param name="changes">Array of changed entries from persistence</param>
        /// <returns>Change categories that could require an update for the UI</returns>
        public new IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
        {
            // Only validation nodes are examined here. Other persisted changes produce no
            // notification.
            var changeNotifications = new HashSet<OccurredNotifications>();

            HandleValidationChanges(changes, changeNotifications);

            return changeNotifications;
        }

        private void HandleValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
        {
            // Only the "ValFreqConv_VS" validation node is treated as relevant. A change there
            // raises DimensioningState.
            var simpleLoadValidationNodes = new HashSet<string>
            {
                "ValFreqConv_VS",
            };
            
            var toBeConsideredResources = new HashSet<int> { (int)ConverterNotifications.DimensioningState };

            // The result says whether any entry in the array touches one of the listed nodes. That
            // result and the DimensioningState id go to AddNotifications together.
            var changeContainsAffectedChanges = StorageChangeHelper.DoChangesContainRelevantChanges(changes, simpleLoadValidationNodes);
            ChangeSetObserver.AddNotifications(notifications, changeContainsAffectedChanges, toBeConsideredResources);
        }

        #endregion
    }
}
