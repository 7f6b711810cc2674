using Cyravex.Business.ProductDefinition.Model.BaseObjects;


namespace Cyravex.Business.ProductDefinition.Messages
{
    /// <summary>
    /// Announces a paste of an input element, which may be a group or an option element.
    /// </summary>
    public class InputElementPastedMessage
    {
        /// <summary>
        /// Gets the InputElement, which was pasted. This can be a Group or a Option Element
        /// </summary>
        public InputElement InputElement { get; private set; }

        public InputElementPastedMessage(InputElement inputElement)
        {
            InputElement = inputElement;
        }
    }
}
