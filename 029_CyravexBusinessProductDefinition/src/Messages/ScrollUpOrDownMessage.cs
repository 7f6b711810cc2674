/*
 * Message with one flag, IsScrollToTop: true asks for the top, false for the other direction.
 */
namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ScrollUpOrDownMessage
    {
        public ScrollUpOrDownMessage(bool isScrollToTop)
        {
            IsScrollToTop = isScrollToTop;
        }

        public bool IsScrollToTop { get; set; }
    }
}
