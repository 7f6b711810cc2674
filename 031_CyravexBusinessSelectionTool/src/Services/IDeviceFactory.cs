using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Facade for the device creation process that is used by the workflows.
    /// The device factory service loads the desired IDeviceFactoryPlugin and returns its related IDeviceFactory instance
    /// </summary>
    public interface IDeviceFactory
    {
        /// <summary>
        /// Adds accessories with the given mlfbs to a given article.
        /// </summary>
        /// <param name="article">The target article.</param>
        /// <param name="accessoryMlfbs">The mlfbs of accessories to add to article.</param>
        void AddAccessories(Article article, IEnumerable<string> accessoryMlfbs);

        /// <summary>
        /// Adds an article with the given mlfb to the device.
        /// For creation of SIPLUS article the corresponding base component is automatically added, too.
        /// Should only be used for devices without racks.
        /// </summary>
        /// <param name="mlfb">The mlfb of the article to add. Support wildcards for plugin(s), which use them</param>
        /// <returns>The added article.</returns>
        Article AddArticle(string mlfb);

        /// <summary>
        /// Adds an article with the given mlfb to the given rack and slot.
        /// For creation of SIPLUS article the corresponding base component is automatically added to the rack and the slot, too.
        /// </summary>
        /// <param name="rack">The rack, where the article will be added to.</param>
        /// <param name="slotName">The name of the slot, where the article will be added to.</param>
        /// <param name="mlfb">The mlfb of the article to add. Support wildcards for plugin(s), which use them</param>
        /// <returns>The added article.</returns>
        Article AddArticle(Rack rack, string slotName, string mlfb);

        /// <summary>
        /// Adds an article with the given mlfb to the given embedded article and slot.
        /// For creation of SIPLUS article the corresponding base component is recursively added until a module from device will be hit.
        /// </summary>
        /// <param name="article">The article to which the new article will be added to.</param>
        /// <param name="slotName">The name of the slot, where the article will be added to.</param>
        /// <param name="mlfb">The mlfb of the article to add. Support wildcards for plugin(s), which use them</param>
        /// <returns>The added article.</returns>
        Article AddArticleIntoModule(Article article, string slotName, string mlfb);

        /// <summary>
        /// Adds a auxiliary switch to the first free slot (1 - max) (right side)
        /// </summary>
        /// <param name="auxiliarySwitchMlfb">Mlfb of the auxiliary switch, which should be added</param>
        /// <param name="allowedSlot">allowed slots for the Auxiliary switch</param>
        void AddAuxiliarySwitch(string auxiliarySwitchMlfb, string allowedSlot);

        /// <summary>
        /// Adds default accessories to a given article and all (embedded) modules within this article, too.
        /// </summary>
        /// <param name="article">The target article.</param>
        void AddDefaultAccessories(Article article);

        /// <summary>
        /// Adds a rack of the correct type with the complete amount of slots.
        /// </summary>
        void AddRackWithSlots();

        /// <summary>
        /// Returns whether an article with the given mlfb can be added to the device.
        /// </summary>
        /// <param name="articleMlfb">The mlfb to check.</param>
        /// <returns>True, if the device allows the addition of the mlfb, false otherwise.</returns>
        bool CanAddArticle(string articleMlfb);

        /// <summary>
        /// Sets basic device properties like name and others
        /// </summary>
        /// <param name="project">The parent project of the device.</param>
        /// <param name="name">The name of the device.</param>
        /// <returns></returns>
        Device CreateDevice(Project project, string name);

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

        /// <summary>
        /// Setzt die entsprechende DeviceProperty
        /// </summary>
        /// <param name="propertyKey"></param>
        /// <param name="propertyValue"></param>
        void SetDeviceProperty(string propertyKey, string propertyValue);

        // The members that the device modifier and the desktop factories (016) use: placing articles in slots, adding
        // them with their accessories, and the device's property infos.
        Article AddArticle(string mlfb, Slot slot);

        Article PlugArticle(Article article);

        Article PlugArticle(Article article, Slot slot);

        void ClearSlot(Slot slot);

        void Remove(Article article);

        Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs);

        Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot);

        IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, int count);

        IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot, int count);

        Cyravex.Business.SelectionTool.DeviceCreation.IPropertyInfo GetProperty(string propertyInfoId);

        void SetProperty(Cyravex.Business.SelectionTool.DeviceCreation.IPropertyInfo propertyInfo);
        // The device properties that a plug-in sets by id (016 plug-in DeviceFactory): value, range, allowed values and lock.
        void SetProperty(string propertyKey, Cyravex.Shared.Units.ValueWithUnit propertyValue);
        void SetPropertyMinMax(string propertyInfoId, Cyravex.Shared.Units.ValueWithUnit min, Cyravex.Shared.Units.ValueWithUnit max);
        void SetPropertyAvailableValues(string propertyInfoId, IEnumerable<Cyravex.Shared.Units.ValueWithUnit> values);
        void LockProperty(string propertyKey, bool locked);
    }
}
