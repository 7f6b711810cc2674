// The disclaimer page that ends every print (016 TstReport.CreateDisclaimerReport, PrintingHelper.AddDisclaimer), loaded
// from <data>/Printing/Templates/DisclaimerPrintData.dll. No part of the first commit holds it: written from its print
// data (019 DisclaimerPrintObject, registered as DisclaimerPrintData, and the logo as LogoData) and laid out like the
// shell's other templates (266): page name and logo in the page header, the six texts one below the other, the export
// date in the page footer.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Reports
{
    /// <summary>
    /// A Stimulsoft report built entirely in code: InitializeComponent creates the page, bands and
    /// texts, and NeedsCompiling is false. Its data come only through the two business objects that
    /// are added to its dictionary.
    /// </summary>
    public class Report : Stimulsoft.Report.StiReport
    {
        public StiPage Page1;
        public StiPageHeaderBand PageHeaderBand1;
        public StiText Text12;
        public StiImage Image2;
        public StiPageFooterBand PageFooterBand2;
        public StiText Text14;
        public StiReportTitleBand ReportTitleBand1;
        public StiText Text1;
        public StiText Text2;
        public StiText Text3;
        public StiText Text4;
        public StiText Text5;
        public StiText Text6;
        /// <summary>
        /// These are created at the start of InitializeComponent; the GetValue and GetBookmark
        /// handlers read the current column values through these fields.
        /// </summary>
        public LogoDataBusinessObject LogoData;
        public DisclaimerPrintDataBusinessObject DisclaimerPrintData;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Text12 and Text14 take nothing from the business objects: BeforePrint only sets their
        /// tag to PageName or ExportDate just before each print.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }

        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }

        /// <summary>
        /// This takes the same Text1 value as the handler below, but passes false as the last
        /// argument to ToString, whereas every value handler passes true.
        /// </summary>
        public void Text1__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DisclaimerPrintData.Text1, false);
        }

        /// <summary>
        /// Each TextN component shows column TextN of DisclaimerPrintData, read at print time;
        /// component, handler and column must keep the same number.
        /// </summary>
        public void Text1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DisclaimerPrintData.Text1, true);
        }

        public void Text2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DisclaimerPrintData.Text2, true);
        }

        public void Text3__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DisclaimerPrintData.Text3, true);
        }

        public void Text4__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DisclaimerPrintData.Text4, true);
        }

        public void Text5__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DisclaimerPrintData.Text5, true);
        }

        public void Text6__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DisclaimerPrintData.Text6, true);
        }

        /// <summary>
        /// The business objects are created before anything else, and the loop sets Page and Report
        /// on every component before the page and the dictionary entries are added. Widths follow
        /// from the page: 21 cm minus 1.6 cm left and right margins leaves 17.8 cm, the width of
        /// every band. The logo runs from 14.2 cm plus 3.6 cm to the same 17.8 cm right edge. In
        /// the title band, six 1 cm texts at 0 to 5 cm fill its 6 cm height.
        /// </summary>
        private void InitializeComponent()
        {
            this.LogoData = new LogoDataBusinessObject();
            this.DisclaimerPrintData = new DisclaimerPrintDataBusinessObject();
            this.NeedsCompiling = false;
            this.ReportAlias = "Report";
            this.ReportName = "Report";
            this.ReportUnit = StiReportUnitType.Centimeters;

            this.Page1 = new StiPage { Name = "Page1", Report = this, PageWidth = 21D, PageHeight = 29.7D, Margins = new StiMargins(1.6, 1.6, 1.6, 1.2) };

            this.PageHeaderBand1 = new StiPageHeaderBand { Name = "PageHeaderBand1", ClientRectangle = new RectangleD(0, 0.4D, 17.8D, 1.2D) };
            this.Text12 = new StiText { Name = "Text12", ClientRectangle = new RectangleD(0, 0.45D, 14D, 0.4D) };
            this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
            this.Image2 = new StiImage { Name = "Image2", ClientRectangle = new RectangleD(14.2D, 0.3D, 3.6D, 0.6D), DataColumn = "LogoData.Logo", Stretch = true };
            this.PageHeaderBand1.Components.AddRange(new StiComponent[] { this.Text12, this.Image2 });

            this.PageFooterBand2 = new StiPageFooterBand { Name = "PageFooterBand2", ClientRectangle = new RectangleD(0, 27.3D, 17.8D, 0.6D) };
            this.Text14 = new StiText { Name = "Text14", ClientRectangle = new RectangleD(0, 0.1D, 17.8D, 0.4D), HorAlignment = StiTextHorAlignment.Right };
            this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);
            this.PageFooterBand2.Components.Add(this.Text14);

            // One text under the other; each grows with its paragraph and pushes the ones below it down.
            this.ReportTitleBand1 = new StiReportTitleBand { Name = "ReportTitleBand1", ClientRectangle = new RectangleD(0, 2.4D, 17.8D, 6D), CanGrow = true };
            this.Text1 = new StiText { Name = "Text1", ClientRectangle = new RectangleD(0, 0, 17.8D, 1D), CanGrow = true };
            this.Text1.GetBookmark += new StiValueEventHandler(this.Text1__GetBookmark);
            this.Text1.GetValue += new StiGetValueEventHandler(this.Text1__GetValue);
            this.Text2 = new StiText { Name = "Text2", ClientRectangle = new RectangleD(0, 1D, 17.8D, 1D), CanGrow = true };
            this.Text2.GetValue += new StiGetValueEventHandler(this.Text2__GetValue);
            this.Text3 = new StiText { Name = "Text3", ClientRectangle = new RectangleD(0, 2D, 17.8D, 1D), CanGrow = true };
            this.Text3.GetValue += new StiGetValueEventHandler(this.Text3__GetValue);
            this.Text4 = new StiText { Name = "Text4", ClientRectangle = new RectangleD(0, 3D, 17.8D, 1D), CanGrow = true };
            this.Text4.GetValue += new StiGetValueEventHandler(this.Text4__GetValue);
            this.Text5 = new StiText { Name = "Text5", ClientRectangle = new RectangleD(0, 4D, 17.8D, 1D), CanGrow = true };
            this.Text5.GetValue += new StiGetValueEventHandler(this.Text5__GetValue);
            this.Text6 = new StiText { Name = "Text6", ClientRectangle = new RectangleD(0, 5D, 17.8D, 1D), CanGrow = true };
            this.Text6.GetValue += new StiGetValueEventHandler(this.Text6__GetValue);
            this.ReportTitleBand1.Components.AddRange(new StiComponent[] { this.Text1, this.Text2, this.Text3, this.Text4, this.Text5, this.Text6 });

            this.Page1.Components.AddRange(new StiComponent[] { this.PageHeaderBand1, this.PageFooterBand2, this.ReportTitleBand1 });
            foreach (StiComponent component in this.Page1.GetComponents())
            {
                component.Page = this.Page1;
                component.Report = this;
            }
            this.Pages.Add(this.Page1);

            this.Dictionary.BusinessObjects.Add(this.LogoData);
            this.Dictionary.BusinessObjects.Add(this.DisclaimerPrintData);
        }

        /// <summary>
        /// Its single byte-array column, Logo, is the one Image2 binds to through the DataColumn
        /// LogoData.Logo.
        /// </summary>
        public class LogoDataBusinessObject : StiBusinessObject
        {
            public LogoDataBusinessObject() :
                    base("LogoData", "LogoData", "LogoData", "0bb5f119ab574e0faa87b121d3138747", null)
            {
                this.Columns.Add(new StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null));
            }

            /// <summary>
            /// ChangeType converts the raw column value to byte[] before the cast.
            /// </summary>
            public virtual byte[] Logo => (byte[])StiReport.ChangeType(this["Logo"], typeof(byte[]), true);
        }

        /// <summary>
        /// There is one string column for each of the six text components; adding a text needs a
        /// column here, a property below, a component and a GetValue handler.
        /// </summary>
        public class DisclaimerPrintDataBusinessObject : StiBusinessObject
        {
            public DisclaimerPrintDataBusinessObject() :
                    base("DisclaimerPrintData", "DisclaimerPrintData", "DisclaimerPrintData", "51e8465ed9604400be3898de3713cb06", null)
            {
                this.Columns.AddRange(new StiDataColumn[] {
                        new StiDataColumn("Text1", "Text1", "Text1", typeof(string), null),
                        new StiDataColumn("Text2", "Text2", "Text2", typeof(string), null),
                        new StiDataColumn("Text3", "Text3", "Text3", typeof(string), null),
                        new StiDataColumn("Text4", "Text4", "Text4", typeof(string), null),
                        new StiDataColumn("Text5", "Text5", "Text5", typeof(string), null),
                        new StiDataColumn("Text6", "Text6", "Text6", typeof(string), null)});
            }

            /// <summary>
            /// Each property converts its raw column value with ChangeType to string, then casts
            /// it.
            /// </summary>
            public virtual string Text1 => (string)StiReport.ChangeType(this["Text1"], typeof(string), true);
            public virtual string Text2 => (string)StiReport.ChangeType(this["Text2"], typeof(string), true);
            public virtual string Text3 => (string)StiReport.ChangeType(this["Text3"], typeof(string), true);
            public virtual string Text4 => (string)StiReport.ChangeType(this["Text4"], typeof(string), true);
            public virtual string Text5 => (string)StiReport.ChangeType(this["Text5"], typeof(string), true);
            public virtual string Text6 => (string)StiReport.ChangeType(this["Text6"], typeof(string), true);
        }
    }
}
