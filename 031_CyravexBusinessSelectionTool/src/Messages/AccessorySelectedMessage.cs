/*
 * Carries one or more selected accessories through the article-selected base and reads them back
 * typed: Accessories filters the stored items and Accessory casts the single stored article.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    [DebuggerDisplay("Accessory={Accessory}")]
    public class AccessorySelectedMessage : ArticleSelectedMessage
    {
        public AccessorySelectedMessage(object sender, Accessory accessory) : base(sender, accessory)
        {
        }

        public AccessorySelectedMessage(object sender, IEnumerable<Accessory> accessories)
            : base(sender, accessories)
        {
        }

        public IEnumerable<Accessory> Accessories
        {
            get { return Identifiables.OfType<Accessory>(); }
        }

        public Accessory Accessory
        {
            // The as cast gives null, not an exception, when the article is of another type.
            get { return Article as Accessory; }
        }
    }
}
