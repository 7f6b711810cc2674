// HeaderOptionGroup: an option group of the migration wizard shown under a header (its text id is the question the
// options answer), missing from the first commit; the migration rules fill it.
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public class HeaderOptionGroup : OptionGroup
    {
        public HeaderOptionGroup(Ids id, string textId) : base(id, textId)
        {
        }
    }
}
