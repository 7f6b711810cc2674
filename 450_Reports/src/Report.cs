// The disclaimer page of the control-panel designer's report (089 CpdReportProvider.CreateResult_Disclaimer): the page's
// headline and the legal disclaimer (RTF) of LoadFeederProperties.Disclaimer.
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Root business object of the page: the headline reads its Name and Bookmark columns and
        /// the disclaimer text reads its Disclaimer child. InitializeComponent creates it before
        /// anything else.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// CreatePage must run first because AddBand places bands on the page it creates. Bands
        /// stack in call order: header 0 to 1.2 cm, footer 1.2 to 1.8, headline 1.8 to 2.4,
        /// disclaimer 2.4 to 4.4 at design time. The lambdas read LoadFeederProperties only when
        /// the texts are evaluated.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFeederProperties = new LoadFeederPropertiesBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => this.LoadFeederProperties.Name, () => this.LoadFeederProperties.Bookmark);
            this.AddRichText("Disclaimer", () => this.LoadFeederProperties.Disclaimer.RtfText);
            this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
        }

        public class LoadFeederPropertiesBusinessObject : StiBusinessObject
        {
            public DisclaimerBusinessObject Disclaimer;

            public LoadFeederPropertiesBusinessObject() : base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null)
            {
                this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string)) });
                // Kept in a field for the typed RtfText access, and added as a child so that it
                // sits under LoadFeederProperties in the dictionary.
                this.Disclaimer = new DisclaimerBusinessObject();
                this.BusinessObjects.Add(this.Disclaimer);
            }

            public virtual string Name => (string)StiReport.ChangeType(this["Name"], typeof(string), true);

            public virtual string Bookmark => (string)StiReport.ChangeType(this["Bookmark"], typeof(string), true);

            public class DisclaimerBusinessObject : StiBusinessObject
            {
                public DisclaimerBusinessObject() : base("", "Disclaimer", "Disclaimer", "2c03a4b8368340b6a6a5f0961cfbb0ed", null)
                {
                    this.Columns.AddRange(new[] { new StiDataColumn("Name", "Name", "Name", typeof(string)), new StiDataColumn("RtfText", "RtfText", "RtfText", typeof(string)) });
                }

                /// <summary>
                /// The RTF source that AddRichText turns into the rich text's value.
                /// </summary>
                public virtual string RtfText => (string)StiReport.ChangeType(this["RtfText"], typeof(string), true);
            }
        }
    }
}
