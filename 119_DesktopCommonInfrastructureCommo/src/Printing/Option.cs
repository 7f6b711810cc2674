/*
 * Holds one selected option, with its collection, group, name, value and order number text.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class Option
    {
        public string CollectionName { get; set; }

        public string GroupName { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string Mlfb { get; set; }
    }
}
