// SelectedFlag: the selected-state of a selectable entry (a bool option of the engine; missing from the first commit).
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public sealed class SelectedFlag : BaseBoolOption
    {
        public SelectedFlag(bool selected = false) : base(selected)
        {
        }

        /// <summary>The flag reads as its value in conditions (<c>if (option.IsSelected)</c>).</summary>
        public static implicit operator bool(SelectedFlag flag) => flag?.Value ?? false;
    }
}
