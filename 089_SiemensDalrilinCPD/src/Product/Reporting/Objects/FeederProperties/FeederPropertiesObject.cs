/*
 * Carries one feeder's report data: a settings table, a display name, an info text and a
 * single-line diagram image with its localized section headline. The creator produces the table,
 * name and text from the feeder group. The diagram bytes are stored as passed in.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.FeederProperties
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class FeederPropertiesObject : PropertiesObjectBase
    {
        private readonly TableReportingObject m_FeederSettingsTable;

        private readonly byte[] m_SLD;

        private readonly string m_SingleLineDiagramSectionName;

        private readonly string m_InfoText;

        public FeederPropertiesObject(IFeederObjectCreator creator, IReadOnlyGroup feederGroup, CultureInfo culture, byte[] sld)
            : base(culture)
        {
            m_FeederSettingsTable = creator?.CreateSettingsTable(feederGroup);
            // With a null creator the name becomes null, replacing the base class's empty-string
            // default.
            Name = creator?.GetDisplayName(feederGroup);
            // The headline comes from resources in the object's culture, independent of the
            // creator.
            m_SingleLineDiagramSectionName = CpdResManager.GetString("Report_Section_Headline_SingleLineDiagram", Culture);
            m_SLD = sld;
            // With a null creator the info text is null, just like the table.
            m_InfoText = creator?.CreateInfoText(feederGroup);
        }

        #region Properties

        public TableReportingObject FeederSettingsTable
        {
            get { return m_FeederSettingsTable; }
        }

        public byte[] SLD
        {
            get { return m_SLD; }
        }

        public string SingleLineDiagramSectionName
        {
            get { return m_SingleLineDiagramSectionName; }
        }

        public string InfoText
        {
            get { return m_InfoText; }
        }

        #endregion
    }
}
