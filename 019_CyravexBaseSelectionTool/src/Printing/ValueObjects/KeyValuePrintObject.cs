/*
 * Mutable key/value string pair for printing, given at construction and changeable afterwards.
 */
namespace Cyravex.Base.SelectionTool.Printing.ValueObjects
{
    public class KeyValuePrintObject
    {
        public KeyValuePrintObject(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }
}
