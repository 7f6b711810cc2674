// The single-line diagram page of the control-panel designer's report (089 CpdReportProvider.CreateResultReportObjects):
// the page's headline, the section's name and the rendered diagram of LoadFeederProperties.FeederProperties.
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Root business object of the single-line diagram page.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// At design time the headline band spans 1.8 to 2.4 cm, the section name 2.4 to 3.0, and
        /// the 20 cm diagram band 3.0 to 23.0. All of them sit below the 1.8 cm taken by the page
        /// header and footer bands. The image reads FeederProperties.SLD by data column path; the
        /// section name goes through the typed property.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            this.AddText("SectionName", () => this.LoadFeederProperties.FeederProperties.SingleLineDiagramSectionName);
            this.AddImage("SLD", "LoadFeederProperties.FeederProperties.SLD", 20D);
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public class LoadFeederPropertiesBusinessObject : StiBusinessObject
        {
            public FeederPropertiesBusinessObject FeederProperties;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                // Must be created in the constructor because InitializeComponent's lambda
                // dereferences FeederProperties when the text is evaluated.
                this.FeederProperties = new FeederPropertiesBusinessObject();
                this.BusinessObjects.Add(this.FeederProperties);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);

            public class FeederPropertiesBusinessObject : StiBusinessObject
            {
                public FeederPropertiesBusinessObject() : base("", "FeederProperties", "FeederProperties", "3ef50c87f24148e2b95f68ef1a8e56fc", null)
                {
                    // SLD is a byte[] column that only the image component reads, through its
                    // path, so it has no typed accessor. SingleLineDiagramSectionName is read
                    // through the property below.
                    this.Columns.AddRange(new[] { new StiDataColumn("SLD", "SLD", "SLD", typeof(byte[])),
                        new StiDataColumn("SingleLineDiagramSectionName", "SingleLineDiagramSectionName", "SingleLineDiagramSectionName", typeof(string)) });
                }

                /// <summary>
                /// Converted to string with StiReport.ChangeType, like the other typed accessors.
                /// </summary>
                public virtual string SingleLineDiagramSectionName => (string)StiReport.ChangeType(this["SingleLineDiagramSectionName"], typeof(string), true);
            }
        }
    }
}
