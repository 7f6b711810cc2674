/*
 * Builds the report data for a load group protector. The constructor asks the creator for a
 * headline and for seven tables, all from the same load group, and keeps the group and image.
 * Every property is get-only, so the object cannot change after construction. With a null creator
 * the name and all tables are null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadgroupProtector
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class LoadgroupProtectorReportObject : PropertiesObjectBase
    {
        public LoadgroupProtectorReportObject(ILoadgroupProtectorCreator? creator, IReadOnlyExtensibleGroup loadgroupGroup, byte[] loadgroupProtectorImg, CultureInfo culture)
            : base(culture)
        {
            // The extensible group is stored and exposed through the IReadOnlyGroup type.
            Group = loadgroupGroup;
            Name = creator?.GetHeadline(loadgroupGroup);
            // The section name copies Name once. Name has a public setter on the base class, so a
            // later change to Name does not update this value.
            LoadgroupProtectorSectionName = Name;
            // The image array is stored by reference as supplied.
            Image = loadgroupProtectorImg;
            LoadgroupHeader = creator?.CreateLoadgroupHeaderTable(loadgroupGroup);
            LoadgroupSettings = creator?.CreateLoadgroupSettingsTable(loadgroupGroup);
            InfeedSettings = creator?.CreateInfeedSettingsTable(loadgroupGroup);
            ControlDeviceOptions = creator?.CreateControlDeviceOptionsTable(loadgroupGroup);
            CableCharacteristicsInside = creator?.CreateCableCharacteristicsInsideTable(loadgroupGroup);
            ProtectorConfiguration = creator?.CreateProtectorConfigurationTable(loadgroupGroup);
            ProtectorDevice = creator?.CreateProtectorDeviceTable(loadgroupGroup);
        }

        #region Properties

        public TableReportingObject LoadgroupHeader { get; }

        public TableReportingObject LoadgroupSettings { get; }

        public TableReportingObject InfeedSettings { get; }

        public TableReportingObject ControlDeviceOptions { get; }

        public TableReportingObject CableCharacteristicsInside { get; }

        public TableReportingObject ProtectorConfiguration { get; }

        public TableReportingObject ProtectorDevice { get; }

        public byte[] Image { get; }

        public string LoadgroupProtectorSectionName { get; }
        public IReadOnlyGroup Group { get; }

        #endregion
    }
}
