/*
 * Adds a type description text to general data.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class TypeDescriptionData : GeneralData
    {
        public string TypeDescription { get; set; }
    }
}
