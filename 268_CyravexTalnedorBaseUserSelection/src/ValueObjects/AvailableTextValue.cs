/*
 * Immutable pair of a text value and a flag telling the view to mark that value as conflicting.
 */
namespace Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects
{
    public class AvailableTextValue
    {
        public AvailableTextValue(string text, bool showConflict)
        {
            ShowConflict = showConflict;
            Text = text;
        }

        public string Text { get; }

        public bool ShowConflict { get; }
    }
}
