/*
 * Device types for devices that come from cloud projects: four fixed types, each defined only by a
 * GUID and a statistics name, kept in one static list. DesktopDeviceType parses the GUID into its
 * type id and returns the name from GetDeviceName. Everything else is empty: no program modules,
 * graphics, device factory, electrical data or texts. These types therefore identify devices
 * without supplying anything to build or edit them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Project.FromCloud;

public class CpdCloudDeviceTypes
{
    
    /// <summary>
    /// Built once by the static initializer, with one new instance of each type.
    /// </summary>
    public static IReadOnlyList<DesktopDeviceType> DeviceTypes { get; } = new DesktopDeviceType[]
    {
        new IecElectricalLoad(),
        new UlElectricalLoad(),
        new SimpleArticle(),
        new Fuse()
    };

    public class IecElectricalLoad : DesktopDeviceType
    {
        public IecElectricalLoad() : base("24D514BD-65DE-4991-B2C0-B77F17914F0E", "CPD_Cloud_ElectricalLoad_IEC")
        {
        }
    }

    public class UlElectricalLoad : DesktopDeviceType
    {
        public UlElectricalLoad() : base("1E4C9A95-6A94-4F18-990D-56E6AF48A066", "CPD_Cloud_ElectricalLoad_UL")
        {
        }
    }

    public class SimpleArticle : DesktopDeviceType
    {
        public SimpleArticle() : base("EC090011-62BE-4BE5-A112-859CA869C4AF", "CPD_Cloud_Simple_Article")
        {
        }
    }

    public class Fuse : DesktopDeviceType
    {
        public Fuse() : base("D90F9667-8DD1-433E-8C1D-0422C7616302", "CPD_Cloud_Fuse")
        {
        }
    }

    public class DesktopDeviceType : PluginDeviceType
    {
        private string m_StatisticsName;

        public DesktopDeviceType(string guid, string statisticsName)
        {
            m_StatisticsName = statisticsName;
            // new Guid throws a FormatException for a malformed string, so a bad id fails when the
            // type is constructed.
            PluginDeviceTypeId = new Guid(guid);
            ProgramModules = Array.Empty<ProgramModule>();
        }

        protected override Guid PluginDeviceTypeId { get; }

        public override string GetDeviceName()
        {
            return m_StatisticsName;
        }

        public override IEnumerable<ProgramModule> ProgramModules { get; }
        
        /// <summary>
        /// Graphic and Thumbnail are never assigned, so both stay null.
        /// </summary>
        public override object Graphic { get; }
        
        public override object Thumbnail { get; }
        
        public override PluginDeviceFactory CreateDeviceFactory()
        {
            return null;
        }

        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            return null;
        }

        public override string GetShortText(CultureInfo culture)
        {
            return null;
        }

        public override string GetText(CultureInfo culture)
        {
            return null;
        }
    }

}
