using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.RulePrototype
{
    using Model;

    /// <summary>
    /// Diese Schnittstelle ist nur für Rules mit keiner Parameter.
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// Führt die Regel aus.
        /// </summary>
        /// <exception cref="InvalidSolutionGraphException">
        /// Die Exception wird geworfen, wenn die Regel nötige Objekte im SolutionGraph nicht findet.
        /// </exception>
        /// <returns> Eine Liste aus Resultaten. </returns>
        IEnumerable<IResult> Execute();
    }

    /// <summary>
    /// Diese Schnittstelle ist für Rules mit einer Parameter geeignet.
    /// </summary>
    public interface IRule<in TInput>
    {

        /// <summary>
        /// Führt die Regel einmal aus.
        /// </summary>
        /// <exception cref="InvalidSolutionGraphException">
        /// Die Exception wird geworfen, wenn die Regel nötige Objekte im SolutionGraph nicht findet.
        /// </exception>
        /// <param name="input"> Das Objekt welches im SolutionGraph untersucht wird. </param>
        /// <returns> Eine Liste aus Resultaten. </returns>
        IEnumerable<IResult> Execute(TInput input);
    }
}
