/*
 * Controller contract for assigning drive objects to a control unit. It sorts the drive objects
 * into four lists: assigned, assignable, non-assignable, and on another control unit. Items are
 * assigned, unassigned or moved between control units by item id, and GetReassignmentTargets lists
 * possible destinations. It also offers the control unit types it can switch to, and raises events
 * for assignment, name, type-list and service-busy changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Assignment;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;

public interface IAssignmentController : IController
{
    event EventHandler? AssignmentChanged;

    event EventHandler? ControlUnitNameChanged;

    event EventHandler? ChangeableControlUnitTypesChanged;

    event EventHandler<bool>? ServiceBusyChanged;

    IList<ControlUnitAssignmentInfo> AssignedDriveObjects { get; }

    IList<ControlUnitAssignmentInfo> AssignableDriveObjects { get; }

    IList<ControlUnitAssignmentInfo> NonAssignableDriveObjects { get; }

    IList<ControlUnitAssignmentInfo> OnOtherControlUnit { get; }

    IList<ChangeControlUnitModel> ChangeableControlUnitTypes { get; }

    string ControlUnitName { get; }

    string ControlUnitDbName { get; }

    bool IsReassignmentEnabled { get; }

    void Assign(IEnumerable<string> itemIds);

    void UnAssign(IEnumerable<string> itemIds);

    /// <summary>
    /// Moves the given items from the source control unit to the target control unit.
    /// </summary>
    void ReassignItems(IEnumerable<string> itemIds, string sourceCuId, string targetCuId);

    ImmutableArray<ReassignmentTarget> GetReassignmentTargets();

    void ChangeControlUnitType(int targetControlUnitId);
}
