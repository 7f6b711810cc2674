// What the first commit lacks of this report beside its business objects, as 034-036 have it: the report's constructor,
// its root business object LoadFeederProperties (the content name under which 089's CpdReportProvider.AddLoadGroupProtector
// hands in the page) with the load group protector under it, and InitializeComponent. The generated layout is not in the
// first commit either: the page is the plain one of the templates written for the print providers (450's ReportLayout.cs).
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report
    {
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            var protector = this.LoadFeederProperties.LoadgroupProtector;
            this.AddImage("LoadgroupProtector", "LoadFeederProperties.LoadgroupProtector.Image", 6D);
            this.AddText("LoadgroupHeader", () => protector.LoadgroupHeader.SettingsName);
            foreach (var table in new StiBusinessObject[] { protector.LoadgroupSettings, protector.InfeedSettings, protector.ControlDeviceOptions, protector.CableCharacteristicsInside, protector.ProtectorConfiguration, protector.ProtectorDevice })
            {
                this.AddTable(table.Name, table, "SettingsName", table.BusinessObjects["Rows"], "Value1", "Value2");
            }
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public partial class LoadFeederPropertiesBusinessObject
        {
            public LoadgroupProtectorBusinessObject LoadgroupProtector;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                this.LoadgroupProtector = new LoadgroupProtectorBusinessObject();
                this.LoadgroupProtector.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Image", "Image", "Image", typeof(byte[])) });
                this.BusinessObjects.Add(this.LoadgroupProtector);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);
        }
    }
}
