// The title page in front of a print (016 PrintingHelper.AddTitle), loaded from
// <data>/Printing/Templates/TitlePageTemplate.dll. No part of the first commit holds it: written from its print data
// (016 TitlePrintData, registered as TitlePrintData): the title image over the page, the logo, title and subtitle, and
// the export date.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Reports
{
    /// <summary>
    /// A single page with no bands: the images and texts sit at fixed positions directly on the
    /// page, so nothing repeats or grows into other components.
    /// </summary>
    public class Report : Stimulsoft.Report.StiReport
    {
        public StiPage Page1;
        public StiImage Image1;
        public StiImage Image2;
        public StiText Text1;
        public StiText Text2;
        public StiText Text14;
        public TitlePrintDataBusinessObject TitlePrintData;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The bookmark reads the same TitleText as the value below, but with false as the last
        /// ToString argument instead of true.
        /// </summary>
        public void Text1__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.TitlePrintData.TitleText, false);
        }

        public void Text1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.TitlePrintData.TitleText, true);
        }

        public void Text2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.TitlePrintData.SubTitleText, true);
        }

        /// <summary>
        /// Only sets the tag to ExportDate before printing; no column of TitlePrintData is read.
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }

        /// <summary>
        /// Image1 covers the whole printable area: 21 − 1.6 − 1.6 = 17.8 cm wide and 29.7 − 1.6 −
        /// 1.2 = 26.9 cm high, with AspectRatio keeping the picture's proportions. The title spans
        /// 18 to 19.4 cm and the subtitle starts 0.2 cm lower at 19.6 cm. The date ends at 26.3 +
        /// 0.4 = 26.7 cm, inside the 26.9 cm.
        /// </summary>
        private void InitializeComponent()
        {
            this.TitlePrintData = new TitlePrintDataBusinessObject();
            this.NeedsCompiling = false;
            this.ReportAlias = "Report";
            this.ReportName = "Report";
            this.ReportUnit = StiReportUnitType.Centimeters;

            this.Page1 = new StiPage { Name = "Page1", Report = this, PageWidth = 21D, PageHeight = 29.7D, Margins = new StiMargins(1.6, 1.6, 1.6, 1.2) };
            this.Image1 = new StiImage { Name = "Image1", ClientRectangle = new RectangleD(0, 0, 17.8D, 26.9D), DataColumn = "TitlePrintData.BackgroundImageBytes", Stretch = true, AspectRatio = true };
            this.Image2 = new StiImage { Name = "Image2", ClientRectangle = new RectangleD(14.2D, 0.3D, 3.6D, 0.6D), DataColumn = "TitlePrintData.HeaderLogoBytes", Stretch = true };
            this.Text1 = new StiText { Name = "Text1", ClientRectangle = new RectangleD(0, 18D, 17.8D, 1.4D), CanGrow = true };
            this.Text1.GetBookmark += new StiValueEventHandler(this.Text1__GetBookmark);
            this.Text1.GetValue += new StiGetValueEventHandler(this.Text1__GetValue);
            this.Text2 = new StiText { Name = "Text2", ClientRectangle = new RectangleD(0, 19.6D, 17.8D, 1D), CanGrow = true };
            this.Text2.GetValue += new StiGetValueEventHandler(this.Text2__GetValue);
            this.Text14 = new StiText { Name = "Text14", ClientRectangle = new RectangleD(0, 26.3D, 17.8D, 0.4D) };
            this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);

            this.Page1.Components.AddRange(new StiComponent[] { this.Image1, this.Image2, this.Text1, this.Text2, this.Text14 });
            foreach (StiComponent component in this.Page1.GetComponents())
            {
                component.Page = this.Page1;
                component.Report = this;
            }
            this.Pages.Add(this.Page1);

            this.Dictionary.BusinessObjects.Add(this.TitlePrintData);
        }

        /// <summary>
        /// There are two byte-array columns for the background image and the logo, and two string
        /// columns for the title texts. Image1, Image2, Text1 and Text2 bind to them by these
        /// column names.
        /// </summary>
        public class TitlePrintDataBusinessObject : StiBusinessObject
        {
            public TitlePrintDataBusinessObject() :
                    base("TitlePrintData", "TitlePrintData", "TitlePrintData", "55661ce624444259ba6d433499706888", null)
            {
                this.Columns.AddRange(new StiDataColumn[] {
                        new StiDataColumn("BackgroundImageBytes", "BackgroundImageBytes", "BackgroundImageBytes", typeof(byte[]), null),
                        new StiDataColumn("TitleText", "TitleText", "TitleText", typeof(string), null),
                        new StiDataColumn("SubTitleText", "SubTitleText", "SubTitleText", typeof(string), null),
                        new StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null)});
            }

            /// <summary>
            /// Each property converts its raw column value with ChangeType to the column type
            /// before the cast.
            /// </summary>
            public virtual byte[] BackgroundImageBytes => (byte[])StiReport.ChangeType(this["BackgroundImageBytes"], typeof(byte[]), true);
            public virtual string TitleText => (string)StiReport.ChangeType(this["TitleText"], typeof(string), true);
            public virtual string SubTitleText => (string)StiReport.ChangeType(this["SubTitleText"], typeof(string), true);
            public virtual byte[] HeaderLogoBytes => (byte[])StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);
        }
    }
}
