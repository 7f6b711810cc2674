// The information page of the control-panel designer's report (089 CpdReportProvider.CreateResultReportObjects, when the
// feeder has an information text): the page's headline and the heading and RTF text of LoadFeederProperties.Infobox.
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Root business object of the information page. Its Infobox child holds the heading and
        /// the RTF text.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The Infobox name goes into a 0.6 cm text band. The RTF text goes into a rich-text band
        /// that starts 2 cm tall and is set to grow with its content. The RTF band is added second,
        /// so it sits under the heading, from 3.0 cm at design time.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            this.AddText("InfoboxName", () => this.LoadFeederProperties.Infobox.Name);
            this.AddRichText("Infobox", () => this.LoadFeederProperties.Infobox.RtfText);
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public class LoadFeederPropertiesBusinessObject : StiBusinessObject
        {
            public InfoboxBusinessObject Infobox;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                // Created before InitializeComponent's lambdas can reach it through
                // LoadFeederProperties.Infobox.
                this.Infobox = new InfoboxBusinessObject();
                this.BusinessObjects.Add(this.Infobox);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);

            public class InfoboxBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// Has no child objects: the page reads only these two columns, through the typed
                /// properties below.
                /// </summary>
                public InfoboxBusinessObject() : base("", "Infobox", "Infobox", "dfff8700e436490ca3addcfa6eff0183", null)
                {
                    this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("RtfText", "RtfText", "RtfText", typeof(string)) });
                }

                public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

                /// <summary>
                /// Passed as the rich text's value by AddRichText.
                /// </summary>
                public virtual string RtfText => (string)StiReport.ChangeType(this["RtfText"], typeof(string), true);
            }
        }
    }
}
