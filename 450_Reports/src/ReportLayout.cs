// The page of the report templates that the print providers load and that the first commit did not hold (parts 450-457),
// and of 033's load group protector page, whose layout the first commit lacks: one A4 page with the page header and
// footer whose texts the shell's printing fills on the rendered pages by their tags (016 PrintingHelper: PageName,
// SiemensLogo, Page, ExportDate; the headline is tagged Header and numbered), and below them the template's bands, one
// under the other, reading the business objects of the print data. Each template part compiles this file with its own.
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report
    {
        private const double ContentWidth = 17.8D;
        private const double LineHeight = 0.6D;
        private StiPage page;
        private double bandTop;

        private void CreatePage()
        {
            this.page = new StiPage { Name = "PageCPDReport", PageWidth = 21D, PageHeight = 29.7D, Margins = new StiMargins(1.6D, 1.6D, 1D, 1D), Report = this };
            this.Pages.Add(this.page);
            var header = this.AddBand(new StiPageHeaderBand(), "PageHeaderBand1", 1.2D);
            Tag(Place(header, new StiText(), "TextPageName", 0, 14D, LineHeight), "PageName");
            Tag(Place(header, new StiImage { Stretch = true, AspectRatio = true }, "ImageLogo", 14D, 3.8D, LineHeight), "SiemensLogo");
            var footer = this.AddBand(new StiPageFooterBand(), "PageFooterBand1", LineHeight);
            Tag(Place(footer, new StiText(), "TextPage", 0, ContentWidth / 2, LineHeight), "Page");
            Tag(Place(footer, new StiText(), "TextExportDate", ContentWidth / 2, ContentWidth / 2, LineHeight), "ExportDate");
        }

        /// <summary>The page's headline, with the bookmark under which the page stands in the document's outline.</summary>
        private void AddHeadline(Func<object> text, Func<object> bookmark)
        {
            var headline = Tag(this.AddText("Headline", text), "Header");
            headline.GetBookmark += (sender, e) => e.Value = this.ToString(sender, bookmark(), false);
        }

        /// <summary>A band with one text of the page's width.</summary>
        private StiText AddText(string name, Func<object> value)
        {
            return this.AddText(this.AddBand(new StiReportTitleBand(), "Band" + name, LineHeight), "Text" + name, 0, ContentWidth, value);
        }

        private StiRichText AddRichText(string name, Func<object> rtf)
        {
            var text = Place(this.AddBand(new StiReportTitleBand(), "Band" + name, 2D), new StiRichText { CanGrow = true }, "RichText" + name, 0, ContentWidth, 2D);
            text.GetValue += (sender, e) => e.Value = this.ToString(sender, rtf(), true);
            return text;
        }

        /// <summary>An image of the print data, read from its data column (business object path and column name).</summary>
        private StiImage AddImage(string name, string dataColumn, double height)
        {
            return Place(this.AddBand(new StiReportTitleBand(), "Band" + name, height), new StiImage { DataColumn = dataColumn, Stretch = true, AspectRatio = true }, "Image" + name, 0, ContentWidth, height);
        }

        /// <summary>A table: the heading read from the table's column, then a row of the given columns for each entry
        /// of its rows.</summary>
        private void AddTable(string name, StiBusinessObject table, string heading, StiBusinessObject rows, params string[] columns)
        {
            if (heading != null)
            {
                this.AddText(this.AddBand(new StiHeaderBand(), "HeaderBand" + name, LineHeight), "Text" + name, 0, ContentWidth, () => table[heading]);
            }
            var data = this.AddBand(new StiDataBand { BusinessObjectGuid = rows.Guid }, "DataBand" + name, LineHeight);
            for (int i = 0; i < columns.Length; i++)
            {
                string column = columns[i];
                this.AddText(data, "Text" + name + column, i * ContentWidth / columns.Length, ContentWidth / columns.Length, () => rows[column]);
            }
        }

        private StiText AddText(StiContainer band, string name, double x, double width, Func<object> value)
        {
            var text = Place(band, new StiText { CanGrow = true }, name, x, width, LineHeight);
            text.GetValue += (sender, e) => e.Value = this.ToString(sender, value(), true);
            return text;
        }

        private T AddBand<T>(T band, string name, double height) where T : StiBand
        {
            Place(this.page, band, name, 0, ContentWidth, height).ClientRectangle = new RectangleD(0, this.bandTop, ContentWidth, height);
            this.bandTop += height;
            return band;
        }

        private static T Place<T>(StiContainer container, T component, string name, double x, double width, double height) where T : StiComponent
        {
            component.Name = name;
            component.ClientRectangle = new RectangleD(x, 0, width, height);
            component.Report = container.Report;
            component.Page = container as StiPage ?? container.Page;
            container.Components.Add(component);
            return component;
        }

        private static T Tag<T>(T component, string tag) where T : StiComponent
        {
            component.BeforePrint += (sender, e) => ((StiComponent)sender).TagValue = tag;
            return component;
        }

        /// <summary>A settings table of the control-panel designer's print data (089 TableReportingObject): its name over
        /// rows of up to four values.</summary>
        private static StiBusinessObject Table(string name, string guid, string rowsGuid)
        {
            var table = new StiBusinessObject("", name, name, guid);
            table.Columns.Add(new StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string)));
            var rows = new StiBusinessObject("", "Rows", "Rows", rowsGuid);
            rows.Columns.AddRange(new[] { "Value1", "Value2", "Value3", "Value4" }.Select(v => new StiDataColumn(v, v, v, typeof(string))).ToArray());
            table.BusinessObjects.Add(rows);
            return table;
        }
    }
}
