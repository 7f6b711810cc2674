/*
 * Holds the three order-list sort choices, each set once by the constructor and read-only from
 * outside. The values are stored as given, null included, with no validation.
 */
namespace Cyravex.Base.SelectionTool
{
    public class OrderListSortOptions
    {
        public OrderListSortOptions(string sortColumn, string sortDirection, string grouping)
        {
            this.SortColumn = sortColumn;
            this.SortDirection = sortDirection;
            this.Grouping = grouping;
        }

        public string Grouping { get; private set; }
        public string SortColumn { get; private set; }
        public string SortDirection { get; private set; }
    }
}
