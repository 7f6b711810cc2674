using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.RulePrototype
{
    /// <summary>
    /// Repariert Fehler, welche nach einer Regelprüfung entstanden sind.
    /// </summary>
    public interface IRectifier
    {
        /// <summary>
        /// Die ID der Message, welche diese Rectifier fixt.
        /// </summary>
        string MessageId { get; }
        /// <summary>
        /// Verbessert den SolutionGraph abhängig von der gegebenen Message.
        /// </summary>
        /// <param name="message"> Die Message von welcher der SolutionGraph gefixt wird. </param>
        /// <param name="graph"> Der SolutionGraph. </param>
        /// <returns> Ob der Graph gefixt werden konnte. </returns>
        bool Correct(IMessage message, ISolutionGraph graph);
    }
}
