using System.Collections.Generic;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.CE.UI.Frontend.Enums;

/// <summary>
/// Represents all categories a DriveObject can potentially be assigned to.
/// </summary>
public enum AssignmentCategory
{
    /// <summary>
    /// This CU is assigned to this DriveObject.
    /// </summary>
    Assigned,

    /// <summary>
    /// This CU has no assigned drive objects in the configuration.
    /// </summary>
    NonAssignable,

    /// <summary>
    /// This CU is not assigned to this DriveObject, and no other CU is either.
    /// </summary>
    NotAssigned,

    /// <summary>
    /// This CU is not assigned to this DriveObject, but another is.
    /// </summary>
    AssignedToOtherCu
}

/// <summary>
/// Provide an enum mapper for the AssignmentCategory enum
/// </summary>
internal sealed class AssignmentCategoryEnumMapper:
    EnumMapperBase<AssignmentCategory>
{
    /// <summary>
    /// Every enum value needs an entry here, or it cannot be turned into a UI text.
    /// </summary>
    public AssignmentCategoryEnumMapper() : base(
        new Dictionary<AssignmentCategory, string>
        {
            {AssignmentCategory.Assigned, "ID_ControlUnit_ClosedLoop_AssignedDriveObjects"},
            {AssignmentCategory.NotAssigned, "ID_ControlUnit_ClosedLoop_NotAssignedDriveObjects"},
            {AssignmentCategory.AssignedToOtherCu, "ID_ControlUnit_ClosedLoop_DriveObjectsOnOtherControlUnit"},
            {AssignmentCategory.NonAssignable, "ID_ControlUnit_ClosedLoop_NonAssignableDriveObjects"}
        })
    {
    }
}
