/*
 * Builds the tree node for one line module in a control-unit assignment tree. Create returns a
 * single AssignmentNodeViewModel, or, when several line modules run in parallel, an
 * AssignmentGroupNodeViewModel with one child per module. Each node property comes from a small
 * helper that looks only at the assignment category and the line module info, so the rules for
 * names, icons, info texts, check boxes and reassignment sit in those helpers. Names and info
 * texts are translated through the globalization service, while icons and image tooltips are
 * passed on as ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.CE.UI.Frontend.Enums;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainModel.Assignment;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes.Factories
{
    internal sealed class LineModuleNodeFactory
    {
        /// <summary>
        /// Used to translate names, performance texts, the parallel group label and info texts.
        /// </summary>
        private readonly ISizerGlobalization _globalization;
        private readonly Dictionary<LineModule, string> _lineModuleImageIds;

        public LineModuleNodeFactory(ISizerGlobalization globalization)
        {
            _globalization = globalization;
            // Only Active and Smart have icons, so GetImageId must filter out Irrelevant (and combi
            // units) before indexing or the lookup throws KeyNotFoundException.
            _lineModuleImageIds = new Dictionary<LineModule, string>
            {
                { LineModule.Active, "ID_icon_ALM" },
                { LineModule.Smart, "ID_icon_SLM" }
            };
        }

        public NodeViewModel Create(
            AssignmentCategory category, LineModuleAssignmentInfo info, ICommand select, ICommand check, ICommand reassign)
        {
            // Computed before the parallel check, but only the single-node path uses it.
            string name = GetName(category, info);
            // Example: NumberOfParallel 3 gives a group labelled with the translated line-modules
            // text and " x 3", holding three children.
            if (info.NumberOfParallel > 1)
            {
                return CreateParallelNode(category, info, select, check, reassign);
            }

            // Single node: the category drives check and reassign state, the info drives name,
            // icon and info text.
            return new AssignmentNodeViewModel(select, check, reassign)
            {
                NodeType = AssignmentNodeType.LineModule,
                Name = name,
                Id = info.AssignedItemId,
                ImageId = GetImageId(category, info),
                ImageTooltipText = GetImageTooltipText(info),
                TooltipText = name,
                InfoText = GetInfoText(info),
                HasSpacer = HasSpacer(category),
                IsSelectable = IsSelectable(category, info),
                IsChecked = IsChecked(category),
                IsCheckEnabled = IsCheckEnabled(category),
                IsCheckVisible = IsCheckVisible(category, info),
                ParentControlUnit = info.ParentControlUnit,
                IsReassignVisible = IsReassignVisible(category, info),
                Modules = new ObservableCollection<string>()
            };
        }

        private AssignmentGroupNodeViewModel CreateParallelNode(
            AssignmentCategory category, LineModuleAssignmentInfo info, ICommand select, ICommand check, ICommand reassign)
        {
            // The group gets the check and reassign commands but not select; selecting happens on
            // its children.
            return new AssignmentGroupNodeViewModel(check, reassign)
            {
                Name = GetParallelGroupName(info),
                TooltipText = GetParallelGroupName(info),
                ImageId = GetImageId(category, info),
                ImageTooltipText = GetImageTooltipText(info),
                IsChecked = IsChecked(category),
                IsCheckEnabled = IsCheckEnabled(category),
                ParentControlUnit = info.ParentControlUnit,
                IsReassignVisible = IsReassignVisible(category, info),
                Children = CreateChildren(category, info, select, check, reassign)
            };
        }

        private NodeViewModel[] CreateChildren(
            AssignmentCategory category, LineModuleAssignmentInfo info, ICommand select, ICommand check, ICommand reassign)
        {
            // Every child is built from the same info, so all share name and Id; each has its
            // check box and reassign button hidden and no image id, leaving those to the group
            // node.
            NodeViewModel[] children = Enumerable
                .Range(0, info.NumberOfParallel)
                .Select(
                    _ => new AssignmentNodeViewModel(select, check, reassign)
                    {
                        Name = GetName(category, info),
                        Id = info.AssignedItemId,
                        ImageTooltipText = GetImageTooltipText(info),
                        InfoText = GetInfoText(info),
                        HasSpacer = HasSpacer(category),
                        IsSelectable = IsSelectable(category, info),
                        IsChecked = IsChecked(category),
                        IsCheckEnabled = IsCheckEnabled(category),
                        IsCheckVisible = false,
                        ParentControlUnit = info.ParentControlUnit,
                        IsReassignVisible = false
                    })
                    .ToArray();

            return children;
        }

        private string GetName(AssignmentCategory category, LineModuleAssignmentInfo info)
        {
            // Assigned entries show the translated performance level after the name, as "name /
            // performance"; other categories show the name only.
            if (category == AssignmentCategory.Assigned || category == AssignmentCategory.AssignedToOtherCu)
            {
                string perfString = _globalization.GetTranslatedText(info.PerformanceTextID);
                return info.AssignedItemName + " / " + perfString;
            }

            return info.AssignedItemName;
        }

        private string GetParallelGroupName(LineModuleAssignmentInfo info)
        {
            // Example: a translation "Line Modules" and three modules in parallel give "Line
            // Modules x 3".
            string nameString = _globalization.GetTranslatedText("Sizer_ID_LineModules");
            return $"{nameString} x {info.NumberOfParallel}";
        }

        private string GetImageId(AssignmentCategory category, LineModuleAssignmentInfo info)
        {
            // NonAssignable entries, combi units and the Irrelevant type get no icon; this check also
            // keeps Irrelevant away from the dictionary lookup below.
            if (category == AssignmentCategory.NonAssignable || info.TypeOfConstruction.IsCombi() ||
                info.Type == LineModule.Irrelevant)
            {
                return null;
            }

            return _lineModuleImageIds[info.Type];
        }

        /// <summary>
        /// Returns a text id, not translated text. Unlike the image id, this is computed for combi
        /// units and NonAssignable entries too, and any type other than the three listed throws
        /// NotSupportedException.
        /// </summary>
        private static string GetImageTooltipText(LineModuleAssignmentInfo info)
        {
            switch (info.Type)
            {
                case LineModule.Irrelevant:
                    return "ID_NotAvailable_Tooltip";
                case LineModule.Smart:
                    return "ID_CU_SLM_Abbreviation_Meaning";
                case LineModule.Active:
                    return "ID_CU_ALM_Abbreviation_Meaning";
                default:
                    throw new NotSupportedException($"Unexpected line module type: {info.Type}");
            }
        }

        /// <summary>
        /// Example: a module that is neither DRIVE-CLiQ compatible nor in the control unit's scope
        /// gets two translated lines joined by a newline; a module with none of these issues gets
        /// an empty string.
        /// </summary>
        private string GetInfoText(LineModuleAssignmentInfo info)
        {
            IEnumerable<string> parts = GetInfoTextIds(info)
                .Select(id => _globalization.GetTranslatedText(id));

            return string.Join(Environment.NewLine, parts);
        }

        /// <summary>
        /// Each failed condition adds one text id, always in this order; the sequence is lazy and
        /// runs when GetInfoText joins it.
        /// </summary>
        private static IEnumerable<string> GetInfoTextIds(LineModuleAssignmentInfo info)
        {
            if (!info.IsDriveCliqCompatible)
            {
                yield return "ID_ControlUnit_NotDriveCliqCompatible_LineModule_Tooltip";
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
        /// Only NonAssignable entries get a spacer.
        /// </summary>
        private static bool HasSpacer(AssignmentCategory category)
        {
            return category == AssignmentCategory.NonAssignable;
        }

        /// <summary>
        /// Only modules assigned to this control unit can be selected.
        /// </summary>
        private static bool IsSelectable(AssignmentCategory category, LineModuleAssignmentInfo info)
        {
            return category == AssignmentCategory.Assigned;
        }

        /// <summary>
        /// AssignedToOtherCu shows as checked, though IsCheckEnabled below keeps its check box
        /// disabled.
        /// </summary>
        private static bool IsChecked(AssignmentCategory category)
        {
            return category == AssignmentCategory.Assigned || category == AssignmentCategory.AssignedToOtherCu;
        }

        /// <summary>
        /// Assigned and NotAssigned entries can be toggled; every other category is locked.
        /// </summary>
        private static bool IsCheckEnabled(AssignmentCategory category)
        {
            return category == AssignmentCategory.Assigned || category == AssignmentCategory.NotAssigned;
        }

        private static bool IsCheckVisible(AssignmentCategory category, LineModuleAssignmentInfo info)
        {
            // Combi units and NonAssignable entries show no check box.
            return category != AssignmentCategory.NonAssignable && !info.TypeOfConstruction.IsCombi();
        }

        private static bool IsReassignVisible(AssignmentCategory category, LineModuleAssignmentInfo info)
        {
            // NotAssigned and NonAssignable never show reassign; any other category shows it only
            // when the module is reassignable and not a combi unit.
            switch (category)
            {
                case AssignmentCategory.NotAssigned:
                case AssignmentCategory.NonAssignable:
                    break;

                default:
                    if (info.IsReassignable && !info.TypeOfConstruction.IsCombi())
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }
    }
}
