/*
 * Shared base for the report section objects. It fixes the culture for their localized text and
 * gives them a name that defaults to empty.
 */
using System.Globalization;
using System.Resources;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects
{
    public class PropertiesObjectBase
    {
        public PropertiesObjectBase(CultureInfo culture)
        {
            this.Culture = culture;
        }
        #region Properties
        /// <summary>
        /// Static, so every instance and subclass reads strings from the same Strings resource
        /// manager. Only the culture passed to GetString differs.
        /// </summary>
        internal static ResourceManager CpdResManager
        {
            get
            {
                return Strings.ResourceManager;
            }
        }
        internal CultureInfo Culture { get; }
        /// <summary>
        /// Subclasses may overwrite this with null, as several constructors do when their creator
        /// is null.
        /// </summary>
        public string Name { get; set; } = string.Empty;
        #endregion
    }
}
