/*
 * Declares the controller behind a list of linear-motor base types. It wraps a
 * find-suitable-linear-motors strategy result and carries the product filter controller with its
 * active-filter count. It reports IsPending, ErrorOccurred and an int Progress. Sorting criteria
 * are read and written through a getter and setter method pair.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorBaseTypeListController : IController
{
    event EventHandler MotorBaseTypeListChanged;
    bool IsPending { get; }
    bool ErrorOccurred { get; }

    IControllerStrategyResult<FindSuitableLinearMotorsResult> FindSuitableLinearMotorsControllerStrategyResult { get; }
    NavigationInformation NavigationInformation { get; }
    IProductFilterController ProductFilterController { get; }
    IControllerUpdateContextHandler ControllerUpdateContextHandler { get; }
    int ActiveFilterCount { get; }
    int Progress { get; }

    SearchServiceState GetBaseTypeListServiceState { get; }
    Shared.Motor.DomainModel.Enums.SortingCriteria GetBaseTypeListSortingCriteria();
    void SetBaseTypeListSortingCriteria(Shared.Motor.DomainModel.Enums.SortingCriteria value);
    void SetBaseTypeSolution(Shared.Motor.DomainModel.LinearMotor.LinearMotorBaseTypeData data);

    /// <summary>
    /// Starting a configuration has its own SearchServiceState and change event, kept apart from
    /// the list's state and from MotorBaseTypeListChanged.
    /// </summary>
    SearchServiceState StartConfigurationServiceState { get; }
    event EventHandler StartConfigurationServiceStateChanged;
}
