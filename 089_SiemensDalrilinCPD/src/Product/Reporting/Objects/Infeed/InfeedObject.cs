/*
 * Describes an infeed section of a report: its name, an image, a settings table from the creator
 * and two localized headlines. One constructor only forwards to the other, which does all the
 * work.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.Infeed
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class InfeedObject : PropertiesObjectBase
    {
        private readonly string m_InfeedSectionName;

        /// <summary>
        /// The image is typed as object, not byte[], so consumers have to handle whatever type the
        /// caller supplied.
        /// </summary>
        private readonly object m_InfeedImg;

        private readonly TableReportingObject m_InfeedSettingsTable;

        private readonly string m_InfeedSettingsSectionName;

        /// <summary>
        /// Passes a null section name, so the default localized infeed headline is used.
        /// </summary>
        public InfeedObject(IInfeedCreator creator, IReadOnlyExtensibleGroup infeed, object infeedImg, CultureInfo culture)
            : this(creator, infeed, infeedImg, culture, null)
        {
        }

        public InfeedObject(IInfeedCreator creator, IReadOnlyExtensibleGroup infeed, object infeedImg, CultureInfo culture, string sectionName)
            : base(culture)
        {
            // A null infeed leaves Name null instead of the base class's empty default.
            Name = infeed?.GetName();
            m_InfeedImg = infeedImg;
            // Only null triggers the fallback. An empty string passed as sectionName is kept and
            // yields an empty headline.
            m_InfeedSectionName = sectionName ?? CpdResManager.GetString("Report_Section_Headline_InfeedSimplifiedView", Culture);
            m_InfeedSettingsSectionName = CpdResManager.GetString("InfeedSettings", Culture);
            // The infeed group is passed to the creator even if it is null. A null creator leaves
            // the table null.
            m_InfeedSettingsTable = creator?.CreateInfeedSettingsTable(infeed);
        }

        #region Properties

        public TableReportingObject InfeedSettingsTable
        {
            get { return m_InfeedSettingsTable; }
        }

        public string InfeedSettingsSectionName
        {
            get { return m_InfeedSettingsSectionName; }
        }

        public object InfeedImg
        {
            get { return m_InfeedImg; }
        }

        public string InfeedSectionName
        {
            get { return m_InfeedSectionName; }
        }

        #endregion
    }
}
