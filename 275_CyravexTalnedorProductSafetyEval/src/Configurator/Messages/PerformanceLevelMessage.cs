/*
 * Builds a warning message for a performance level. The level's display name is looked up under a
 * key formed from the enum member's name and placed into the Text and Description templates as
 * their first format argument; Solution is fixed text that does not depend on the level.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.Messages
{
    public class PerformanceLevelMessage : Message
    {
        public PerformanceLevelMessage(PerformanceLevel performanceLevel)
        {
            // The key uses the enum's ToString name, so renaming a PerformanceLevel member changes
            // which text key is looked up.
            var text = new ProgramText($"SafetyEvaluation.PerformanceLevel.{performanceLevel}").Text;
            var messageText = new ProgramText("SafetyEvaluation.PerformanceLevelMessage.Text").Text;
            Text = string.Format(messageText, text);
            var descriptionText = new ProgramText("SafetyEvaluation.PerformanceLevelMessage.Description").Text;
            Description = string.Format(descriptionText, text);
            Solution = new ProgramText("SafetyEvaluation.PerformanceLevelMessage.Solution").Text;
        }

        public override string Context => "SE";

        public override string Description { get; }

        public override MessageTypes MessageType => MessageTypes.Warning;

        public override string Solution { get; }

        public override string Text { get; }
    }
}
