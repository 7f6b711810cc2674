// SelectedFlag: the selected-state of a selectable entry (a bool option of the engine; missing from the first commit).
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public sealed class SelectedFlag : BaseBoolOption
    {
        public SelectedFlag(bool selected = false) : base(selected)
        {
        }
    }
}
