/*
 * Wraps one or more created accessories in a message built on the article-created base. It reads
 * back what the base stores in two typed ways: Accessories filters the stored items and Accessory
 * casts the single stored article.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    ///     Sent when an Accessory has been created.
    /// </summary>
    [DebuggerDisplay("Accessory={Accessory}")]
    public class AccessoryCreatedMessage : ArticleCreatedMessage
    {
        public AccessoryCreatedMessage(object sender, SelectionTool.Model.Accessory accessory) : base(sender, accessory)
        {
        }

        public AccessoryCreatedMessage(object sender, IEnumerable<SelectionTool.Model.Accessory> accessories)
            : base(sender, accessories)
        {
        }

        /// <summary>
        ///     The created Accessories.
        /// </summary>
        public IEnumerable<SelectionTool.Model.Accessory> Accessories
        {
            // OfType skips items that are not accessories, nulls included, and it filters again on
            // each enumeration.
            get { return Identifiables.OfType<SelectionTool.Model.Accessory>(); }
        }

        public SelectionTool.Model.Accessory Accessory
        {
            // The as cast gives null rather than throwing when the stored article is not an
            // accessory.
            get { return Article as SelectionTool.Model.Accessory; }
        }
    }
}
