/*
 * Supplies the printed mechanics pages with data for one load group. The constructor takes the
 * group's mechanical system and load cycle and resolves one definition, using the mechanical
 * system's when it has one and otherwise the load cycle's. The detailed and overview requests
 * choose a branch the same way: the mechanical system first, then the load cycle, otherwise an
 * empty record. Every branch starts from an empty record that has only the transmission table set.
 * The mechanical-system branches run the calculation service synchronously on each call and fill
 * parameters and transmission from its result, while the load-cycle branch fills transmission
 * only. The header and name methods read the same resolved definition to build translated titles.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Load.Infrastructure;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.PrintingNewGen
{
    /// <summary>
    /// Which mechanical system, load cycle and definition objects are used is fixed in the
    /// constructor, since the fields are readonly and are only assigned there.
    /// </summary>
    public class MechanicalSystemsDataSource : BaseDataSource, IMechanicalSystemDataSource
    {
        private readonly IReadOnlyLoadGroup _loadGroup;
        private readonly IReadOnlyMechanicalSystem _mechanicalSystem;
        private readonly IReadOnlyLoadCycle _loadCycle;
        private readonly IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>
            _calculateMechanicalSystem;

        private readonly IMechanicalSystemCalculator _mechanicalSystemCalculator;
        private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
        private readonly ILoadDistributionSettings _loadDistributionSettings;

        public bool HasMechanicalSystem => _mechanicalSystem != null;
        private bool HasLoadCycle => _loadCycle != null;
        /// <summary>
        /// True when either source exists; the header and name methods use it to decide whether to
        /// add the system name.
        /// </summary>
        public bool HasMechanicalSystemOrLoad => HasMechanicalSystem || HasLoadCycle;

        /// <summary>
        /// Both model-type checks return false when no definition was resolved, rather than failing
        /// on a null definition.
        /// </summary>
        public bool IsRotaryMechanicalSystem =>
            _mechanicalSystemDefinition != null && _mechanicalSystemDefinition.ModelType == ModelType.RotaryModel;

        public bool IsLinearDrivenMechanicalSystem => _mechanicalSystemDefinition != null &&
                                                      _mechanicalSystemDefinition.ModelType ==
                                                      ModelType.LinearDrivenModel;

        public MechanicalSystemsDataSource(
            IReadOnlyLoadGroup loadGroup,
            ILoadDistributionSettings loadDistributionSettings,
            IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService,
            IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> calculateMechanicalSystem,
            IMechanicalSystemCalculator mechanicalSystemCalculator,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging logging) : base(formatHelper, statusCalculationService, logging)
        {
            _loadGroup = loadGroup;
            _calculateMechanicalSystem = calculateMechanicalSystem;
            _mechanicalSystemCalculator = mechanicalSystemCalculator;

            // The null-conditional calls let a null load group give a data source with neither
            // system nor cycle, so the mechanics getters fall back to the empty record.
            _mechanicalSystem = loadGroup?.GetMechanicalSystem();
            _loadCycle = loadGroup?.GetLoadCycle();
            _loadDistributionSettings = loadDistributionSettings;
            // The load cycle is asked only when there is no mechanical system or its lookup fails,
            // so a group holding both uses the mechanical system's definition. If neither lookup
            // succeeds, later code treats a null definition as having none.
            if (!(_mechanicalSystem?.TryGetMechanicalSystemDefinition(out _mechanicalSystemDefinition) ?? false))
            {
                _loadCycle?.TryGetMechanicalSystemDefinition(out _mechanicalSystemDefinition);
            }
        }

        /// <summary>
        /// Adds the group name and mechanics-specific texts to the base labels; a null result from
        /// the base is returned unchanged.
        /// </summary>
        public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor)
        {
            GeneralLabelsData generalLabels = base.GetGeneralLabels(accessor);

            if (generalLabels != null)
            {
                string groupName;

                // Unless IsGantry or IsMainSub is true, the name comes from the parent of the
                // device's group; in those two cases it goes one more level up. An accessor that
                // is not a device gives a null group name.
                if (!_loadDistributionSettings.IsGantry() && !_loadDistributionSettings.IsMainSub())
                {
                    groupName = (accessor as IReadOnlyDevice)?.GetGroup().GetParent().GetName();
                }
                else
                {
                    groupName = (accessor as IReadOnlyDevice)?.GetGroup().GetParent().GetParent().GetName();
                }

                generalLabels.GroupName = groupName;

                // For example, a translated header "Mechanics" and a device named "Drive1" give
                // "Mechanics - Drive1".
                generalLabels.DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_Overview_Header_Mechanics") + " - " + generalLabels.DeviceName;
                generalLabels.SpecialProductPropertiesText = FormatHelper.GetTranslatedText("ID_ObjectsEditor");
            }


            return generalLabels;
        }

        /// <summary>
        /// Data for the full mechanics report. The load-cycle branch is shared with the overview
        /// because it only ever carries transmission data.
        /// </summary>
        public MechanicsData GetMechanicsData()
        {
            if (HasMechanicalSystem)
            {
                return GetMechanicalSystemData();
            }
            else if (HasLoadCycle)
            {
                return GetLoadCycleDataForOverview();
            }
            return GetEmptyMechanicsData();
        }

        /// <summary>
        /// Builds the detailed record: image, transmission, the full parameter list and the
        /// objects-editor table, each added to the empty record.
        /// </summary>
        private MechanicsData GetMechanicalSystemData()
        {
            MechanicsData mechanicsData = GetEmptyMechanicsData();
            // The calculation is requested synchronously on every call, before the checks below
            // run.
            var calculationResult = _calculateMechanicalSystem.RequestSync(new CalculateMechanicalSystemInput(_mechanicalSystemCalculator));
            // If the definition, system, calculation result or unit map is missing, the empty
            // record is returned with no partial data. The unit map is needed because the
            // parameters are formatted with it.
            if (_mechanicalSystemDefinition == null || _mechanicalSystem == null || calculationResult == null ||
                !_mechanicalSystem.TryGetUnitValues(out Dictionary<string, UnitId> unitValues)) return mechanicsData;

            // The image is rendered from the definition's image id into bytes for the printed
            // template.
            mechanicsData.MechanicsImage = FormatHelper.RenderToByteArray(() => XamlImageHelper.GetImageObject(_mechanicalSystemDefinition.ImageId), 96);

            // Without a transmission, the empty transmission table from GetEmptyMechanicsData
            // stays in place.
            if (_mechanicalSystem.TryGetTransmission(out Transmission transmission))
            {
                FillTransmissionData(mechanicsData, transmission);
            }

            // The detailed path uses GetAllMechanicsParameters, whereas the overview uses
            // GetMechanicsParameters.
            mechanicsData.ParameterList = Helper.GetAllMechanicsParameters(_mechanicalSystemDefinition, calculationResult, unitValues, FormatHelper);

            // The objects-editor table is filled only when both the data and its units are
            // available; otherwise ObjectsEditor stays unset.
            if (_mechanicalSystem.TryGetObjectEditorData(out IList<ObjectData> objectEditorData) && _mechanicalSystem.TryGetObjectEditorUnits(out ObjectEditorUnits objectEditorUnits))
            {
                mechanicsData.ObjectsEditor = Helper.GetObjectsEditorData(objectEditorData, objectEditorUnits, FormatHelper);
            }

            return mechanicsData;
        }

        /// <summary>
        /// Returns the translated base header. When a system or cycle exists and a definition was
        /// resolved, " - " and the translated system name are appended.
        /// </summary>
        public string GetDetailedHeaderForOverview()
        {
            var text = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_Header_Mechanics");

            if (!HasMechanicalSystemOrLoad)
            {
                return text;
            }

            if (_mechanicalSystemDefinition != null)
            {
                string mecSystemNameId = FormatHelper.GetTranslatedText(_mechanicalSystemDefinition.SystemNameId);
                text += " - ";
                text += mecSystemNameId;
            }

            return text;
        }

        /// <summary>
        /// Returns an empty string when there is no definition or no source. A definition whose
        /// name id is ID_LoadSelector_LoadCharacteristic is replaced by the text for the group's
        /// validated characteristic type. For example, ConstantPower gives the translated
        /// ID_LoadCharacteristic_ConstantPower text.
        /// </summary>
        public string GetMechanicalSystemNameForCommonOverview()
        {
            if (HasMechanicalSystemOrLoad && _mechanicalSystemDefinition != null)
            {
                // _loadGroup is checked here because the characteristic type is read from the
                // group, not from the definition.
                if (_loadGroup != null && _mechanicalSystemDefinition.SystemNameId == "ID_LoadSelector_LoadCharacteristic")
                {
                    return GetTextFromCharacteristicType(_loadGroup.GetValidateLoadCharacteristicsResult().LoadCharacteristic.CharacteristicType);
                }
                return FormatHelper.GetTranslatedText(_mechanicalSystemDefinition.SystemNameId);
            }
            return String.Empty;
        }

        /// <summary>
        /// Maps each listed characteristic type to its translation id; any other type gives an
        /// empty string. SquareTorque uses a printing-specific id.
        /// </summary>
        private string GetTextFromCharacteristicType(CharacteristicType type)
        {
            switch (type)
            {
                case CharacteristicType.LinearTorque:
                    return FormatHelper.GetTranslatedText("ID_LoadCharacteristic_LinearTorque");
                case CharacteristicType.SquareTorque:
                    return FormatHelper.GetTranslatedText("ID_Printing_LoadCharacteristic_SquareLawTorque");
                case CharacteristicType.ConstantTorque:
                    return FormatHelper.GetTranslatedText("ID_LoadCharacteristic_ConstantTorque");
                case CharacteristicType.ConstantPower:
                    return FormatHelper.GetTranslatedText("ID_LoadCharacteristic_ConstantPower");
                case CharacteristicType.OnlyLoadPoints:
                    return FormatHelper.GetTranslatedText("Sizer_ID_LoadCharacteristic_OnlyLoadPoints");
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Overview counterpart of GetMechanicsData, with the same order of precedence.
        /// </summary>
        public MechanicsData GetMechanicsDataForOverview()
        {
            if (HasMechanicalSystem)
            {
                return GetMechanicalSystemDataForOverview();
            }
            else if (HasLoadCycle)
            {
                return GetLoadCycleDataForOverview();
            }
            return GetEmptyMechanicsData();
        }

        /// <summary>
        /// The overview record carries only the reduced parameter list and the transmission, with
        /// no image or objects editor.
        /// </summary>
        private MechanicsData GetMechanicalSystemDataForOverview()
        {
            MechanicsData mechanicsData = GetEmptyMechanicsData();
            // Uses the same synchronous calculation and the same early return as the detailed
            // path.
            var calculationResult = _calculateMechanicalSystem.RequestSync(
                new CalculateMechanicalSystemInput(_mechanicalSystemCalculator));
            if (_mechanicalSystemDefinition == null || _mechanicalSystem == null || calculationResult == null ||
                !_mechanicalSystem.TryGetUnitValues(out Dictionary<string, UnitId> unitValues))
                return mechanicsData;

            mechanicsData.ParameterList = Helper.GetMechanicsParameters(_mechanicalSystemDefinition, calculationResult, unitValues, FormatHelper);

            if (_mechanicalSystem.TryGetTransmission(out Transmission transmission))
            {
                FillTransmissionData(mechanicsData, transmission);
            }

            return mechanicsData;
        }

        /// <summary>
        /// Starting record for every branch: only Transmission is set, to the empty table, and
        /// later fills replace it only when they produce data.
        /// </summary>
        private MechanicsData GetEmptyMechanicsData()
        {
            var mechanicsData = new MechanicsData
            {
                Transmission = Helper.GetEmptyTransmissionTable(FormatHelper)
            };
            return mechanicsData;
        }

        /// <summary>
        /// Load-cycle record: transmission data only, and only when a definition was resolved,
        /// because the transmission helpers are given the definition.
        /// </summary>
        private MechanicsData GetLoadCycleDataForOverview()
        {
            MechanicsData mechanicsData = GetEmptyMechanicsData();
            if (_mechanicalSystemDefinition == null || _loadCycle == null)
            {
                return mechanicsData;
            }

            if (_loadCycle.TryGetTransmission(out Transmission transmission))
            {
                FillTransmissionData(mechanicsData, transmission);
            }

            return mechanicsData;
        }

        /// <summary>
        /// Overwrites Transmission and Gears only with non-null helper results. A null result keeps
        /// the earlier value: the empty table for Transmission, unset for Gears. Nothing changes
        /// when there is no definition.
        /// </summary>
        private void FillTransmissionData(MechanicsData mechanicsData, Transmission transmission)
        {
            if (_mechanicalSystemDefinition == null)
            {
                return;
            }

            PrintableTableGeneric<TransmissionRow, TransmissionTableHeader> transmissionData =
                Helper.GetTransmissionData(_mechanicalSystemDefinition, transmission, FormatHelper);
            if (transmissionData != null)
            {
                mechanicsData.Transmission = transmissionData;
            }

            var transmissionDataForMechanics =
                Helper.GetTransmissionDataForMechanics(_mechanicalSystemDefinition, transmission, FormatHelper);
            if (transmissionDataForMechanics != null)
            {
                mechanicsData.Gears = transmissionDataForMechanics;
            }
        }

        /// <summary>
        /// These explicit interface members forward to the base class versions.
        /// </summary>
        TableData IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor) => base.GetPropertiesData(accessor);

        OverallState IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor) => base.GetOverallState(accessor);
    }
}
