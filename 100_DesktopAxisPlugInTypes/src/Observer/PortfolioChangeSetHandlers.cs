/*
 * Turns graph changes and persistent-storage changes into notification ids per object id, all
 * collected in the caller's changeNotifications set. CheckGraphChanges runs a fixed sequence of
 * handlers. Each of the first twelve asks GraphChangeSetHelper which axis groups had one of a list
 * of property names changed, then passes those ids with a single notification id to
 * AddNotifications. The last three derive broader preselection notifications, partly by reading
 * back the notifications recorded so far and partly by re-checking properties directly.
 * CheckStorageChanges does the same for storage keys of calculated DC link voltages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Axis.PlugIn.Types.Observer;

/// <summary>
/// Stellt Handler für die Auswertung der Änderung bereit auf einer Baugruppe vom Typ Achse
/// </summary>
public class PortfolioChangeSetHandlers : ChangeSetObserver
{
    /// <summary>
    /// String form of the axis group type GUID, computed once per instance and passed as the group
    /// type to every GraphChangeSetHelper call.
    /// </summary>
    private readonly string                 _axisGroupTypeId = Guids4Plugin.AxisGroupTypeId.ToString();

    /// <summary>
    /// Creates a new instance of the <see cref="PortfolioChangeSetHandlers"/> class.
    /// </summary>
    public PortfolioChangeSetHandlers()
    {
    }

    #region check graph changes

    /// <summary>
    /// Überprüft, ob sich Objekte geändert haben
    /// </summary>
    /// <param name="changeSet">Der aktuelle ChangeSet</param>
    /// <param name="changeNotifications">Die gefundenen Änderungen als Notifications</param>
    public void CheckGraphChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // Order matters: the last three handlers filter changeNotifications for ids such as
        // AxisGearBoxChanged or AxisMainsDataChanged, which the handlers above add, so moving them
        // up would make them miss changes from the same change set. Example: a changed
        // TechSpeedControl on axis A gives A the AxisTechnologyConfigurationChanged id. The
        // converter-side and any-setting filters then find A through that id, while the motor-side
        // collector finds A through its own direct TechSpeedControl check.
        HandlePortfolioAmbientConditions4MotorChanges   (changeSet, changeNotifications);
        HandleGearPortfolioChanges                      (changeSet, changeNotifications);
        HandleTechnologyPortfolioChanges                (changeSet, changeNotifications);
        HandleInstallationPortfolioChanges              (changeSet, changeNotifications);
        HandleMotorSolutionChanges                      (changeSet, changeNotifications);
        HandleSupplySystemVoltageLevelChanges           (changeSet, changeNotifications);
        HandleAmbientConditions4ConverterChanges        (changeSet, changeNotifications);
        HandleMainsDataChanges                          (changeSet, changeNotifications);
        HandleProductCertificatesChanges                (changeSet, changeNotifications);
        HandleCountryPreselectionChanges                (changeSet, changeNotifications);
        HandleSafetyFunctionsChanges                    (changeSet, changeNotifications);
        HandlePortfolioPossibleSolutionsChanges         (changeSet, changeNotifications);
        HandleAnyPortfolioSelectionSettingChanges       (changeSet, changeNotifications);
        HandleAnyPortfolioSelectionSetting4ConverterChanges(changeSet, changeNotifications);
        HandleAnyPortfolioSelectionSetting4MotorChanges(changeSet, changeNotifications);
    }

    /// <summary>
    /// The set here holds the id to add, not a filter: every object the motor-side collector
    /// returns gets AxisPortfolioPreSelectionChanged, and an empty result still reaches
    /// AddNotifications as an empty id set.
    /// </summary>
    private void HandleAnyPortfolioSelectionSetting4MotorChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var relevantNotifications = new HashSet<int>{ CommonNotificationId.AxisPortfolioPreSelectionChanged.NumericValue};
        var changedObjectIds      = GetObjectIdsWhereAnyPortfolioSetting4MotorChanges(changeSet, changeNotifications);
        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// Same pattern for the converter side: every object the converter-side collector returns gets
    /// AxisFrequencyConverterPreselectionChanged.
    /// </summary>
    private void HandleAnyPortfolioSelectionSetting4ConverterChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var relevantNotifications = new HashSet<int>{ CommonNotificationId.AxisFrequencyConverterPreselectionChanged.NumericValue};
        var changedObjectIds      = GetObjectIdsWhereAnyPortfolioSetting4ConverterChanges(changeSet, changeNotifications);
        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// Collects motor-relevant object ids from two sources. The first is notifications already
    /// recorded for gearbox, motor ambient conditions, certificates or possible solutions. The
    /// second is axis groups whose TechSpeedControl or fluctuation properties changed in this
    /// change set. The direct TechSpeedControl check is needed because the technology handler only
    /// records AxisTechnologyConfigurationChanged, which this filter does not contain.
    /// </summary>
    private HashSet<string> GetObjectIdsWhereAnyPortfolioSetting4MotorChanges(GraphChangeSet changeSet,
                                                                              HashSet<OccurredNotifications>
                                                                                  changeNotifications)
    {

        var result = new HashSet<string>();
        var relevantNotifications = new HashSet<int>
                                   {
                                       CommonNotificationId.AxisGearBoxChanged.NumericValue,
                                       CommonNotificationId.AxisAmbientConditions4MotorChanged.NumericValue,
                                       CommonNotificationId.AxisProductCertificatesChanged.NumericValue,
                                       CommonNotificationId.AxisPossibleSolutionChanged.NumericValue
                                       };
        // Overlaps keeps an entry when at least one of its notification ids is in the filter, and
        // ToHashSet collapses objects that occur in several entries.
        var ncChanges = changeNotifications
            .Where(x => x.GetNotificationIds()
                         .Overlaps(relevantNotifications))
            .Select(x => x.ObjectId)
            .ToHashSet();
        // Union keeps each object id once, even when a notification and a direct property check
        // both find it.
        result.UnionWith(ncChanges);
        result.UnionWith(GetObjectIdsWhereTechnologySpeedControlChanges(changeSet));
        result.UnionWith(GetObjectIdsWhereFluctuationChanges(changeSet));
        return result;
    }

    /// <summary>
    /// Reads back the possible-solution, safety, certificate, mains, converter ambient, motion
    /// control, technology and supply voltage notifications, and adds axis groups whose
    /// installation properties changed. Motor ambient conditions, gearbox and country preselection
    /// are not in this filter, so a change to them alone does not raise the converter preselection
    /// notification.
    /// </summary>
    private HashSet<string> GetObjectIdsWhereAnyPortfolioSetting4ConverterChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var result = new HashSet<string>();
        var relevantNotifications = new HashSet<int>
                                    {                                      
                                        CommonNotificationId.AxisPossibleSolutionChanged.NumericValue,
                                        CommonNotificationId.AxisSafetyFunctionChanged.NumericValue,
                                        CommonNotificationId.AxisProductCertificatesChanged.NumericValue,
                                        CommonNotificationId.AxisMainsDataChanged.NumericValue,
                                        CommonNotificationId.AxisAmbientConditions4ConverterChanged.NumericValue,
                                        CommonNotificationId.AxisMotionControlChanged.NumericValue,
                                        CommonNotificationId.AxisTechnologyConfigurationChanged.NumericValue,
                                        CommonNotificationId.AxisSupplyVoltageLevelChanged.NumericValue
                                    };
        
        var ncChanges = changeNotifications
            .Where(x => x.GetNotificationIds()
                         .Overlaps(relevantNotifications))
            .Select(x => x.ObjectId)
            .ToHashSet();
        result.UnionWith(ncChanges);
        // The direct installation check uses the list that includes AlmRegulationMode. The
        // installation handler uses a different list and helper and records
        // AxisInstallationConditionsChanged, which none of the aggregate filters read.
        result.UnionWith(GetObjectIdsWhereInstallationChanges(changeSet));
        return result;
    }

    /// <summary>
    /// Gives every object whose portfolio settings changed in any way the line module notification,
    /// the numeric id 20120 and the motor family reset notification. An undo or redo id is added on
    /// top when the change set came from one.
    /// </summary>
    private void HandleAnyPortfolioSelectionSettingChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GetObjectIdsWhereAnyPortfolioSettingChanges(changeSet, changeNotifications);

        var relevantNotifications = new HashSet<int>
                                    {                                      
                                        CommonNotificationId.AxisLineModuleChanged.NumericValue,
                                        20120,
                                        CommonNotificationId.AxisMotorFamilyHasBeenReset.NumericValue
                                    };
        // Example: a redo that touches axis A yields ids {A} with the line module, 20120, motor
        // family reset and 20998 ids. With no changed objects the set stays at its three ids
        // whatever the change reason.
        if (changedObjectIds.Count > 0)
        {
            // A redo and an undo add different ids (20998, 20999), as the portfolio controllers (101)
            // read them; any other change reason adds neither.
            if (changeSet.ChangeReason == GraphChangeReason.Redo)
            {
                relevantNotifications.Add(20998);
            }
            if (changeSet.ChangeReason == GraphChangeReason.Undo)
            {
                relevantNotifications.Add(20999);
            }
        }

        // Called even when changedObjectIds is empty.
        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// Returns ids of axis groups whose PortfolioLineModule changed; only the any-setting collector
    /// uses it.
    /// </summary>
    private HashSet<string> GetObjectIdsWhereLineModuleTypeChanges(GraphChangeSet changeSet)
    {
        var relevantProperties = new HashSet<string>
                                 {
                                     "PortfolioLineModule"
                                 };

        return GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(relevantProperties,
                                                                          _axisGroupTypeId,
                                                                          changeSet.GroupChanges);
        
    }


    /// <summary>
    /// Used only by the motor-side collector, where it stands in for the technology notification
    /// that the motor filter does not contain.
    /// </summary>
    private HashSet<string> GetObjectIdsWhereTechnologySpeedControlChanges(GraphChangeSet changeSet)
    {
        var relevantProperties = new HashSet<string>
                                 {
                                     "TechSpeedControl"
                                 };

        return GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(relevantProperties,
                                                                          _axisGroupTypeId,
                                                                          changeSet.GroupChanges);

    }
    /// <summary>
    /// Shared by the converter-side and any-setting collectors. Unlike the installation handler, it
    /// uses the _UseStartsWith helper and lists AlmRegulationMode instead of PortfolioLineModule,
    /// so editing one list leaves the other unchanged.
    /// </summary>
    private HashSet<string> GetObjectIdsWhereInstallationChanges(GraphChangeSet changeSet)
    {
        var relevantProperties = new HashSet<string>
                                 {
                                     "Installation",
                                     "FcMounting",
                                     "AxisDriveType",
                                     "AlmRegulationMode"
                                 };

        return GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(relevantProperties,
            _axisGroupTypeId, changeSet.GroupChanges);

    }

    /// <summary>
    /// Used by the motor-side and any-setting collectors. These two property names appear in none
    /// of the single-topic handlers, so a fluctuation change reaches only those two aggregate
    /// notifications.
    /// </summary>
    private HashSet<string> GetObjectIdsWhereFluctuationChanges(GraphChangeSet changeSet)
    {
        var relevantProperties = new HashSet<string>
                                 {
                                     "Fluctoations",
                                     "FluctionsPercent"
                                 };

        return GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(relevantProperties,
                                                                          _axisGroupTypeId,
                                                                          changeSet.GroupChanges);

    }

    /// <summary>
    /// The broadest collector. It reads back ten of the twelve single-topic notifications, all but
    /// gearbox and installation conditions, and adds direct checks for fluctuation, line module and
    /// installation properties. A change found only by the gearbox handler therefore adds nothing
    /// here.
    /// </summary>
    private HashSet<string> GetObjectIdsWhereAnyPortfolioSettingChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications>  changeNotifications)
    {
        var result = new HashSet<string>();
        var relevantNotifications = new HashSet<int>
                                    {
                                        CommonNotificationId.AxisPossibleSolutionChanged.NumericValue,
                                        CommonNotificationId.AxisSafetyFunctionChanged.NumericValue,
                                        CommonNotificationId.AxisCountryPreselectionChanged.NumericValue,
                                        CommonNotificationId.AxisProductCertificatesChanged.NumericValue,
                                        CommonNotificationId.AxisMainsDataChanged.NumericValue,
                                        CommonNotificationId.AxisAmbientConditions4ConverterChanged.NumericValue,
                                        CommonNotificationId.AxisMotionControlChanged.NumericValue,
                                        CommonNotificationId.AxisTechnologyConfigurationChanged.NumericValue,
                                        CommonNotificationId.AxisAmbientConditions4MotorChanged.NumericValue,
                                        CommonNotificationId.AxisSupplyVoltageLevelChanged.NumericValue
                                    };
        var ncChanges = changeNotifications
            .Where(x => x.GetNotificationIds()
                         .Overlaps(relevantNotifications))
            .Select(x => x.ObjectId)
            .ToHashSet();
        result.UnionWith(ncChanges);
        result.UnionWith(GetObjectIdsWhereFluctuationChanges(changeSet));
        result.UnionWith(GetObjectIdsWhereLineModuleTypeChanges(changeSet));

        result.UnionWith(GetObjectIdsWhereInstallationChanges(changeSet));
        return result;
    }
    /// <summary>
    /// Option lists and the portfolio line module all map to AxisPossibleSolutionChanged, which all
    /// three aggregate filters read, so this handler feeds every preselection notification.
    /// </summary>
    private void HandlePortfolioPossibleSolutionsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(
            new HashSet<string>
            {
                "MotorOptions",
                "FrequencyConverterOptions",
                "PortfolioLineModule",
                "GearboxOptions"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                    {
                                        CommonNotificationId.AxisPossibleSolutionChanged.NumericValue
                                    };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// AxisSafetyFunctionChanged is read back by the converter-side and any-setting collectors, not
    /// by the motor-side one.
    /// </summary>
    private void HandleSafetyFunctionsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(
            new HashSet<string>
            {
                "SafetyFunctions",
                "SafetyActualValueSensing",
                "SafetyIntegrityLevel"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                    {
                                        CommonNotificationId.AxisSafetyFunctionChanged.NumericValue
                                    };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// AxisCountryPreselectionChanged is read back only by the any-setting collector.
    /// </summary>
    private void HandleCountryPreselectionChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(
            new HashSet<string>
            {
                "CountryPreselectionId"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisCountryPreselectionChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// AxisProductCertificatesChanged is in all three aggregate filters.
    /// </summary>
    private void HandleProductCertificatesChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(
            new HashSet<string>
            {
                "ProductCertificates"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisProductCertificatesChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// SupplySystemVoltageLevel is listed here and in the supply voltage handler, so one change to
    /// it can raise both AxisMainsDataChanged and AxisSupplyVoltageLevelChanged.
    /// </summary>
    private void HandleMainsDataChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(
            new HashSet<string>
            {
                "SupplySystemVoltageLevel",
                "MainsPhases",
                "MainsFrequency",
                "AxisType",
                "StandardVoltageOfSupplySystem",
                "PermanentlyDivergentSupplyVoltage"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisMainsDataChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// CombAmbTemp and CombInstAlt also appear in the motor ambient handler, so a change to a
    /// combined value can raise both ambient notifications.
    /// </summary>
    private void HandleAmbientConditions4ConverterChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            new HashSet<string>
            {
                "FreqConvAmbTemp",
                "FreqConvInstAlt",
                "CombAmbTemp",
                "CombInstAlt"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisAmbientConditions4ConverterChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// MotorSolution maps to AxisMotionControlChanged rather than a motor-specific id. It therefore
    /// reaches the converter-side and any-setting collectors but not the motor-side one.
    /// </summary>
    private void HandleMotorSolutionChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            new HashSet<string>
            {
                "MotorSolution"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisMotionControlChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// AxisSupplyVoltageLevelChanged is read back by the converter-side and any-setting collectors.
    /// </summary>
    private void HandleSupplySystemVoltageLevelChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            new HashSet<string>
            {
                "SupplySystemVoltageLevel"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisSupplyVoltageLevelChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// Its notification is in no aggregate filter; the aggregates re-check installation through
    /// GetObjectIdsWhereInstallationChanges instead.
    /// </summary>
    private void HandleInstallationPortfolioChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            new HashSet<string>
            {
                "Installation",
                "FcMounting",
                "AxisDriveType",
                "PortfolioLineModule"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisInstallationConditionsChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// TechSpeedControl is listed here and is also checked directly by the motor-side collector.
    /// </summary>
    private void HandleTechnologyPortfolioChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            new HashSet<string>
            {
                "TechRegenerativeBrake",
                "TechSpeedControl",
                "TechFieldbus",
                "TechMachineEncoder",
                "TechMotionControl",
                "TechnologyNumericalControl"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                    {
                                        CommonNotificationId.AxisTechnologyConfigurationChanged.NumericValue
                                    };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// AxisGearBoxChanged is read back only by the motor-side collector.
    /// </summary>
    private void HandleGearPortfolioChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupType(
            new HashSet<string>
            {
                "GearboxCategory",
                "GearboxRequired",
                "GearboxCoupling",
                "GearboxOutputDirection",
                "GearboxPlanetaryCategory"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisGearBoxChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// AxisAmbientConditions4MotorChanged is read back by the motor-side and any-setting
    /// collectors.
    /// </summary>
    private void HandlePortfolioAmbientConditions4MotorChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        var changedObjectIds = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupByGroupType_UseStartsWith(
            new HashSet<string>
            {
                "MotAmbTemp",
                "MotInstAlt",
                "CombAmbTemp",
                "CombInstAlt",
                "MotCoolantTempSelection",
                "MotCoolantTemp",
                "ExplosionProtectionGas",
                "ExplosionProtectionDust"
            },
            _axisGroupTypeId,
            changeSet.GroupChanges);

        var relevantNotifications = new HashSet<int>
                                        {
                                            CommonNotificationId.AxisAmbientConditions4MotorChanged.NumericValue
                                        };

        AddNotifications(changeNotifications, changedObjectIds, relevantNotifications);
    }

    /// <summary>
    /// Überprüft, ob sich das PersistentStorage geändert hat.
    /// </summary>
    /// <param name="changes">Array der Änderungen</param>
    /// <param name="changeNotifications">Die gefunden Änderungen als Notifications</param>
    public void CheckStorageChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> changeNotifications)
    {
        // Works on storage keys through StorageChangeHelper rather than on group properties, and
        // touches neither the graph change set nor the axis group type id.
        HandleCalculatedVoltagesChanges(changes, changeNotifications);
        HandleCalculatedDcLinkVoltageStateChanges(changes, changeNotifications);
    }

    #endregion

    #region check storage changes

    /// <summary>
    /// A change to any of the three calculated voltage keys gives AxisDcLinkVoltageChanged to each
    /// group id the helper returns.
    /// </summary>
    private static void HandleCalculatedVoltagesChanges(
        PersistentStorageChange[]       changes,
        HashSet<OccurredNotifications>  changeNotifications)
    {
        var voltageRelevantStorageKeys = new HashSet<string>
                                         {
                                             // Zwischenkreisspannung
                                             "CalculatedDcLinkVoltage",
                                             // Unterspannung
                                             "MinTempUnderVoltage",
                                             // Minimale Unterspannung
                                             "CalculateMinDcLinkUnderVoltage"
                                         };
        var relevantNotifications = new HashSet<int> { CommonNotificationId.AxisDcLinkVoltageChanged.NumericValue };
        var changedGroupIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes,
            voltageRelevantStorageKeys);

        AddNotifications(changeNotifications, changedGroupIds, relevantNotifications);
    }

    /// <summary>
    /// Kept apart from the voltage handler so that the validation state key raises its own status
    /// notification id.
    /// </summary>
    private static void HandleCalculatedDcLinkVoltageStateChanges(
        PersistentStorageChange[]       changes,
        HashSet<OccurredNotifications>  changeNotifications)
    {
        var voltageStateRelevantStorageKeys = new HashSet<string>
                                         {
                                             // Berechnete Zwischenkreisspannung | alle Spannungen, die im Achsobjekt berechnet werden
                                             "ValidationState_CalculatedDcLinkVoltage"
                                         };
        var relevantNotifications = new HashSet<int> { CommonNotificationId.AxisDcLinkVoltageStatusChanged.NumericValue };
        var changedGroupIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes,  voltageStateRelevantStorageKeys);

        AddNotifications(changeNotifications, changedGroupIds, relevantNotifications);
    }

    #endregion
}
