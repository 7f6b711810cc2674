// The feeder settings page of the control-panel designer's report (089 CpdReportProvider.CreateResultReportObjects): the
// page's headline, the feeder's name, its settings table (LoadFeederProperties.FeederProperties), the table of its
// devices (LoadFeederProperties.Devices) and the feeder's information text.
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Root business object of the feeder settings page. FeederProperties and Devices both hang
        /// under it.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Bands stack in call order: headline, feeder name, feeder settings header and rows,
        /// devices header and rows, info text. Feeder settings use two 8.9 cm columns. Devices use
        /// four columns of 17.8 / 4 = 4.45 cm, at x = 0, 4.45, 8.9 and 13.35. The distinct name
        /// prefixes passed to AddTable keep component names such as HeaderBandFeederSettings and
        /// HeaderBandDevices apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            this.AddText("FeederName", () => this.LoadFeederProperties.FeederProperties.Name);
            var settings = this.LoadFeederProperties.FeederProperties.FeederSettingsTable;
            this.AddTable("FeederSettings", settings, "SettingsName", settings.BusinessObjects["Rows"], "Value1", "Value2");
            var devices = this.LoadFeederProperties.Devices.DevicesTable;
            this.AddTable("Devices", devices, "SettingsName", devices.BusinessObjects["Rows"], "Value1", "Value2", "Value3", "Value4");
            this.AddText("InfoText", () => this.LoadFeederProperties.FeederProperties.InfoText);
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public class LoadFeederPropertiesBusinessObject : StiBusinessObject
        {
            public FeederPropertiesBusinessObject FeederProperties;

            public DevicesBusinessObject Devices;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                // Both children are created and added before InitializeComponent reads their
                // tables.
                this.FeederProperties = new FeederPropertiesBusinessObject();
                this.BusinessObjects.Add(this.FeederProperties);
                this.Devices = new DevicesBusinessObject();
                this.BusinessObjects.Add(this.Devices);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);

            public class FeederPropertiesBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// Field initializer, so the table exists before the constructor body adds it as a
                /// child. Its rows are shown with two value columns.
                /// </summary>
                public StiBusinessObject FeederSettingsTable = Table("FeederSettingsTable", "84124abb00b94865b15a4ca848382109", "27836c6cb42b81f9b05b1e33fd3e42ad");

                public FeederPropertiesBusinessObject() : base("", "FeederProperties", "FeederProperties", "3ef50c87f24148e2b95f68ef1a8e56fc", null)
                {
                    this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("InfoText", "InfoText", "InfoText", typeof(string)) });
                    this.BusinessObjects.Add(this.FeederSettingsTable);
                }

                /// <summary>
                /// Read by the FeederName text band under the headline.
                /// </summary>
                public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

                /// <summary>
                /// Read by the InfoText band, which is the last band of the page.
                /// </summary>
                public virtual string InfoText => (string)StiReport.ChangeType(this["InfoText"], typeof(string), true);
            }

            public class DevicesBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// Devices table, whose rows are the only ones on these pages shown with all four
                /// value columns.
                /// </summary>
                public StiBusinessObject DevicesTable = Table("DevicesTable", "f970459578d84c6aa1068c8ff993ea27", "54588838027d88355444d9dc7b8b3abc");

                public DevicesBusinessObject() : base("", "Devices", "Devices", "d233d4e8a52640478777f7917d71b052", null)
                {
                    // Devices has only a Name column of its own. The rows the page prints come
                    // from DevicesTable.
                    this.Columns.Add(new StiDataColumn("Name", "Name", "Name", typeof(string)));
                    this.BusinessObjects.Add(this.DevicesTable);
                }
            }
        }
    }
}
