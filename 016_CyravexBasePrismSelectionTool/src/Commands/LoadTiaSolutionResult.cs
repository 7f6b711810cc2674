/*
 * Carries a loaded solution graph and the popup to show. Only the public constructor sets IsValid,
 * so Empty has it false with both other properties null.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    public class LoadTiaSolutionResult
    {
        public ISolutionGraph SolutionGraph { get; }
        public PopupToShow PopupToShow { get; }

        /// <summary>
        /// Each read builds a new instance.
        /// </summary>
        public static LoadTiaSolutionResult Empty => new LoadTiaSolutionResult();
        public bool IsValid { get; }

        private LoadTiaSolutionResult()
        {
        }

        public LoadTiaSolutionResult(ISolutionGraph solutionGraph, PopupToShow popupToShow)
        {
            SolutionGraph = solutionGraph;
            PopupToShow = popupToShow;
            IsValid = true;
        }
    }
}
