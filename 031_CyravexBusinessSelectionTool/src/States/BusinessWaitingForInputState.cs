/*
 * Adds nothing to its base State.State; it only gives this state its own type.
 */
using Cyravex.State;

namespace Cyravex.Business.SelectionTool.States
{
	public class BusinessWaitingForInputState : State.State
	{
	}
}
