// The infeed page of the control-panel designer's report (089 CpdReportProvider.AddInfeed, and AddLoadGroups for a load
// group's simplified view): the page's headline and the rendered infeed view of LoadFeederProperties.Infeed.
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Root business object of the infeed page. Its Infeed child holds the image column that
        /// AddImage binds by path.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The image band is 12 cm tall across the 17.8 cm content width and starts at 2.4 cm,
        /// below the header, footer and headline bands. Its data column path,
        /// LoadFeederProperties.Infeed.InfeedImg, names the objects by the names given to their
        /// constructors, so renaming one breaks that path.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            this.AddImage("Infeed", "LoadFeederProperties.Infeed.InfeedImg", 12D);
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public class LoadFeederPropertiesBusinessObject : StiBusinessObject
        {
            public InfeedBusinessObject Infeed;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                // Added as a child so that the image path can reach it through
                // LoadFeederProperties.
                this.Infeed = new InfeedBusinessObject();
                this.BusinessObjects.Add(this.Infeed);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);

            public class InfeedBusinessObject : StiBusinessObject
            {
                public InfeedBusinessObject() : base("", "Infeed", "Infeed", "515d4bb059a74a85805f815070a1a6ec", null)
                {
                    // InfeedImg is typed object, unlike the byte[] image columns of the other
                    // pages. It has no typed accessor because only the image component reads it,
                    // through its data column path.
                    this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("InfeedSectionName", "InfeedSectionName", "InfeedSectionName", typeof(string)),
                        new StiDataColumn("InfeedImg", "InfeedImg", "InfeedImg", typeof(object)) });
                }
            }
        }
    }
}
