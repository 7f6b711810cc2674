/*
 * Empty event arguments: raising the event is the whole message, and nothing else is carried.
 */
namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler
{
    public class ProductSeriesFilterClearNeededEventArgs : System.EventArgs
    {
        public ProductSeriesFilterClearNeededEventArgs() { }
    }
}
