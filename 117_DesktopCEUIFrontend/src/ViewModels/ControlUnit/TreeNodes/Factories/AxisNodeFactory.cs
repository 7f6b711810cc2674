/*
 * Builds the tree node for one axis assignment from an assignment category and the axis info.
 * Create is the only entry point: it fills an AssignmentNodeViewModel through private helpers that
 * compose the display name, pick an icon id, collect translated validation messages and derive the
 * select, check and reassign flags. Display texts are translated through the injected
 * globalization service, but the image id and the image tooltip are returned as raw ids. The
 * factory keeps no per-call state, so one instance serves every axis, and the DMM and combi
 * factories reuse it for their child nodes.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;

using Desktop.CE.Infrastructure.Globalization;
using Desktop.CE.UI.Frontend.Enums;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainServices.Assignment;
using Shared.CE.Infrastructure.Globalization;

using TypeOfConstructionExtension = Shared.Common.DomainModel.Commons.Enums.TypeOfConstructionExtension;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes.Factories
{
    internal sealed class AxisNodeFactory
    {
        private readonly ISizerGlobalization _globalization;
        /// <summary>
        /// Mappers from control mode and combi slot enums to UI text ids, created once and reused
        /// for every node.
        /// </summary>
        private readonly ControlModeEnumMapper _controlModeMapper;
        private readonly CombiSlotTypeEnumMapper _combiSlotTypeEnumMapper;

        public AxisNodeFactory(ISizerGlobalization globalization)
        {
            _globalization = globalization;
            _controlModeMapper = new ControlModeEnumMapper();
            _combiSlotTypeEnumMapper = new CombiSlotTypeEnumMapper();
        }

        public NodeViewModel Create(AssignmentCategory category, ControlUnitAxisAssignmentInfo info, ICommand select, ICommand check, ICommand reassign)
        {
            // The object initializer runs after the constructor, so the IsReassignVisible set here
            // replaces the default the constructor derived from whether reassign is null.
            return new AssignmentNodeViewModel(select, check, reassign)
            {
                NodeType = AssignmentNodeType.Axis,
                Name = GetName(info),
                Id = info.AssignedItemId,
                ImageId = GetImageId(category, info),
                ImageTooltipText = GetImageTooltipText(info),
                TooltipText = GetTooltipText(info),
                InfoText = GetInfoText(category, info),
                HasSpacer = HasSpacer(category),
                IsSelectable = IsSelectable(category, info),
                IsChecked = IsChecked(category),
                IsCheckEnabled = IsCheckEnabled(category),
                IsCheckVisible = IsCheckVisible(category, info),
                ParentControlUnit = info.ParentControlUnit,
                IsReassignVisible = IsReassignVisible(category, info),
                Modules = new(info.ModuleTextIds),
            };
        }

        /// <summary>
        /// Starts from the item name and appends each optional part after " / " only when its
        /// source value is set. For an expansion combi slot, the translated slot name and " - " are
        /// then inserted in front. Example: name Axis1, control mode translated as Vector,
        /// performance text "Fast-2 125 μs" and no safety functions give "Axis1 / Vector / Fast-2 -
        /// 125 μs".
        /// </summary>
        private string GetName(ControlUnitAxisAssignmentInfo info)
        {
            var name = new StringBuilder(info.AssignedItemName);
            if (info.ControlMode != null)
            {
                name.Append($" / {GetControlMode(info)}");
            }

            if (info.Performance != null)
            {
                name.Append($" / {GetPerformanceName(info)} - {GetPerformanceNumber(info)}");
            }

            if (info.SafetyFunctions != SafetyFunctions.None)
            {
                name.Append($" / {GetSafetyCategory(info.SafetyFunctions)}");
            }

            if (info.CombiSlotType?.IsExpansion() is true)
            {
                name.Insert(0, GetCombiSlotName(info.CombiSlotType.Value) + " - ");
            }

            return name.ToString();
        }

        /// <summary>
        /// Reuses the full display name and, for an expansion combi slot, puts the translated combi
        /// group name in front, so the tooltip reads group, slot, then name.
        /// </summary>
        private string GetTooltipText(ControlUnitAxisAssignmentInfo info)
        {
            var text = new StringBuilder(GetName(info));
            if (info.CombiSlotType?.IsExpansion() is true)
            {
                string groupName = _globalization.GetTranslatedText("Sizer_ID_ControlUnit_Group_Combi", true);
                text.Insert(0, groupName + " ");
            }

            return text.ToString();
        }

        private string GetControlMode(ControlUnitAxisAssignmentInfo info)
        {
            // The null-forgiving access is reached only from GetName, which checks ControlMode for
            // null first.
            return _globalization.GetTranslatedText(_controlModeMapper.GetUITextIdFromEnum(info.ControlMode!.Value), true);
        }

        /// <summary>
        /// Takes the leading run of word characters and hyphens from the translated performance
        /// text, for example "Fast-2" from "Fast-2 125 μs".
        /// </summary>
        private string GetPerformanceName(ControlUnitAxisAssignmentInfo info)
        {
            return GetPerformance(info, @"^([\w\-]+)");
        }

        /// <summary>
        /// Matches digits, an optional separator, at most one more digit and " μs", for example
        /// "62,5 μs" or "125 μs". If nothing matches, Match.Value is an empty string.
        /// </summary>
        private string GetPerformanceNumber(ControlUnitAxisAssignmentInfo info)
        {
            return GetPerformance(info, @"\d+[,|.]?\d? μs");
        }

        /// <summary>
        /// Translates the performance text id and returns the first match of the pattern. GetName
        /// calls this only when Performance is set.
        /// </summary>
        private string GetPerformance(ControlUnitAxisAssignmentInfo info, string regexPattern)
        {
            string? perfId = info.Performance is null ? null : PerformanceMapper.GetUITextId(info.Performance);
            return Regex.Match(_globalization.GetTranslatedText(perfId, true), regexPattern).Value;
        }

        private string GetSafetyCategory(SafetyFunctions safetyFunctions)
        {
            // Only the highest category among the set safety functions is shown, translated
            // through its mapped text id.
            var category = safetyFunctions.GetHighestSafetyCategory();
            var safetyCategoryMapper = new SafetyCategoryEnumMapper();
            return _globalization.GetTranslatedText(safetyCategoryMapper.GetUITextIdFromEnum(category), true);
        }

        private string GetCombiSlotName(CombiSlotType combiSlotType)
        {
            return _globalization.GetTranslatedText(_combiSlotTypeEnumMapper.GetUITextIdFromEnum(combiSlotType), true);
        }

        /// <summary>
        /// Non-assignable items, axes of a double motor module and combi construction get no icon.
        /// Otherwise, any safety function selects the yellow variant. A single axis without a CUA,
        /// or another drive type without a motor module, gets the unknown icon. Example: a multi
        /// axis with a motor module and a safety function gives ID_icon_SMM_yellow.
        /// </summary>
        private static string? GetImageId(AssignmentCategory category, ControlUnitAxisAssignmentInfo info)
        {
            if (category == AssignmentCategory.NonAssignable || info.IsDoubleMotorModule || TypeOfConstructionExtension.IsCombi(info.TypeOfConstruction))
            {
                return null;
            }

            bool isYellow = info.SafetyFunctions != SafetyFunctions.None;
            if (info.DriveType == AxisDriveType.SingleAxis)
            {
                if (!info.HasCua)
                {
                    return "ID_icon_MM_unknown";     
                }

                return isYellow ? "ID_icon_PMB_yellow" : "ID_icon_PMB_white";
            }

            if (!info.HasMotorModule)
            {
                return "ID_icon_MM_unknown";
            }

            return isYellow ? "ID_icon_SMM_yellow" : "ID_icon_SMM_white";
        }

        /// <summary>
        /// A motor module takes priority and gives the DMM or SMM meaning id. Without one, a CUA
        /// gives the PMB id; otherwise the not-available id is returned.
        /// </summary>
        private static string? GetImageTooltipText(ControlUnitAxisAssignmentInfo info)
        {
            if (info.HasMotorModule)
            {
                return info.IsDoubleMotorModule ? "ID_CU_DMM_Abbreviation_Meaning" : "ID_CU_SMM_Abbreviation_Meaning";
            }

            return info.HasCua ? "Sizer_ID_PMB" : "ID_NotAvailable_Tooltip";
        }

        /// <summary>
        /// Any drive type other than MultiAxis uses the single axis list. Each id is translated and
        /// put on its own line, so no ids give an empty string.
        /// </summary>
        private string GetInfoText(AssignmentCategory category, ControlUnitAxisAssignmentInfo info)
        {
            var ids = info.DriveType == AxisDriveType.MultiAxis 
                        ? GetMultiAxisInfoTextIds(info) 
                        : GetSingleAxisInfoTextIds(category, info);
            var textLines = ids.Select(id => _globalization.GetTranslatedText(id, true));
            return string.Join(Environment.NewLine, textLines);
        }

        /// <summary>
        /// Lazily yields validation message ids in a fixed order, and that order is the line order
        /// of the info text.
        /// </summary>
        private static IEnumerable<string> GetMultiAxisInfoTextIds(ControlUnitAxisAssignmentInfo info)
        {
            // An axis assigned to another control unit reports at most the missing motor module
            // message. The yield break skips every remaining check.
            if (info.IsAssignedToAnotherCu)
            {
                if (!info.HasMotorModule && !TypeOfConstructionExtension.IsCombi(info.TypeOfConstruction))
                {
                    yield return "ID_ControlUnit_Assigned_Missing_MotorModule_ToolTip";
                }

                yield break;
            }            

            // Combi construction is exempt from the missing motor module message, both here and in
            // the branch above.
            if (!info.HasMotorModule && !TypeOfConstructionExtension.IsCombi(info.TypeOfConstruction))
            {
                yield return "ID_ControlUnit_NotAssigned_Missing_MotorModule_ToolTip";
            }

            if(!info.ControlModeValid)
            {
                yield return "ID_CU_ControlMethodValidation";
            }

            if (!info.PulseFrequencyValid)
            {
                yield return "Sizer_ID_CU_PulseFrequencyValidationError";
            }

            if (!info.IsPerformanceCombinationCorrect)
            {
                yield return "ID_CU_Dmm_PerformanceError";
            }

            if (!info.CurrentControllerCycleClockValid)
            {
                yield return "Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Message";
            }

            if (!info.OutputFrequencyAtMaxSpeedValid)
            {
                yield return "Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Message";
            }

            if (info.IsOutOfControlUnitScope)
            {
                yield return "Sizer_ID_ControlUnit_DriveObjectIsOutOfScope_Tooltip";
            }

            // Generation incompatibility is reported only when a motor module is present, unlike
            // in the single axis list.
            if (info.HasMotorModule && !info.IsCompatibleWithCuGeneration)
            {
                yield return "Sizer_ID_IncompatibleConverterError_Tooltip";
            }
        }

        /// <summary>
        /// Single axis counterpart that tests for a CUA instead of a motor module, with the same
        /// early exit for items assigned to another control unit.
        /// </summary>
        private static IEnumerable<string> GetSingleAxisInfoTextIds(AssignmentCategory category, ControlUnitAxisAssignmentInfo info)
        {
            if (info.IsAssignedToAnotherCu)
            {
                if(!info.HasCua)
                {
                    yield return "ID_ControlUnit_Assigned_SingleAxis_Tooltip";
                }

                yield break;
            }

            if (category == AssignmentCategory.Assigned && !info.HasCua)
            {
                yield return "ID_ControlUnit_Assigned_SingleAxis_Tooltip";
            }

            // Only generation-compatible items get the non-assignable message; incompatible ones
            // get the incompatible converter message at the end.
            if (category == AssignmentCategory.NonAssignable && info.IsCompatibleWithCuGeneration)
            {
                yield return "ID_ControlUnit_NonAssignable_SingleAxis_Tooltip";
            }

            if (!info.ControlModeValid)
            {
                yield return "ID_CU_ControlMethodValidation";
            }

            if (!info.PulseFrequencyValid)
            {
                yield return "Sizer_ID_CU_PulseFrequencyValidationError";
            }

            if (!info.CurrentControllerCycleClockValid)
            {
                yield return "Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Message";
            }

            if (!info.OutputFrequencyAtMaxSpeedValid)
            {
                yield return "Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Message";
            }

            if (info.IsOutOfControlUnitScope)
            {
                yield return "Sizer_ID_ControlUnit_DriveObjectIsOutOfScope_Tooltip";
            }

            if (!info.IsCompatibleWithCuGeneration)
            {
                yield return "Sizer_ID_IncompatibleConverterError_Tooltip";
            }
        }

        /// <summary>
        /// Only non-assignable nodes get a spacer.
        /// </summary>
        private static bool HasSpacer(AssignmentCategory category)
        {
            return category == AssignmentCategory.NonAssignable;
        }

        /// <summary>
        /// Only items assigned to this control unit can be selected.
        /// </summary>
        private static bool IsSelectable(AssignmentCategory category, ControlUnitAxisAssignmentInfo info)
        {
            return category == AssignmentCategory.Assigned;
        }

        /// <summary>
        /// Together with IsCheckEnabled: Assigned is checked and editable, AssignedToOtherCu is
        /// checked but locked, NotAssigned is unchecked and editable, and NonAssignable is
        /// unchecked and locked.
        /// </summary>
        private static bool IsChecked(AssignmentCategory category)
        {
            return category == AssignmentCategory.Assigned || category == AssignmentCategory.AssignedToOtherCu;
        }

        private static bool IsCheckEnabled(AssignmentCategory category)
        {
            return category == AssignmentCategory.Assigned || category == AssignmentCategory.NotAssigned;
        }

        /// <summary>
        /// Uses the same conditions as the null-icon case in GetImageId, so non-assignable, double
        /// motor module and combi nodes show no check box.
        /// </summary>
        private static bool IsCheckVisible(AssignmentCategory category, ControlUnitAxisAssignmentInfo info)
        {
            return !(category == AssignmentCategory.NonAssignable || info.IsDoubleMotorModule || TypeOfConstructionExtension.IsCombi(info.TypeOfConstruction));
        }

        /// <summary>
        /// The when guard applies to both categories. Axes of a double motor module or of combi
        /// construction never show reassign here; the DMM and combi group nodes set their own
        /// reassign visibility.
        /// </summary>
        private static bool IsReassignVisible(AssignmentCategory category, ControlUnitAxisAssignmentInfo info)
        {
            return category switch
            {
                AssignmentCategory.Assigned or AssignmentCategory.AssignedToOtherCu when info.IsReassignable && !info.IsDoubleMotorModule && !TypeOfConstructionExtension.IsCombi(info.TypeOfConstruction) => true,
                _ => false
            };
        }
    }
}
