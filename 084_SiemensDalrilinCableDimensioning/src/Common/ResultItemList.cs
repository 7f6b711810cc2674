namespace Siemens.Dalrilin.CableDimensioning.Common
{
    /// <summary>
    /// One named value of a calculation or device result.
    /// </summary>
    public class ResultItem
    {
        public ResultItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// A named list of result items; the name tells the lists of one result apart.
    /// </summary>
    public class ResultItemList : List<ResultItem>
    {
        public ResultItemList(string listName, IEnumerable<ResultItem> items) : base(items)
        {
            ListName = listName;
        }

        public string ListName { get; set; }
    }
}
