/*
 * Message that carries the updated Option. The constructor sets it once, and it is read-only to
 * other classes.
 */
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class OptionUpdatedMessage
    {
        public OptionUpdatedMessage(Option updatedOption)
        {
            UpdatedOption = updatedOption;
        }

        public Option UpdatedOption { get; private set; }
    }
}
