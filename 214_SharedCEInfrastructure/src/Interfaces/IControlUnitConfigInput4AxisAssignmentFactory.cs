/*
 * Declares a factory that builds controller config input for a control unit.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.CE.Infrastructure.Interfaces;

public interface IControlUnitConfigInput4AxisAssignmentFactory
{
    /// <summary>
    /// Includes only the listed axes; params also allows passing no ids at all.
    /// </summary>
    IConfigInputFromController Create(string controlUnitId, params string[] axisIdsToInclude);
    
    /// <summary>
    /// Excludes one axis and includes the given control mode.
    /// </summary>
    IConfigInputFromController Create(string controlUnitId, string axisIdToExclude, ControlMode controlModeToInclude);
}
