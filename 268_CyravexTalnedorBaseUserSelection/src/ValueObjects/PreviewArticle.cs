/*
 * Holds an Mlfb string with a count; both stay settable after construction.
 */
namespace Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects
{
    public class PreviewArticle
    {
        public PreviewArticle(string mlfb, int count)
        {
            Count = count;
            Mlfb = mlfb;
        }

        public string Mlfb { get; set; }

        public int Count { get; set; }
    }
}
