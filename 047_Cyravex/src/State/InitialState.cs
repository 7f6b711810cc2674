/*
 * A State distinguished only by its InitialState Type string.
 */
namespace Cyravex.State
{
    public class InitialState : State
    {
        public InitialState()
        {
            Type = "InitialState";
        }
    }
}
