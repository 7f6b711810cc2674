/*
 * Message that carries a newly added Option. It can also carry the option's list values and pairs
 * of Article and ArticleOptionValue. Both optional sequences default to null, so receivers must
 * handle null as well as empty. All three members are read-only after construction.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class OptionAddedMessage
    {
        public OptionAddedMessage(Option newOption, IEnumerable<OptionListValue> values = null, IEnumerable<System.Tuple<Article, ArticleOptionValue>> articleOptionValues = null)
        {
            NewOption = newOption;
            OptionListValues = values;
            ArticleOptionValues = articleOptionValues;
        }

        public Option NewOption { get; private set; }
        public IEnumerable<OptionListValue> OptionListValues { get; private set; }
        public IEnumerable<System.Tuple<Article, ArticleOptionValue>> ArticleOptionValues { get; private set; }
    }
}
