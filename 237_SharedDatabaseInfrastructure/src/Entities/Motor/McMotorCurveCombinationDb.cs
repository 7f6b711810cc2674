/*
 * Motor-curve link row for this motor kind; it adds nothing to its base class.
 */
namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class McMotorCurveCombinationDb : MotorCurveCombinationDbBase
    {
    }
}
