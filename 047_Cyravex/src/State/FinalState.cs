/*
 * A State distinguished only by its FinalState Type string.
 */
namespace Cyravex.State
{
    public class FinalState : State
    {
        public FinalState()
        {
            Type = "FinalState";
        }
    }
}
