/*
 * Collects the report data for an infeed's main switch. The constructor asks the creator for the
 * main switch group, a headline and six tables, all from the same infeed, and stores the image
 * bytes. Tables and image are read-only after construction. The section name and group have
 * internal setters, so code in the same assembly can still change them. A null creator leaves the
 * group, name and tables null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.MainSwitch
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class MainSwitchObject : PropertiesObjectBase
    {
        private readonly byte[] m_MainSwitchImg;

        private readonly TableReportingObject m_MainSwitchSettingsTable;

        private readonly TableReportingObject m_MainSwitchInfeedSettings;

        private readonly TableReportingObject m_MainSwitchCurrents;

        private readonly TableReportingObject m_MainSwitchType;

        private readonly TableReportingObject m_MainSwitchConfiguration;

        private readonly TableReportingObject m_MainSwitchDevice;

        /// <summary>
        /// The infeed group is passed to every creator method. Only Group comes from a separate
        /// lookup of the main switch group.
        /// </summary>
        public MainSwitchObject(IMainSwitchCreator creator, IReadOnlyExtensibleGroup infeed, byte[] mainSwitchImg, CultureInfo culture)
            : base(culture)
        {
            // The group comes from the creator, not from the infeed parameter itself.
            Group = creator?.GetMainSwitchGroup(infeed);
            Name = creator?.GetHeadline(infeed);
            // The section name starts as a copy of the headline, and changing Name later does not
            // update it.
            MainSwitchSectionName = Name;
            m_MainSwitchImg = mainSwitchImg;
            m_MainSwitchSettingsTable = creator?.CreateMainSwitchSettingsTable(infeed);
            m_MainSwitchInfeedSettings = creator?.CreateMainSwitchInfeedSettingsTable(infeed);
            m_MainSwitchCurrents = creator?.CreateMainSwitchCurrentsTable(infeed);
            m_MainSwitchType = creator?.CreateMainSwitchTypeTable(infeed);
            m_MainSwitchConfiguration = creator?.CreateMainSwitchConfigurationTable(infeed);
            m_MainSwitchDevice = creator?.CreateMainSwitchDeviceTable(infeed);
        }

        #region Properties

        public TableReportingObject MainSwitchSettingsTable
        {
            get { return m_MainSwitchSettingsTable; }
        }

        public TableReportingObject MainSwitchInfeedSettings
        {
            get { return m_MainSwitchInfeedSettings; }
        }

        public TableReportingObject MainSwitchCurrents
        {
            get { return m_MainSwitchCurrents; }
        }

        public TableReportingObject MainSwitchType
        {
            get { return m_MainSwitchType; }
        }

        public TableReportingObject MainSwitchConfiguration
        {
            get { return m_MainSwitchConfiguration; }
        }

        public TableReportingObject MainSwitchDevice
        {
            get { return m_MainSwitchDevice; }
        }

        public byte[] MainSwitchImg
        {
            get { return m_MainSwitchImg; }
        }

        /// <summary>
        /// The internal setters let code inside this assembly replace the section name or group
        /// after construction. The tables cannot be replaced this way.
        /// </summary>
        public string MainSwitchSectionName { get; internal set; }
        public IReadOnlyGroup Group { get; internal set; }

        #endregion
    }
}
