/*
 * Classifies objects in the project tree; values are implicit, so Unknown is 0 and each member's
 * position sets its number.
 */
namespace Shared.Common.Infrastructure.Commons.ProjectNavigation;

public enum SizerObjectType
{
    Unknown,
    Project,
    OrdinaryGroup,
    Axis,
    LoadContainer,
    Motor,
    FrequencyConverter,
    MotorModule,
    ControlUnit,
    ControlElectronics,
    LogicalConnection,
    LogicalConnectable,
    MotionController,
    Article,
    ArticleContainer
}
