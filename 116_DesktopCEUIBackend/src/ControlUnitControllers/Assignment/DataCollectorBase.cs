/*
 * Holds the project and the control unit being collected for, and gives the concrete collectors
 * shared helpers. These resolve the unit's parent group, decide whether an item belongs to another
 * unit, and build DC link and control-unit grouping info.
 */
using Shared.CE.DomainModel.Assignment;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.ControlElectronics;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.Assignment
{
    internal abstract class DataCollectorBase
    {
        protected readonly IReadOnlyProject _project;
        protected readonly IReadonlyControlUnitAdapter _controlUnit;

        protected DataCollectorBase(IReadOnlyProject project, IReadonlyControlUnitAdapter controlUnit)
        {
            _project = project;
            _controlUnit = controlUnit;
        }

        /// <summary>
        /// Fails, with ceGroup null, when the unit has no parent id or the group lookup returns
        /// null.
        /// </summary>
        protected bool TryGetControlElectronicsGroup(out IReadOnlyControlElectronicsGroup ceGroup)
        {
            if (string.IsNullOrEmpty(_controlUnit.ParentId))
            {
                ceGroup = null;
                return false;
            }

            ceGroup = _project.ControlElectronics.GetControlElectronics(_controlUnit.ParentId);
            return ceGroup is not null;
        }

        /// <summary>
        /// A null unit counts as not assigned elsewhere; only a non-null unit whose Id differs from
        /// this unit's Id returns true.
        /// </summary>
        protected bool IsAssignedToAnotherControlUnit(IReadOnlyIdentifiable assignedCu)
        {
            if (assignedCu is not null)
            {
                return assignedCu?.Id != _controlUnit.Id;
            }

            return false;
        }

        protected static GroupingInfo CreateDcLinkGroupingInfo(DCLinkInfoForCu dcLink)
        {
            return new GroupingInfo(dcLink.Name, dcLink.ProjectPath, dcLink.Id, GroupType.DCLink);
        }

        /// <summary>
        /// The text is "group / unit", for example "G1 / CU2", keyed by the unit id. If the parent
        /// group is not found, the text starts with " / ".
        /// </summary>
        protected GroupingInfo CreateControlUnitGroupingInfo(IReadonlyControlUnitAdapter cu)
        {
            var assignedCu = _project.ControlElectronics.GetControlElectronics(cu.ParentId);
            var groupText = $"{assignedCu?.Name} / {cu.Name}";
            return new GroupingInfo(groupText, cu.Id, GroupType.ControlUnit);
        }
    }
}
