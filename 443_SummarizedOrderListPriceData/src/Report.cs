// The summarized order list with prices that a mall member prints (016 OrderListPrintProvider, neither grouped by
// device nor hierarchically), loaded from <data>/Printing/Templates/SummarizedOrderListPriceData.dll. No part of the
// first commit holds it: written from its print data (019 SummarizedPrintObject, registered as
// SummarizedOrderListPriceData) and laid out like the non-member's list (266) with the list price column, the total
// and the price footnote.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Reports
{
    /// <summary>
    /// Builds its whole layout in code and fills every text through event handlers that read one
    /// business object; InitializeComponent sets NeedsCompiling to false, so the engine runs this
    /// class as it is.
    /// </summary>
    public class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Landscape 29.7 by 21 cm; with 1.6 cm left and right margins the printable width is 29.7
        /// - 1.6 - 1.6 = 26.5, the width given to every band.
        /// </summary>
        public StiPage Page1;
        public StiPageHeaderBand PageHeaderBand1;
        public StiText Text12;
        public StiImage Image2;
        public StiPageFooterBand PageFooterBand2;
        public StiText Text118;
        public StiText Text14;
        public StiReportTitleBand ReportTitleBand1;
        public StiText Text80;
        /// <summary>
        /// PrintOnAllPages repeats it on each page. Its five cells share left edges and widths with
        /// the five cells of DataBand1, 4.5 + 14 + 2.5 + 2 + 3.5 = 26.5, so each caption sits over
        /// its column; change both bands together.
        /// </summary>
        public StiHeaderBand HeaderBand1;
        public StiText Text81;
        public StiText Text82;
        public StiText Text83;
        public StiText Text84;
        public StiText Text85;
        /// <summary>
        /// Prints once per row of PrintObjects, found through that object's Guid. Its cells have
        /// CanGrow set, so a long description makes the row taller instead of being cut.
        /// </summary>
        public StiDataBand DataBand1;
        public StiText Text87;
        public StiText Text88;
        public StiText Text89;
        public StiText Text90;
        public StiText Text91;
        /// <summary>
        /// Text93 starts at 18.5 and is 4.5 wide, spanning the quantity and single parts columns,
        /// and Text94 takes the price column's place, so the total lines up under the list prices.
        /// </summary>
        public StiFooterBand FooterBand1;
        public StiText Text93;
        public StiText Text94;
        public StiText Text95;
        /// <summary>
        /// Image2 reads the logo through the DataColumn path
        /// SummarizedOrderListPriceData.HeaderLogoBytes, so the name this object gets in its
        /// constructor must stay in step with that path.
        /// </summary>
        public SummarizedOrderListPriceDataBusinessObject SummarizedOrderListPriceData;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Text12, Text118 and Text14 have no GetValue handler; the report gives them only a tag,
        /// set again each time the text is about to print.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }

        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text118.TagValue = "Page";
        }

        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }

        /// <summary>
        /// Bookmark and printed title both come from HeaderText, so the title is also the bookmark
        /// entry; the two calls differ only in ToString's last argument.
        /// </summary>
        public void Text80__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.HeaderText, false);
        }

        public void Text80__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.HeaderText, true);
        }

        public void Text80_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text80.TagValue = "Header";
        }

        /// <summary>
        /// Each header cell reads one string column of the top-level object, the same on every page
        /// it repeats on.
        /// </summary>
        public void Text81__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.ArticleNumberHeader, true);
        }

        public void Text82__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.DescriptionHeader, true);
        }

        public void Text83__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.QuantityHeader, true);
        }

        public void Text84__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.SinglePartsHeader, true);
        }

        public void Text85__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.ListPriceHeader, true);
        }

        /// <summary>
        /// Row cells read PrintObjects, whose properties return the values of the row DataBand1 is
        /// printing.
        /// </summary>
        public void Text87__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.PrintObjects.ArticleNumber, true);
        }

        public void Text88__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.PrintObjects.Description, true);
        }

        public void Text89__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.PrintObjects.Quantity, true);
        }

        public void Text90__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.PrintObjects.SingleParts, true);
        }

        /// <summary>
        /// ListPrice is a string printed as delivered, right-aligned; nothing here parses or adds
        /// the prices.
        /// </summary>
        public void Text91__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.PrintObjects.ListPrice, true);
        }

        public void Text93__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.TotalPriceHeader, true);
        }

        /// <summary>
        /// SumPrice arrives as ready text; the report does not compute it from the rows' ListPrice
        /// values.
        /// </summary>
        public void Text94__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.SumPrice, true);
        }

        public void Text95__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListPriceData.PriceFootNote, true);
        }

        /// <summary>
        /// Order matters: the business object is created before DataBand1, which takes
        /// PrintObjects.Guid; the bands go into Page1, then the loop gives every nested component
        /// its Page and Report, since only Page1 was given the report; last, the object is added to
        /// the dictionary, where band Guids and DataColumn paths are looked up.
        /// </summary>
        private void InitializeComponent()
        {
            this.SummarizedOrderListPriceData = new SummarizedOrderListPriceDataBusinessObject();
            this.NeedsCompiling = false;
            this.ReportAlias = "Report";
            this.ReportName = "Report";
            this.ReportUnit = StiReportUnitType.Centimeters;

            this.Page1 = new StiPage { Name = "Page1", Report = this, Orientation = StiPageOrientation.Landscape, PageWidth = 29.7D, PageHeight = 21D, Margins = new StiMargins(1.6, 1.6, 1.6, 1.2) };

            this.PageHeaderBand1 = new StiPageHeaderBand { Name = "PageHeaderBand1", ClientRectangle = new RectangleD(0, 0.4D, 26.5D, 1.2D) };
            this.Text12 = new StiText { Name = "Text12", ClientRectangle = new RectangleD(0, 0.45D, 14D, 0.4D) };
            this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
            this.Image2 = new StiImage { Name = "Image2", ClientRectangle = new RectangleD(22.9D, 0.3D, 3.6D, 0.6D), DataColumn = "SummarizedOrderListPriceData.HeaderLogoBytes", Stretch = true };
            this.PageHeaderBand1.Components.AddRange(new StiComponent[] { this.Text12, this.Image2 });

            this.PageFooterBand2 = new StiPageFooterBand { Name = "PageFooterBand2", ClientRectangle = new RectangleD(0, 18.6D, 26.5D, 0.6D) };
            this.Text118 = new StiText { Name = "Text118", ClientRectangle = new RectangleD(0, 0.1D, 13D, 0.4D) };
            this.Text118.BeforePrint += new System.EventHandler(this.Text118_BeforePrint);
            this.Text14 = new StiText { Name = "Text14", ClientRectangle = new RectangleD(13.5D, 0.1D, 13D, 0.4D), HorAlignment = StiTextHorAlignment.Right };
            this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);
            this.PageFooterBand2.Components.AddRange(new StiComponent[] { this.Text118, this.Text14 });

            this.ReportTitleBand1 = new StiReportTitleBand { Name = "ReportTitleBand1", ClientRectangle = new RectangleD(0, 2.4D, 26.5D, 1.2D) };
            this.Text80 = new StiText { Name = "Text80", ClientRectangle = new RectangleD(0, 0.2D, 26.5D, 0.8D) };
            this.Text80.BeforePrint += new System.EventHandler(this.Text80_BeforePrint);
            this.Text80.GetBookmark += new StiValueEventHandler(this.Text80__GetBookmark);
            this.Text80.GetValue += new StiGetValueEventHandler(this.Text80__GetValue);
            this.ReportTitleBand1.Components.Add(this.Text80);

            // The columns of the header and of the rows: article number, description, quantity, single parts, list price.
            this.HeaderBand1 = new StiHeaderBand { Name = "HeaderBand1", ClientRectangle = new RectangleD(0, 4.4D, 26.5D, 0.6D), PrintOnAllPages = true };
            this.Text81 = new StiText { Name = "Text81", ClientRectangle = new RectangleD(0, 0, 4.5D, 0.6D) };
            this.Text81.GetValue += new StiGetValueEventHandler(this.Text81__GetValue);
            this.Text82 = new StiText { Name = "Text82", ClientRectangle = new RectangleD(4.5D, 0, 14D, 0.6D) };
            this.Text82.GetValue += new StiGetValueEventHandler(this.Text82__GetValue);
            this.Text83 = new StiText { Name = "Text83", ClientRectangle = new RectangleD(18.5D, 0, 2.5D, 0.6D) };
            this.Text83.GetValue += new StiGetValueEventHandler(this.Text83__GetValue);
            this.Text84 = new StiText { Name = "Text84", ClientRectangle = new RectangleD(21D, 0, 2D, 0.6D) };
            this.Text84.GetValue += new StiGetValueEventHandler(this.Text84__GetValue);
            this.Text85 = new StiText { Name = "Text85", ClientRectangle = new RectangleD(23D, 0, 3.5D, 0.6D), HorAlignment = StiTextHorAlignment.Right };
            this.Text85.GetValue += new StiGetValueEventHandler(this.Text85__GetValue);
            this.HeaderBand1.Components.AddRange(new StiComponent[] { this.Text81, this.Text82, this.Text83, this.Text84, this.Text85 });

            this.DataBand1 = new StiDataBand { Name = "DataBand1", ClientRectangle = new RectangleD(0, 5.8D, 26.5D, 0.6D), BusinessObjectGuid = this.SummarizedOrderListPriceData.PrintObjects.Guid };
            this.Text87 = new StiText { Name = "Text87", ClientRectangle = new RectangleD(0, 0, 4.5D, 0.6D), CanGrow = true };
            this.Text87.GetValue += new StiGetValueEventHandler(this.Text87__GetValue);
            this.Text88 = new StiText { Name = "Text88", ClientRectangle = new RectangleD(4.5D, 0, 14D, 0.6D), CanGrow = true };
            this.Text88.GetValue += new StiGetValueEventHandler(this.Text88__GetValue);
            this.Text89 = new StiText { Name = "Text89", ClientRectangle = new RectangleD(18.5D, 0, 2.5D, 0.6D), CanGrow = true };
            this.Text89.GetValue += new StiGetValueEventHandler(this.Text89__GetValue);
            this.Text90 = new StiText { Name = "Text90", ClientRectangle = new RectangleD(21D, 0, 2D, 0.6D), CanGrow = true };
            this.Text90.GetValue += new StiGetValueEventHandler(this.Text90__GetValue);
            this.Text91 = new StiText { Name = "Text91", ClientRectangle = new RectangleD(23D, 0, 3.5D, 0.6D), CanGrow = true, HorAlignment = StiTextHorAlignment.Right };
            this.Text91.GetValue += new StiGetValueEventHandler(this.Text91__GetValue);
            this.DataBand1.Components.AddRange(new StiComponent[] { this.Text87, this.Text88, this.Text89, this.Text90, this.Text91 });

            this.FooterBand1 = new StiFooterBand { Name = "FooterBand1", ClientRectangle = new RectangleD(0, 7.2D, 26.5D, 1.4D), CanGrow = true };
            this.Text93 = new StiText { Name = "Text93", ClientRectangle = new RectangleD(18.5D, 0, 4.5D, 0.6D) };
            this.Text93.GetValue += new StiGetValueEventHandler(this.Text93__GetValue);
            this.Text94 = new StiText { Name = "Text94", ClientRectangle = new RectangleD(23D, 0, 3.5D, 0.6D), HorAlignment = StiTextHorAlignment.Right };
            this.Text94.GetValue += new StiGetValueEventHandler(this.Text94__GetValue);
            this.Text95 = new StiText { Name = "Text95", ClientRectangle = new RectangleD(0, 0.8D, 26.5D, 0.6D), CanGrow = true };
            this.Text95.GetValue += new StiGetValueEventHandler(this.Text95__GetValue);
            this.FooterBand1.Components.AddRange(new StiComponent[] { this.Text93, this.Text94, this.Text95 });

            this.Page1.Components.AddRange(new StiComponent[] { this.PageHeaderBand1, this.PageFooterBand2, this.ReportTitleBand1, this.HeaderBand1, this.DataBand1, this.FooterBand1 });
            foreach (StiComponent component in this.Page1.GetComponents())
            {
                component.Page = this.Page1;
                component.Report = this;
            }
            this.Pages.Add(this.Page1);

            this.Dictionary.BusinessObjects.Add(this.SummarizedOrderListPriceData);
        }

        /// <summary>
        /// One record of captions, title, total, footnote and logo bytes, plus the nested
        /// PrintObjects list holding the rows.
        /// </summary>
        public class SummarizedOrderListPriceDataBusinessObject : StiBusinessObject
        {
            /// <summary>
            /// Every column is declared as a string except HeaderLogoBytes, a byte array.
            /// </summary>
            public SummarizedOrderListPriceDataBusinessObject() :
                    base("SummarizedOrderListPriceData", "SummarizedOrderListPriceData", "SummarizedOrderListPriceData", "b75225b84d3d4947bf4bd9a12cacec33", null)
            {
                this.Columns.AddRange(new StiDataColumn[] {
                        new StiDataColumn("ArticleNumberHeader", "ArticleNumberHeader", "ArticleNumberHeader", typeof(string), null),
                        new StiDataColumn("DescriptionHeader", "DescriptionHeader", "DescriptionHeader", typeof(string), null),
                        new StiDataColumn("QuantityHeader", "QuantityHeader", "QuantityHeader", typeof(string), null),
                        new StiDataColumn("SinglePartsHeader", "SinglePartsHeader", "SinglePartsHeader", typeof(string), null),
                        new StiDataColumn("ListPriceHeader", "ListPriceHeader", "ListPriceHeader", typeof(string), null),
                        new StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null),
                        new StiDataColumn("TotalPriceHeader", "TotalPriceHeader", "TotalPriceHeader", typeof(string), null),
                        new StiDataColumn("SumPrice", "SumPrice", "SumPrice", typeof(string), null),
                        new StiDataColumn("PriceFootNote", "PriceFootNote", "PriceFootNote", typeof(string), null),
                        new StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null)});
                // Adding PrintObjects as a child makes the rows a nested business object of this
                // one, which DataBand1 binds to by Guid.
                this.BusinessObjects.Add(this.PrintObjects);
            }

            /// <summary>
            /// Each property reads the current value by column name and converts it through
            /// ChangeType; the indexer name must be spelled as in the constructor's column list.
            /// </summary>
            public virtual string ArticleNumberHeader => (string)StiReport.ChangeType(this["ArticleNumberHeader"], typeof(string), true);
            public virtual string DescriptionHeader => (string)StiReport.ChangeType(this["DescriptionHeader"], typeof(string), true);
            public virtual string QuantityHeader => (string)StiReport.ChangeType(this["QuantityHeader"], typeof(string), true);
            public virtual string SinglePartsHeader => (string)StiReport.ChangeType(this["SinglePartsHeader"], typeof(string), true);
            public virtual string ListPriceHeader => (string)StiReport.ChangeType(this["ListPriceHeader"], typeof(string), true);
            public virtual string HeaderText => (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
            public virtual string TotalPriceHeader => (string)StiReport.ChangeType(this["TotalPriceHeader"], typeof(string), true);
            public virtual string SumPrice => (string)StiReport.ChangeType(this["SumPrice"], typeof(string), true);
            public virtual string PriceFootNote => (string)StiReport.ChangeType(this["PriceFootNote"], typeof(string), true);
            /// <summary>
            /// No handler reads this; Image2 takes it through its DataColumn and stretches it into
            /// a 3.6 by 0.6 cm box.
            /// </summary>
            public virtual byte[] HeaderLogoBytes => (byte[])StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);

            /// <summary>The rows of DataBand1, one an ordered article.</summary>
            public PrintObjectsBusinessObject PrintObjects = new PrintObjectsBusinessObject();

            /// <summary>
            /// One ordered article per row; its five string columns feed the five cells of
            /// DataBand1 in order.
            /// </summary>
            public class PrintObjectsBusinessObject : StiBusinessObject
            {
                public PrintObjectsBusinessObject() :
                        base("", "PrintObjects", "PrintObjects", "8c53c745391e4f99a8fdc04c4525953d", null)
                {
                    this.Columns.AddRange(new StiDataColumn[] {
                            new StiDataColumn("ArticleNumber", "ArticleNumber", "ArticleNumber", typeof(string), null),
                            new StiDataColumn("Description", "Description", "Description", typeof(string), null),
                            new StiDataColumn("Quantity", "Quantity", "Quantity", typeof(string), null),
                            new StiDataColumn("SingleParts", "SingleParts", "SingleParts", typeof(string), null),
                            new StiDataColumn("ListPrice", "ListPrice", "ListPrice", typeof(string), null)});
                }

                public virtual string ArticleNumber => (string)StiReport.ChangeType(this["ArticleNumber"], typeof(string), true);
                public virtual string Description => (string)StiReport.ChangeType(this["Description"], typeof(string), true);
                public virtual string Quantity => (string)StiReport.ChangeType(this["Quantity"], typeof(string), true);
                public virtual string SingleParts => (string)StiReport.ChangeType(this["SingleParts"], typeof(string), true);
                public virtual string ListPrice => (string)StiReport.ChangeType(this["ListPrice"], typeof(string), true);
            }
        }
    }
}
