using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides methods to handle equipment identifiers.
    /// </summary>
    public interface IEquipmentIdentifierService
    {
        /// <summary>
        /// Adds a new tag in specific position.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="position"></param>
        /// <param name="type"></param>
        void AddTag(EquipmentTag tag, int position, EquipmentTypeEnum type);

        /// <summary>
        /// Changes the values of a tag in specific position.
        /// </summary>
        /// <param name="oldTag"></param>
        /// <param name="newTag"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        bool ChangeTag(EquipmentTag oldTag, EquipmentTag newTag, EquipmentTypeEnum type);

        /// <summary>
        /// Returns the complete identificator.
        /// </summary>
        /// <param name="identifiable"></param>
        /// <returns></returns>
        string GetCompleteTag(Identifiable identifiable);

        /// <summary>
        /// Returns the combined tag.
        /// </summary>
        /// <returns></returns>
        string GetTagFor(Device device);

        /// <summary>
        /// Returns the combined tag.
        /// </summary>
        /// <returns></returns>
        string GetTagFor(Article article);

        string GetTagForRack(Rack rack);

        string GetSubLabelTagFor(Module module);

        /// <summary>
        /// checks the list of tags for conflicts.
        /// </summary>
        /// <param name="tags"></param>
        /// <returns></returns>
        bool IsListValid(IEnumerable<EquipmentTag> tags);

        /// <summary>
        /// Returns List of available location tags.
        /// </summary>
        /// <returns></returns>
        IEnumerable<EquipmentTag> LocationTags();

        /// <summary>
        /// Replaces a taglist with other tags.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        bool ReplaceList(IEnumerable<EquipmentTag> list, EquipmentTypeEnum type);

        /// <summary>
        /// Produces a valid identifier tag.
        /// Replaces all not allowed characters by '_' and shortens to 12 characters if nessessary.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        string Sanitize(string tag);

        /// <summary>
        /// Returns List of available unit tags.
        /// </summary>
        /// <returns></returns>
        IEnumerable<EquipmentTag> UnitTags();
    }
}
