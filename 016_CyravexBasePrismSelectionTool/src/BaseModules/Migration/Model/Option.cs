// Option: the base of the migration wizard's options (value, values, selection, ...), an identifiable with a text id
// (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public abstract class Option : TextIdentifiable
    {
        protected Option(Ids id, string textId) : base(id, textId)
        {
        }
    }
}
