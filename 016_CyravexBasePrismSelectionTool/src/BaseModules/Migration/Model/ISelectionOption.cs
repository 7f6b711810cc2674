/*
 * Adds a description text id and an article-option flag to a selectable migration identity.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public interface ISelectionOption : IIdentifiable, ISelectable
    {
        string DescriptionTextId { get; }        
        bool IsArticleOption { get; set; }
    }
}
