/*
 * Adds nothing to InitialState; it only gives this state its own type.
 */
using Cyravex.State;

namespace Cyravex.Business.SelectionTool.States
{
	public class SolutionCreatedState : InitialState
	{
	}
}
