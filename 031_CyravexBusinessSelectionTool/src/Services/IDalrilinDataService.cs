using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// DalrilinSelectionTool service class provides methods to access dalrilin certified starter.
    /// </summary>
    /// <typeparam name="TStarter">certified starter implementation</typeparam>
    /// <typeparam name="TArticle">certified article implementation</typeparam>
    public interface IDalrilinDataService<TStarter, TArticle>
        where TStarter : DalrilinCertifiedStarter<TArticle>
        where TArticle : DalrilinCertifiedArticle
    {
        /// <summary>
        /// Gets a list of current active filters for the filters in datamodel.
        /// </summary>
        /// <param name="model">graph containing filter strings.</param>
        /// <returns>List of key values containing filter name and filter value</returns>
        List<KeyValuePair<string, object>> GetActiveFilterList(IGraph model);

        /// <summary>
        /// Gets a list containing available voltages in given starter subset.
        /// </summary>
        /// <param name="starters">specific subset of certified starters.</param>
        /// <param name="voltageType">AC or DC</param>
        /// <returns>List containing available voltages in given subset.</returns>
        IEnumerable<string> GetAvailableVoltages(IEnumerable<TStarter> starters, string voltageType);

        /// <summary>
        /// Gets the available sizes (overwrite this for each specific service).
        /// </summary>
        /// <param name="starters">The starters.</param>
        /// <returns></returns>
        IEnumerable<string> GetAvailableSizes(IEnumerable<DalrilinUlCertifiedStarter> starters);

        /// <summary>
        /// Gets a list of available connection types in given starter subset. 
        /// Use style IEnumerable<XXDalrilinCertifiedStarter> for subset instead of IEnumerable<DalrilinCertifiedStarter> as the compiler fail's to cast the LINQ-select method from List to DalrilinCertifiedStarter. Apply it to the specific implementation and there is no problem.
        /// </summary>
        /// <param name="starters">specific subset of certified starters.</param>
        /// <returns>List containing available connection types in given subset.</returns>
        IEnumerable<string> GetAllowedConnectionTypes(IEnumerable<TStarter> starters);

        /// <summary>
        /// Gets a list containing available voltage types in given starter subset.
        /// Use style IEnumerable<XXDalrilinCertifiedStarter> for subset instead of IEnumerable<DalrilinCertifiedStarter> as the compiler fail's to cast the LINQ-select method from List to DalrilinCertifiedStarter. Apply it to the specific implementation and there is no problem.
        /// </summary>
        /// <param name="starters">specific subset of certified starters.</param>
        /// <returns>List containing available voltage types in given subset.</returns>
        IEnumerable<string> GetAvailableVoltageTypes(IEnumerable<TStarter> starters);

        /// <summary>
        /// Gets a subset of all strings for values available in a given subset of starters via extension method "GetAllAvailableStringValues".
        /// </summary>
        /// <param name="allValues">All values its filtered for</param>
        /// <param name="excludeNotAvailable">Indicates, whether to exclude the String "Not available" value from given values or not</param>
        /// <returns>List containing available values</returns>
        IEnumerable<string> GetAvailableStringValues(IEnumerable<string> allValues, bool excludeNotAvailable = true);

        /// <summary>
        /// Gets a subset of all integers for values available in a given subset of starters.
        /// </summary>
        /// <param name="allValues">All values its filtered for</param>
        /// <returns>List containing available values</returns>
        IEnumerable<string> GetAvailableIntegerValues(IEnumerable<int> allValues);

        /// <summary>
        /// Gets a subset of all doubles for values available in a given subset of starters.
        /// </summary>
        /// <param name="allValues">All values its filtered for</param>
        /// <returns>List containing available values</returns>
        IEnumerable<string> GetAvailableDoubleValues(IEnumerable<double> allValues);
    }
}
