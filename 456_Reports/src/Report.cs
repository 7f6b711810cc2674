// The page of a user-defined load whose feeder is not shown (089 CpdReportProvider.CreateResultReportObjectsForUserdefinedLoad):
// the page's headline, the load's name and symbol and its settings tables (LoadFeederProperties.ElectricalLoadProperties).
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Root business object of the user-defined load page. ElectricalLoadProperties holds the
        /// load's name, symbol and tables.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The lambda captures the local load, which is assigned once, so it reads the same object
        /// that was added as a child. Design-time band positions: headline 1.8 to 2.4 cm, load name
        /// 2.4 to 3.0, the 4 cm symbol 3.0 to 7.0. Then each table adds a header band and a data
        /// band of 0.6 cm each: four tables take 4.8 cm, ending at 11.8. Each table's own name is
        /// the component name prefix, which keeps the bands of the four tables distinct.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            var load = this.LoadFeederProperties.ElectricalLoadProperties;
            this.AddText("LoadName", () => load.Name);
            this.AddImage("LoadSymbol", "LoadFeederProperties.ElectricalLoadProperties.LoadSymbol", 4D);
            foreach (var table in new[] { load.InfeedSettingsTable, load.ElectricalLoadSettingsTable, load.ElectricalLoadAdvancedSettingsTable, load.CableCharacteristicsOutsideTable })
            {
                this.AddTable(table.Name, table, "SettingsName", table.BusinessObjects["Rows"], "Value1", "Value2");
            }
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public class LoadFeederPropertiesBusinessObject : StiBusinessObject
        {
            public ElectricalLoadPropertiesBusinessObject ElectricalLoadProperties;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                // Created in the constructor because InitializeComponent reads its tables right
                // away.
                this.ElectricalLoadProperties = new ElectricalLoadPropertiesBusinessObject();
                this.BusinessObjects.Add(this.ElectricalLoadProperties);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);

            public class ElectricalLoadPropertiesBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// Field initializers run before the constructor body, so all four tables exist
                /// when they are added as children. Their GUIDs differ from those of the infeed
                /// settings page's InfeedSettingsTable, although the name is the same.
                /// </summary>
                public StiBusinessObject InfeedSettingsTable = Table("InfeedSettingsTable", "6df292ebb4a046b5bb3685ad88348c94", "807c6b67a6ef1c52f18a318c6c1fdebe");
                public StiBusinessObject ElectricalLoadSettingsTable = Table("ElectricalLoadSettingsTable", "0c6043b905d1481c883bfa13fce1a06d", "8413e3b7b555c304b095161c833fb131");
                public StiBusinessObject ElectricalLoadAdvancedSettingsTable = Table("ElectricalLoadAdvancedSettingsTable", "402eb46112ff4f47ab5bdba883f5a5d0", "f1b5d32ba84b7d7d67b86ef4e30a1d8e");
                public StiBusinessObject CableCharacteristicsOutsideTable = Table("CableCharacteristicsOutsideTable", "743bd25730b44eb79ed0d0240ac70df0", "9e6a2c6dcc91fff300418ffbbb4f9077");

                public ElectricalLoadPropertiesBusinessObject() : base("", "ElectricalLoadProperties", "ElectricalLoadProperties", "63e15d70d8e1434c86a39406dc8ef0ec", null)
                {
                    // LoadSymbol is read only by the image component, through its data column
                    // path. Name is read through the property below.
                    this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("LoadSymbol", "LoadSymbol", "LoadSymbol", typeof(byte[])) });
                    this.BusinessObjects.Add(this.InfeedSettingsTable);
                    this.BusinessObjects.Add(this.ElectricalLoadSettingsTable);
                    this.BusinessObjects.Add(this.ElectricalLoadAdvancedSettingsTable);
                    this.BusinessObjects.Add(this.CableCharacteristicsOutsideTable);
                }

                /// <summary>
                /// Read by the LoadName text band.
                /// </summary>
                public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);
            }
        }
    }
}
