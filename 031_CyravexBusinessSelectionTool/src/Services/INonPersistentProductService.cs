/*
 * Declares reads and setters for per-mlfb article data (text, custom maker, availability and
 * article group membership), each keyed by the mlfb string.
 */
namespace Cyravex.Business.SelectionTool.Services
{
    public interface INonPersistentProductService
    {
        string GetArticleText(string mlfb);

        string GetArticleCustomMaker(string mlfb);

        bool IsMemberOfArticleGoup(string mlfb, string articleGroup);

        bool IsProductAvailable(string mlfb);

        /// <summary>
        /// Takes only the group name, so it acts on the whole group rather than on one mlfb.
        /// </summary>
        void RemoveAllMembersOfArticleGroup(string articleGroup);

        void RemoveAsMemberOfArticleGroup(string mlfb, string articleGroup);

        void SetArticleText(string mlfb, string text);

        void SetArticleCustomMaker(string mlfb, string maker);

        void SetAsMemberOfArticleGroup(string mlfb, string articleGroup);

        void SetProductAvailabilty(string mlfb, bool available);
    }
}
