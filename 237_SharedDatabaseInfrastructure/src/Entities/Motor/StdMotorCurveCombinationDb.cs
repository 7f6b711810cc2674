/*
 * Adds no members to MotorCurveCombinationDbBase, the element type of
 * MotorOperationalDbBase.Curves.
 */
namespace Shared.Database.Infrastructure.Entities.Motor;
public class StdMotorCurveCombinationDb : MotorCurveCombinationDbBase
{
}
