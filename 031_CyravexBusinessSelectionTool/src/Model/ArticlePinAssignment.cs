/*
 * Holds one pin assignment for an article: its Mlfb, a position, the position's text, a mapping
 * and a value, all set only in the constructor, where the textPosition parameter becomes
 * PositionText.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    public class ArticlePinAssignment
    {
        public ArticlePinAssignment(string mlfb, string position, string textPosition, string mapping, string value)
        {
            Mlfb = mlfb;
            Position = position;
            PositionText = textPosition;
            Mapping = mapping;
            Value = value;
        }

        public string Mapping { get; private set; }

        public string Mlfb { get; private set; }

        public string Position { get; private set; }

        public string PositionText { get; private set; }

        public string Value { get; private set; }
    }
}
