// The order list grouped as the solution's tree (016 OrderListPrintProvider, grouping "HierachicalGrouping", members and
// non-members alike), loaded from <data>/Printing/Templates/HierarchicalOrderListPrice.dll. No part of the first commit
// holds it: written from its print data (019 HierarchicalOrderListPrintObject, registered as HierarchicalOrderListPrice)
// and laid out like the other order lists (266, 067): its rows are a tree through Id and ParentId, a group row (project,
// device, article container) shows its name and summed price in bold, an article row its article number, description,
// quantity, single parts and list price (empty for non-members); the price footnote closes the list.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Reports
{
    /// <summary>
    /// Same page, header, title and column layout as the summarized list, but the rows come from a
    /// hierarchical band over GroupDataObjects, where each row is either a group or an article, and
    /// the footer carries only the price footnote.
    /// </summary>
    public class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Landscape 29.7 by 21 cm; with 1.6 cm side margins the 26.5 cm band width is the full
        /// printable width.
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
        /// Cell edges match the row cells below: 0, 4.5, 18.5, 21 and 23, widths summing to 26.5.
        /// PrintOnAllPages repeats it on each page.
        /// </summary>
        public StiHeaderBand HeaderBand1;
        public StiText Text81;
        public StiText Text82;
        public StiText Text83;
        public StiText Text84;
        public StiText Text85;
        /// <summary>
        /// Builds a tree from GroupDataObjects by matching each row's ParentId to another row's Id
        /// and shifts each level 0.5 cm right: a row two levels below a root starts 1.0 cm in.
        /// Nothing is summed here; each group row brings its own GroupPrice.
        /// </summary>
        public StiHierarchicalBand HierarchicalBand1;
        public StiText Text87;
        public StiText Text88;
        public StiText Text89;
        public StiText Text90;
        public StiText Text91;
        /// <summary>
        /// Holds only the footnote; unlike the summarized list there is no total line.
        /// </summary>
        public StiFooterBand FooterBand1;
        public StiText Text95;
        /// <summary>
        /// Created first in InitializeComponent, because HierarchicalBand1 takes
        /// GroupDataObjects.Guid from it, and added to the dictionary last; its name is the prefix
        /// of Image2's DataColumn.
        /// </summary>
        public HierarchicalOrderListPriceBusinessObject HierarchicalOrderListPrice;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// These three texts get no value handler, only a tag set each time they are about to
        /// print.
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
        /// Title and bookmark both come from HeaderText; the calls differ only in ToString's last
        /// argument.
        /// </summary>
        public void Text80__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.HeaderText, false);
        }

        public void Text80__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.HeaderText, true);
        }

        public void Text80_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text80.TagValue = "Header";
        }

        /// <summary>
        /// Captions come from the top-level object; the first and last columns also show group
        /// names and group prices, under the article number and list price captions.
        /// </summary>
        public void Text81__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.ArticleNumberHeader, true);
        }

        public void Text82__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.DescriptionHeader, true);
        }

        public void Text83__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.QuantityHeader, true);
        }

        public void Text84__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.SinglePartsHeader, true);
        }

        public void Text85__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.ListPriceHeader, true);
        }

        /// <summary>
        /// A row whose Group is not null prints that name; only when Group is null does the article
        /// number of GroupedObject show. A row with Group Device 1 prints Device 1; one with Group
        /// null and ArticleNumber 123 prints 123.
        /// </summary>
        public void Text87__GetValue(object sender, StiGetValueEventArgs e)
        {
            var row = this.HierarchicalOrderListPrice.GroupDataObjects;
            e.Value = this.ToString(sender, row.Group ?? row.GroupedObject.ArticleNumber, true);
        }

        /// <summary>
        /// Description, quantity and single parts always come from GroupedObject; these three
        /// handlers make no Group check.
        /// </summary>
        public void Text88__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.GroupDataObjects.GroupedObject.Description, true);
        }

        public void Text89__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.GroupDataObjects.GroupedObject.Quantity, true);
        }

        public void Text90__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.GroupDataObjects.GroupedObject.SingleParts, true);
        }

        /// <summary>
        /// Uses the same test as Text87: a non-null Group prints GroupPrice, otherwise the
        /// article's ListPrice. A group row with GroupPrice 250.00 prints 250.00 whatever
        /// GroupedObject holds.
        /// </summary>
        public void Text91__GetValue(object sender, StiGetValueEventArgs e)
        {
            var row = this.HierarchicalOrderListPrice.GroupDataObjects;
            e.Value = this.ToString(sender, row.Group != null ? row.GroupPrice : row.GroupedObject.ListPrice, true);
        }

        /// <summary>
        /// Text95 can grow, so a long footnote makes the footer taller.
        /// </summary>
        public void Text95__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.HierarchicalOrderListPrice.PriceFootNote, true);
        }

        /// <summary>
        /// Shared by Text87 and Text91 through BeforePrint, so sender is whichever of the two is
        /// about to print. On rows with a Group it applies bold Arial 8, passing only the
        /// FontStyleBold permission; this handler changes nothing when Group is null.
        /// </summary>
        private void GroupRow_Conditions(object sender, System.EventArgs e)
        {
            if (this.HierarchicalOrderListPrice.GroupDataObjects.Group != null)
            {
                StiConditionHelper.ApplyFont(sender, new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold), StiConditionPermissions.FontStyleBold);
            }
        }

        /// <summary>
        /// Business object first, since the hierarchical band needs GroupDataObjects.Guid; then
        /// bands into Page1; the loop gives every nested component its Page and Report; the object
        /// goes into the dictionary last. Text87 and Text91 get GroupRow_Conditions besides a value
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.HierarchicalOrderListPrice = new HierarchicalOrderListPriceBusinessObject();
            this.NeedsCompiling = false;
            this.ReportAlias = "Report";
            this.ReportName = "Report";
            this.ReportUnit = StiReportUnitType.Centimeters;

            this.Page1 = new StiPage { Name = "Page1", Report = this, Orientation = StiPageOrientation.Landscape, PageWidth = 29.7D, PageHeight = 21D, Margins = new StiMargins(1.6, 1.6, 1.6, 1.2) };

            this.PageHeaderBand1 = new StiPageHeaderBand { Name = "PageHeaderBand1", ClientRectangle = new RectangleD(0, 0.4D, 26.5D, 1.2D) };
            this.Text12 = new StiText { Name = "Text12", ClientRectangle = new RectangleD(0, 0.45D, 14D, 0.4D) };
            this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
            this.Image2 = new StiImage { Name = "Image2", ClientRectangle = new RectangleD(22.9D, 0.3D, 3.6D, 0.6D), DataColumn = "HierarchicalOrderListPrice.HeaderLogoBytes", Stretch = true };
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

            // The columns of the header and of the rows: group or article number, description, quantity, single parts, price.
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

            // Root rows have no ParentId; each level below is indented.
            this.HierarchicalBand1 = new StiHierarchicalBand
            {
                Name = "HierarchicalBand1", ClientRectangle = new RectangleD(0, 5.8D, 26.5D, 0.6D),
                BusinessObjectGuid = this.HierarchicalOrderListPrice.GroupDataObjects.Guid,
                KeyDataColumn = "Id", MasterKeyDataColumn = "ParentId", ParentValue = "", Indent = 0.5D
            };
            this.Text87 = new StiText { Name = "Text87", ClientRectangle = new RectangleD(0, 0, 4.5D, 0.6D), CanGrow = true };
            this.Text87.BeforePrint += new System.EventHandler(this.GroupRow_Conditions);
            this.Text87.GetValue += new StiGetValueEventHandler(this.Text87__GetValue);
            this.Text88 = new StiText { Name = "Text88", ClientRectangle = new RectangleD(4.5D, 0, 14D, 0.6D), CanGrow = true };
            this.Text88.GetValue += new StiGetValueEventHandler(this.Text88__GetValue);
            this.Text89 = new StiText { Name = "Text89", ClientRectangle = new RectangleD(18.5D, 0, 2.5D, 0.6D), CanGrow = true };
            this.Text89.GetValue += new StiGetValueEventHandler(this.Text89__GetValue);
            this.Text90 = new StiText { Name = "Text90", ClientRectangle = new RectangleD(21D, 0, 2D, 0.6D), CanGrow = true };
            this.Text90.GetValue += new StiGetValueEventHandler(this.Text90__GetValue);
            this.Text91 = new StiText { Name = "Text91", ClientRectangle = new RectangleD(23D, 0, 3.5D, 0.6D), CanGrow = true, HorAlignment = StiTextHorAlignment.Right };
            this.Text91.BeforePrint += new System.EventHandler(this.GroupRow_Conditions);
            this.Text91.GetValue += new StiGetValueEventHandler(this.Text91__GetValue);
            this.HierarchicalBand1.Components.AddRange(new StiComponent[] { this.Text87, this.Text88, this.Text89, this.Text90, this.Text91 });

            this.FooterBand1 = new StiFooterBand { Name = "FooterBand1", ClientRectangle = new RectangleD(0, 7.2D, 26.5D, 0.8D), CanGrow = true };
            this.Text95 = new StiText { Name = "Text95", ClientRectangle = new RectangleD(0, 0.2D, 26.5D, 0.6D), CanGrow = true };
            this.Text95.GetValue += new StiGetValueEventHandler(this.Text95__GetValue);
            this.FooterBand1.Components.Add(this.Text95);

            this.Page1.Components.AddRange(new StiComponent[] { this.PageHeaderBand1, this.PageFooterBand2, this.ReportTitleBand1, this.HeaderBand1, this.HierarchicalBand1, this.FooterBand1 });
            foreach (StiComponent component in this.Page1.GetComponents())
            {
                component.Page = this.Page1;
                component.Report = this;
            }
            this.Pages.Add(this.Page1);

            this.Dictionary.BusinessObjects.Add(this.HierarchicalOrderListPrice);
        }

        /// <summary>
        /// Captions, title, footnote and logo, without the total columns of the summarized list,
        /// plus the nested GroupDataObjects rows.
        /// </summary>
        public class HierarchicalOrderListPriceBusinessObject : StiBusinessObject
        {
            public HierarchicalOrderListPriceBusinessObject() :
                    base("HierarchicalOrderListPrice", "HierarchicalOrderListPrice", "HierarchicalOrderListPrice", "252e17e0871d4bb589949b25327d0b5b", null)
            {
                this.Columns.AddRange(new StiDataColumn[] {
                        new StiDataColumn("ArticleNumberHeader", "ArticleNumberHeader", "ArticleNumberHeader", typeof(string), null),
                        new StiDataColumn("DescriptionHeader", "DescriptionHeader", "DescriptionHeader", typeof(string), null),
                        new StiDataColumn("QuantityHeader", "QuantityHeader", "QuantityHeader", typeof(string), null),
                        new StiDataColumn("SinglePartsHeader", "SinglePartsHeader", "SinglePartsHeader", typeof(string), null),
                        new StiDataColumn("ListPriceHeader", "ListPriceHeader", "ListPriceHeader", typeof(string), null),
                        new StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null),
                        new StiDataColumn("PriceFootNote", "PriceFootNote", "PriceFootNote", typeof(string), null),
                        new StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null)});
                // Makes the rows a child business object, which the hierarchical band binds to by
                // Guid.
                this.BusinessObjects.Add(this.GroupDataObjects);
            }

            /// <summary>
            /// Each reads the current value by column name and converts it with ChangeType; the
            /// name must match a column added in the constructor.
            /// </summary>
            public virtual string ArticleNumberHeader => (string)StiReport.ChangeType(this["ArticleNumberHeader"], typeof(string), true);
            public virtual string DescriptionHeader => (string)StiReport.ChangeType(this["DescriptionHeader"], typeof(string), true);
            public virtual string QuantityHeader => (string)StiReport.ChangeType(this["QuantityHeader"], typeof(string), true);
            public virtual string SinglePartsHeader => (string)StiReport.ChangeType(this["SinglePartsHeader"], typeof(string), true);
            public virtual string ListPriceHeader => (string)StiReport.ChangeType(this["ListPriceHeader"], typeof(string), true);
            public virtual string HeaderText => (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
            public virtual string PriceFootNote => (string)StiReport.ChangeType(this["PriceFootNote"], typeof(string), true);
            /// <summary>
            /// Read only by Image2, through its DataColumn.
            /// </summary>
            public virtual byte[] HeaderLogoBytes => (byte[])StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);

            /// <summary>The rows of HierarchicalBand1: group rows and article rows.</summary>
            public GroupDataObjectsBusinessObject GroupDataObjects = new GroupDataObjectsBusinessObject();

            /// <summary>
            /// One row of the tree: a non-null Group marks a group row, whose GroupPrice fills the
            /// price cell; Id and ParentId link the row to its parent; the nested GroupedObject
            /// holds the article.
            /// </summary>
            public class GroupDataObjectsBusinessObject : StiBusinessObject
            {
                public GroupDataObjectsBusinessObject() :
                        base("", "GroupDataObjects", "GroupDataObjects", "bcf2d356f8704ff9833eef3d26cd2aeb", null)
                {
                    // Id and ParentId are strings, matched by the band's KeyDataColumn and
                    // MasterKeyDataColumn.
                    this.Columns.AddRange(new StiDataColumn[] {
                            new StiDataColumn("Group", "Group", "Group", typeof(string), null),
                            new StiDataColumn("GroupPrice", "GroupPrice", "GroupPrice", typeof(string), null),
                            new StiDataColumn("Id", "Id", "Id", typeof(string), null),
                            new StiDataColumn("ParentId", "ParentId", "ParentId", typeof(string), null)});
                    // Nesting GroupedObject under the row object lets handlers read the current
                    // row's article as GroupDataObjects.GroupedObject.
                    this.BusinessObjects.Add(this.GroupedObject);
                }

                public virtual string Group => (string)StiReport.ChangeType(this["Group"], typeof(string), true);
                public virtual string GroupPrice => (string)StiReport.ChangeType(this["GroupPrice"], typeof(string), true);
                public virtual string Id => (string)StiReport.ChangeType(this["Id"], typeof(string), true);
                public virtual string ParentId => (string)StiReport.ChangeType(this["ParentId"], typeof(string), true);

                /// <summary>The article of an article row.</summary>
                public GroupedObjectBusinessObject GroupedObject = new GroupedObjectBusinessObject();

                /// <summary>
                /// Article fields of a row, all strings; ListPrice reaches the price cell only when
                /// the row's Group is null.
                /// </summary>
                public class GroupedObjectBusinessObject : StiBusinessObject
                {
                    public GroupedObjectBusinessObject() :
                            base("", "GroupedObject", "GroupedObject", "1047ab2e346549c9902bb8e942b8a842", null)
                    {
                        this.Columns.AddRange(new StiDataColumn[] {
                                new StiDataColumn("ArticleNumber", "ArticleNumber", "ArticleNumber", typeof(string), null),
                                new StiDataColumn("Description", "Description", "Description", typeof(string), null),
                                new StiDataColumn("Quantity", "Quantity", "Quantity", typeof(string), null),
                                new StiDataColumn("SingleParts", "SingleParts", "SingleParts", typeof(string), null),
                                new StiDataColumn("ListPrice", "ListPrice", "ListPrice", typeof(string), null)});
                    }

                    /// <summary>
                    /// These return the values of the row the hierarchical band is printing.
                    /// </summary>
                    public virtual string ArticleNumber => (string)StiReport.ChangeType(this["ArticleNumber"], typeof(string), true);
                    public virtual string Description => (string)StiReport.ChangeType(this["Description"], typeof(string), true);
                    public virtual string Quantity => (string)StiReport.ChangeType(this["Quantity"], typeof(string), true);
                    public virtual string SingleParts => (string)StiReport.ChangeType(this["SingleParts"], typeof(string), true);
                    public virtual string ListPrice => (string)StiReport.ChangeType(this["ListPrice"], typeof(string), true);
                }
            }
        }
    }
}
