// The index page at the front of a print with chapter and page numbers (016 TstReport.CreateIndexReport), loaded from
// <data>/Printing/Templates/IndexData.dll. No part of the first commit holds it: written from its print data (019
// IndexDataPrintObject, registered as IndexData) and laid out like the shell's other templates (266): page name and logo
// in the page header, one row a chapter (chapter number, title, page; main chapters in bold), the export date in the
// page footer.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Reports
{
    /// <summary>
    /// A Stimulsoft report built in code with NeedsCompiling false. Page header and footer repeat
    /// on every page, while DataBand1 prints one index row for each entry of the child business
    /// object IndexDataObjects.
    /// </summary>
    public class Report : Stimulsoft.Report.StiReport
    {
        public StiPage Page1;
        public StiPageHeaderBand PageHeaderBand1;
        public StiText Text12;
        public StiImage Image2;
        public StiPageFooterBand PageFooterBand2;
        public StiText Text14;
        /// <summary>
        /// It is bound to IndexDataObjects through BusinessObjectGuid in InitializeComponent, not
        /// to the parent IndexData.
        /// </summary>
        public StiDataBand DataBand1;
        public StiText Text1;
        public StiText Text2;
        public StiText Text3;
        public IndexDataBusinessObject IndexData;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Like Text14 below, this only sets the component's tag to a fixed name before printing;
        /// no business-object value is read.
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
        /// These three handlers read the current row of IndexDataObjects, the row that DataBand1 is
        /// printing at that moment.
        /// </summary>
        public void Text1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.IndexData.IndexDataObjects.ChapterNumber, true);
        }

        public void Text2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.IndexData.IndexDataObjects.Chapter, true);
        }

        public void Text3__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.IndexData.IndexDataObjects.PageNum, true);
        }

        /// <summary>
        /// All three cells of a row register this handler as BeforePrint. When the row's
        /// IsMainChapter is true, it applies Arial 10 bold with the permission limited to
        /// FontStyleBold; otherwise the component keeps its own font.
        /// </summary>
        private void MainChapter_Conditions(object sender, System.EventArgs e)
        {
            if (this.IndexData.IndexDataObjects.IsMainChapter)
            {
                StiConditionHelper.ApplyFont(sender, new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold), StiConditionPermissions.FontStyleBold);
            }
        }

        /// <summary>
        /// IndexData must exist before DataBand1 is built, because the band's BusinessObjectGuid
        /// reads IndexData.IndexDataObjects.Guid, and it would throw NullReferenceException if
        /// IndexData were still null. A row is split into number 0 to 2 cm, title 2 to 15.8 cm and
        /// page 15.8 to 17.8 cm, and 2 + 13.8 + 2 adds up to the 17.8 cm band width. Only the title
        /// can grow; the page number is right-aligned.
        /// </summary>
        private void InitializeComponent()
        {
            this.IndexData = new IndexDataBusinessObject();
            this.NeedsCompiling = false;
            this.ReportAlias = "Report";
            this.ReportName = "Report";
            this.ReportUnit = StiReportUnitType.Centimeters;

            this.Page1 = new StiPage { Name = "Page1", Report = this, PageWidth = 21D, PageHeight = 29.7D, Margins = new StiMargins(1.6, 1.6, 1.6, 1.2) };

            this.PageHeaderBand1 = new StiPageHeaderBand { Name = "PageHeaderBand1", ClientRectangle = new RectangleD(0, 0.4D, 17.8D, 1.2D) };
            this.Text12 = new StiText { Name = "Text12", ClientRectangle = new RectangleD(0, 0.45D, 14D, 0.4D) };
            this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
            this.Image2 = new StiImage { Name = "Image2", ClientRectangle = new RectangleD(14.2D, 0.3D, 3.6D, 0.6D), DataColumn = "IndexData.HeaderLogoBytes", Stretch = true };
            this.PageHeaderBand1.Components.AddRange(new StiComponent[] { this.Text12, this.Image2 });

            this.PageFooterBand2 = new StiPageFooterBand { Name = "PageFooterBand2", ClientRectangle = new RectangleD(0, 27.3D, 17.8D, 0.6D) };
            this.Text14 = new StiText { Name = "Text14", ClientRectangle = new RectangleD(0, 0.1D, 17.8D, 0.4D), HorAlignment = StiTextHorAlignment.Right };
            this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);
            this.PageFooterBand2.Components.Add(this.Text14);

            this.DataBand1 = new StiDataBand { Name = "DataBand1", ClientRectangle = new RectangleD(0, 2.4D, 17.8D, 0.6D), BusinessObjectGuid = this.IndexData.IndexDataObjects.Guid };
            this.Text1 = new StiText { Name = "Text1", ClientRectangle = new RectangleD(0, 0, 2D, 0.6D) };
            this.Text1.BeforePrint += new System.EventHandler(this.MainChapter_Conditions);
            this.Text1.GetValue += new StiGetValueEventHandler(this.Text1__GetValue);
            this.Text2 = new StiText { Name = "Text2", ClientRectangle = new RectangleD(2D, 0, 13.8D, 0.6D), CanGrow = true };
            this.Text2.BeforePrint += new System.EventHandler(this.MainChapter_Conditions);
            this.Text2.GetValue += new StiGetValueEventHandler(this.Text2__GetValue);
            this.Text3 = new StiText { Name = "Text3", ClientRectangle = new RectangleD(15.8D, 0, 2D, 0.6D), HorAlignment = StiTextHorAlignment.Right };
            this.Text3.BeforePrint += new System.EventHandler(this.MainChapter_Conditions);
            this.Text3.GetValue += new StiGetValueEventHandler(this.Text3__GetValue);
            this.DataBand1.Components.AddRange(new StiComponent[] { this.Text1, this.Text2, this.Text3 });

            this.Page1.Components.AddRange(new StiComponent[] { this.PageHeaderBand1, this.PageFooterBand2, this.DataBand1 });
            foreach (StiComponent component in this.Page1.GetComponents())
            {
                component.Page = this.Page1;
                component.Report = this;
            }
            this.Pages.Add(this.Page1);

            this.Dictionary.BusinessObjects.Add(this.IndexData);
        }

        /// <summary>
        /// The parent object carries the logo column that Image2 binds to as
        /// IndexData.HeaderLogoBytes, and it holds the row data as a nested child object.
        /// </summary>
        public class IndexDataBusinessObject : StiBusinessObject
        {
            public IndexDataBusinessObject() :
                    base("IndexData", "IndexData", "IndexData", "6f5dd0e2db7f4b7697a3ab7276c41429", null)
            {
                this.Columns.Add(new StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null));
                // The field initializer of IndexDataObjects runs before this constructor body, so
                // the child it registers here is never null.
                this.BusinessObjects.Add(this.IndexDataObjects);
            }

            public virtual byte[] HeaderLogoBytes => (byte[])StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);

            /// <summary>The rows of DataBand1, one an index entry.</summary>
            public IndexDataObjectsBusinessObject IndexDataObjects = new IndexDataObjectsBusinessObject();

            public class IndexDataObjectsBusinessObject : StiBusinessObject
            {
                /// <summary>
                /// The first base argument is an empty string here, whereas the parent passes its
                /// own name.
                /// </summary>
                public IndexDataObjectsBusinessObject() :
                        base("", "IndexDataObjects", "IndexDataObjects", "c29520fba3004ecdbba384c0325ef969", null)
                {
                    this.Columns.AddRange(new StiDataColumn[] {
                            new StiDataColumn("Chapter", "Chapter", "Chapter", typeof(string), null),
                            new StiDataColumn("PageNum", "PageNum", "PageNum", typeof(string), null),
                            new StiDataColumn("IsMainChapter", "IsMainChapter", "IsMainChapter", typeof(bool), null),
                            new StiDataColumn("ChapterNumber", "ChapterNumber", "ChapterNumber", typeof(string), null)});
                }

                public virtual string Chapter => (string)StiReport.ChangeType(this["Chapter"], typeof(string), true);
                public virtual string PageNum => (string)StiReport.ChangeType(this["PageNum"], typeof(string), true);
                /// <summary>
                /// This column is read by MainChapter_Conditions for the bold formatting, not by a
                /// text cell.
                /// </summary>
                public virtual bool IsMainChapter => (bool)StiReport.ChangeType(this["IsMainChapter"], typeof(bool), true);
                public virtual string ChapterNumber => (string)StiReport.ChangeType(this["ChapterNumber"], typeof(string), true);
            }
        }
    }
}
