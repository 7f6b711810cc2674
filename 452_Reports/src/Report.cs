// The infeed settings page of the control-panel designer's report (089 CpdReportProvider.AddInfeedSettings): the page's
// headline and the settings table of LoadFeederProperties.Infeed.
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Root business object of the infeed settings page. Its Infeed child carries the settings
        /// table.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The table is read here at once, not inside a lambda, so LoadFeederProperties must
        /// already be constructed. AddTable takes the header text from the table's SettingsName
        /// column and builds a data band over its Rows child with two columns. Each column is 17.8
        /// / 2 = 8.9 cm wide, at x = 0 and x = 8.9.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            var table = this.LoadFeederProperties.Infeed.InfeedSettingsTable;
            this.AddTable("InfeedSettings", table, "SettingsName", table.BusinessObjects["Rows"], "Value1", "Value2");
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public class LoadFeederPropertiesBusinessObject : StiBusinessObject
        {
            public InfeedBusinessObject Infeed;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                this.Infeed = new InfeedBusinessObject();
                this.BusinessObjects.Add(this.Infeed);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);

            public class InfeedBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// As a field initializer this runs before the constructor body, so the table
                /// exists when it is added as a child. Table gives it a SettingsName column and a
                /// Rows child with Value1 to Value4, of which this page shows the first two.
                /// </summary>
                public StiBusinessObject InfeedSettingsTable = Table("InfeedSettingsTable", "4d94f6428259444bad3f68f1738bf9ca", "b9692b77ad66309c2be3652759da5ac3");

                public InfeedBusinessObject() : base("", "Infeed", "Infeed", "515d4bb059a74a85805f815070a1a6ec", null)
                {
                    this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("InfeedSettingsSectionName", "InfeedSettingsSectionName", "InfeedSettingsSectionName", typeof(string)) });
                    // Makes the table a child of Infeed, so that it is part of the tree registered
                    // in the dictionary.
                    this.BusinessObjects.Add(this.InfeedSettingsTable);
                }
            }
        }
    }
}
