/*
 * Holds a GUID string, identifier and description for an equipment tag. All three start as empty
 * strings, so a new tag has no null fields.
 */
namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class EquipmentTag
    {
        public EquipmentTag()
        {
            Guid        = "";
            Identifier  = "";
            Description = "";
        }

        public string Guid        { get; set; }
        public string Identifier  { get; set; }
        public string Description { get; set; }
    }
}
