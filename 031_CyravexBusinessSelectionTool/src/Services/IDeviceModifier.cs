using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// The interface for the DeviceFactory. It is used to modify the current device.
    /// </summary>
    public interface IDeviceModifier
    {

        /// <summary>
        /// Adds accessories with the given mlfbs to a given article.
        /// </summary>
        /// <param name="article">The target article.</param>
        /// <param name="accessoryMlfbs">The mlfbs of accessories to add to article.</param>
        void AddAccessories(Article article, IEnumerable<string> accessoryMlfbs);

        /// <summary>
        /// Adds an article with the given mlfb to "any slot"
        /// For creation of SIPLUS article the corresponding base component is automatically added, too.
        /// </summary>
        /// <param name="mlfb">The mlfb of the article to add.</param>
        /// <returns></returns>
        Article AddArticleToAnySlot(string mlfb);

        /// <summary>
        /// Adds an article with the given mlfb to the given rack and slot.
        /// For creation of SIPLUS article the corresponding base component is automatically added to the rack and the slot, too.
        /// </summary>
        /// <param name="mlfb">The mlfb of the article to add.</param>
        /// <param name="rack">The rack, where the article will be added to.</param>
        /// <param name="slotName">The name of the slot, where the article will be added to.</param>
        Article AddArticleToSpecificSlot(string mlfb, Rack rack, string slotName);

        /// <summary>
        /// Adds default accessories to a given article and all (embedded) modules within this article, too.
        /// </summary>
        /// <param name="article">The target article.</param>
        Article AddArticle(string mlfb);

        Article AddArticle(string mlfb, Slot slot);

        Article PlugArticle(Article article);

        Article PlugArticle(Article article, Slot slot);

        Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs);

        /// <summary>
        /// Adds the article with its accessories <paramref name="count"/> times, from the starting slot on.
        /// </summary>
        IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, Slot startingSlot, int count);

        /// <summary>
        /// The device's property info with this id (null when the device has none).
        /// </summary>
        Cyravex.Business.SelectionTool.DeviceCreation.IPropertyInfo GetProperty(string propertyInfoId);

        void SetProperty(Cyravex.Business.SelectionTool.DeviceCreation.IPropertyInfo propertyInfo);

        void ClearSlot(Slot slot);

        void Remove(Article article);

        void AddDefaultAccessories(Article article);

        /// <summary>
        /// Adds a rack of the correct type with the complete amount of slots.
        /// </summary>
        void AddRackWithSlots();

        /// <summary>
        /// Returns whether an article with the given mlfb can be added to the current device.
        /// </summary>
        /// <param name="mlfb">The mlfb to check.</param>
        /// <returns>True, if the device allows the addition of the mlfb, false otherwise.</returns>
        bool CanAddArticle(string mlfb);

        /// <summary>
        /// Creates a new instance of the ConnectionModel based on source. Currently only used for network handling
        /// </summary>
        /// <param name="source"></param>
        /// <param name="connectionType"></param>
        /// <returns></returns>
        Connection CreateIncomingConnection(Device source, string connectionType);

        /// <summary>
        /// Creates a new instance of the ConnectionModel based on target. Currently only used for network handling
        /// </summary>
        /// <param name="target"></param>
        /// <param name="connectionType"></param>
        /// <returns></returns>
        Connection CreateOutgoingConnection(Device target, string connectionType);

        /// <summary>
        /// Sets device as user selection.
        /// </summary>
        void CreateUserSelection();
    }
}
