/*
 * Builds a warning message for a safety integrity level. The level's display name is looked up
 * under a key formed from the enum member's name and inserted into the Text and Description
 * templates through string.Format; Solution is a fixed text that does not depend on the level.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.Messages
{
    public class SafetyIntegrityLevelMessage : Message
    {
        public SafetyIntegrityLevelMessage(SafetyIntegrityLevel safetyIntegrityLevel)
        {
            // The key uses the enum's ToString name, so renaming a SafetyIntegrityLevel member
            // changes which text key is looked up.
            var text = new ProgramText($"SafetyEvaluation.SafetyIntegrityLevel.{safetyIntegrityLevel}").Text;
            var messageText = new ProgramText("SafetyEvaluation.SafetyIntegrityLevelMessage.Text").Text;
            Text = string.Format(messageText, text);
            var descriptionText = new ProgramText("SafetyEvaluation.SafetyIntegrityLevelMessage.Description").Text;
            Description = string.Format(descriptionText, text);
            Solution = new ProgramText("SafetyEvaluation.SafetyIntegrityLevelMessage.Solution").Text;
        }

        public override string Context => "SE";

        public override string Description { get; }

        public override MessageTypes MessageType => MessageTypes.Warning;

        public override string Solution { get; }

        public override string Text { get; }
    }
}
