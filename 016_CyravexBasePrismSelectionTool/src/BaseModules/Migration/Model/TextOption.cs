/*
 * A string-valued option with a changeable IsReadOnly flag. The shorter constructor makes it
 * editable.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public class TextOption : ValueOption<string>
    {
        public TextOption(Ids id, string textId, string value) : base(id, textId, value)
        {
            IsReadOnly = false;
        }

        public TextOption(Ids id, string textId, string value, bool isReadOnly) : base(id, textId, value)
        {
            IsReadOnly = isReadOnly;
        }

        public bool IsReadOnly { get; set; }
    }
}
