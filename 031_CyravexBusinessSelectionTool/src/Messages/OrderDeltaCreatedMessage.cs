/*
 * Announces one created order delta through the article-created base and reads the stored article
 * back as an order delta.
 */
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    ///     Sent when a OrderDelta has been created.
    /// </summary>
    [DebuggerDisplay("OrderDelta={OrderDelta}")]
    public class OrderDeltaCreatedMessage : ArticleCreatedMessage
    {
        public OrderDeltaCreatedMessage(object sender, OrderDelta orderDelta)
            : base(sender, orderDelta)
        {
        }

        public OrderDelta OrderDelta
        {
            // Null when the stored article is not an order delta.
            get { return Article as OrderDelta; }
        }
    }
}
