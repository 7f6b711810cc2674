// A software item of an area (missing from the first commit), written from MandatorySoftwareOption, which lists the
// mandatory licences, and OptionalSoftware, which derives from it: an order number and its count.
namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
    public class Software
    {
        public Software(string mlfb, int count)
        {
            Mlfb = mlfb;
            Count = count;
        }

        public int Count { get; }
        public string Mlfb { get; }
    }
}
