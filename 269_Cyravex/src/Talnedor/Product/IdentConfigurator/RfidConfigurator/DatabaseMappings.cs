/*
 * Maps the property key of each RFID system, RF200 through RF1000, to the article group name for
 * that reader family.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator
{
    struct DatabaseMappings
    {
        /// <summary>
        /// Keys use the default ordinal, case-sensitive string comparison, so a lookup key must
        /// match exactly.
        /// </summary>
        public static readonly IDictionary<string, string> SystemToArticleGroupMapping = new Dictionary<string, string>
        {
            {"RfidConfigurator.PropertiesPage.System.RF200", "ReaderRf200"},
            {"RfidConfigurator.PropertiesPage.System.RF300", "ReaderRf300"},
            {"RfidConfigurator.PropertiesPage.System.RF600", "ReaderRf600"},
            {"RfidConfigurator.PropertiesPage.System.RF1000", "ReaderRf1000"}
        };
    }
}
