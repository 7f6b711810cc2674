// EnumerationMember: one member of an enum as a list entry (its value and the text shown for it), the form a view's
// enum list hands to the text converter (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.Text
{
    public class EnumerationMember
    {
        public object Value { get; set; }

        public string Description { get; set; }
    }
}
