/*
 * Message that carries the moved InputElements. The sequence is stored as passed, so every reader
 * enumerates whatever was handed in.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ElementsMovedMessage
    {
        public ElementsMovedMessage(IEnumerable<InputElement> movedElements)
        {
            MovedElements = movedElements;
        }

        public IEnumerable<InputElement> MovedElements { get; set; }
    }
}
