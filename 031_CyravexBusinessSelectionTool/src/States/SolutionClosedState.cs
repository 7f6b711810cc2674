/*
 * Adds nothing to FinalState; it only gives this state its own type.
 */
using Cyravex.State;

namespace Cyravex.Business.SelectionTool.States
{
	public class SolutionClosedState : FinalState
	{
	}
}
