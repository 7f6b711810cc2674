using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Service zum Verwalten von "SmartFilters" für Artikel.
    /// </summary>
    public interface IXmlSmartFilterService
    {
        /// <summary>
        /// Gibt den Filter für den Gegebenern DeviceType zurück, falls noch keiner Einstllungen für diesen DevicType gemacht wurden, wird ein neuer Filter angelegt und gegeben.
        /// </summary>
        /// <param name="deviceType">Der DeviceType von dem man den FIlter erhalten/ berechnen möchte.</param>
        /// <param name="filterParameter">Die Parameter für die Ermittlung des SMartFilters.</param>
        /// <returns>Der zugehörige SmartFilter</returns>
        SmartFilterGroup GetFilterForDeviceTypeAtCatalogPosition(DeviceType deviceType, SmartFilterServiceParameter filterParameter);

        /// <summary>
        /// Gibt den Filter für den Gegebenern DeviceFamily zurück, falls noch keiner Einstllungen für diesen Devicefamily gemacht wurden, wird ein neuer Filter angelegt und gegeben.
        /// </summary>
        /// <param name="deviceFamily">Der DeviceFamily von dem man den FIlter erhalten/ berechnen möchte.</param>
        /// <param name="filterParameter">Die Parameter für die Ermittlung des SMartFilters.</param>
        /// <returns>Der zugehörige SmartFilter</returns>
        SmartFilterGroup GetFilterForDeviceFamily(string deviceFamily, SmartFilterServiceParameter filterParameter);

        /// <summary>
        /// Gibt die gefilterten MLFB der übergebenen Artikel zurück.
        /// </summary>
        /// <param name="mlfbsToFilter">List der MLFB die nach den Kriterien gefiltert werden soll.</param>
        /// <param name="articleProperties">Alle möglichen Eigenschaften der MLFBs die gefiltert werden sollen.</param>
        /// <param name="activeFilterCriteria">Liste der SMartfilter, nach denen die MLFB gefiltert werden sollen.</param>
        IEnumerable<string> GetFilteredArticles(IEnumerable<string> mlfbsToFilter, Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties, IEnumerable<ISmartFilterCriterion> activeFilterCriteria);

        /// <summary>
        /// Determines whether the given <see cref="ISmartFilterCriterion">smart filter critarion</see>
        /// will filter out any additional product along with the already filtered ones.<br/>
        /// However, the <see cref="ISmartFilterCriterion">additional smart filter critarion</see>
        /// will not be added to the given collection.
        /// </summary>
        /// <param name="mlfbsToFilter">The whole mlfbs from which the filtering beginns.</param>
        /// <param name="articleProperties">The properties of the products to contrast with the given conditions.</param>
        /// <param name="currentFilterCriteria">Current filter critearias which has already been applied to the products.</param>
        /// <param name="additionalFilterCriterion">The critarion to be also applied as additional critarion.</param>
        /// <returns>
        /// True if the <see cref="ISmartFilterCriterion">additional smart filter critarion</see> 
        /// will filter out product along with the other already filtered products.
        /// </returns>
        bool HasArticlesSatisfyingAdditionalCriterion(IEnumerable<string> mlfbsToFilter, 
            Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties, 
            IEnumerable<ISmartFilterCriterion> currentFilterCriteria, ISmartFilterCriterion additionalFilterCriterion);
    }
}
