/*
 * Builds a Stimulsoft report definition in code. It first creates ten table-cell and subheader
 * styles. It then links every band, panel, text, image, table and clone component to its page and
 * parent, and fills each container's Components list, innermost containers first. Finally it
 * registers the page order, the full style list, two end-of-render handlers and three business
 * objects with their column schemas. The three pages, LoadCycle, LoadCycleImport and ConstantLoad,
 * share one layout pattern, and the last two reuse the LoadCycle page's TransmissionPanel through
 * clone components rather than copies. Every component field it touches must be non-null before
 * the call, because each one is dereferenced.
 */
namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Drawing;
    using System;

    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Runs as one straight pass with no branching, in a fixed order. Styles are built before
        /// Styles.AddRange near the end, which would otherwise receive whatever those fields held.
        /// Each component gets Page and Parent before it is placed in a container's list.
        /// Containers are filled innermost first, so a panel or page receives children that are
        /// already populated. Because every Components list, the page list and the style list are
        /// cleared before AddRange, their contents after the call are exactly what this method
        /// names.
        /// </summary>
        public void InitializeComponent4()
        {
            // Header-cell style for the right-hand columns: bold 8-pt text centred both ways on a
            // transparent fill, with 2-pt solid lines on the top and left edges only. A grid of
            // such cells therefore relies on each neighbour drawing its own top and left line. The
            // two AllowUse flags let the style's alignment be applied to components that use it.
            // TextContentStyle2nd and the subheader styles do not set these flags, so they leave
            // alignment to the component.
            this.StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The StiBorder arguments are, in order: the sides drawn, the line colour, a 2-point
            // width, a solid pen, no drop shadow, a shadow size of 4 with a black shadow brush,
            // and a final flag. The shadow size has no visible effect while the shadow is off. The
            // final flag is false here and in the other right-hand styles but true in the
            // left-hand and subheader styles. FromArgb(255, 215, 225, 229) is fully opaque and
            // recurs as the line colour of the right-hand styles and the fill of the left-hand
            // styles.
            this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // System.Drawing substitutes another face when Microsoft YaHei is not installed on the
            // rendering machine, which can change text widths in every style built here except
            // TableSubHeader.
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Subheader style that sets VertAlignment but enables neither AllowUseVertAlignment
            // nor AllowUseHorAlignment, unlike the cell styles around it. Whether its vertical
            // centring reaches a component therefore depends on those flags' defaults, not on this
            // block. Its Description is descriptive text carried with the style.
            this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Lines run only along the top and bottom, so stacked subheader rows are separated by
            // rules while adjacent cells in one row are not. The final border flag is true here,
            // as in the left-hand cell styles.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // Fill is the opaque ARGB (255, 135, 155, 170). Among the styles built here, only the
            // two subheader styles use it. TableSubHeader and TableSubHeader_Left share this fill
            // but differ in border sides and font family.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // Arial here, while every other style built in this method uses Microsoft YaHei. The
            // two subheader styles can therefore differ in text width and in which characters
            // render, even at the same 8-pt bold size.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Left-hand cell style, the inverse of the right-hand ones: a solid fill in the shared
            // colour (215, 225, 229) with white 2-pt lines, so the lines show as gaps cut into the
            // fill rather than as drawn strokes. AllowUseHorAlignment is on but no HorAlignment
            // value is set, so the style's default horizontal alignment is what gets applied.
            this.StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // White lines on the left and bottom edges. LeftCellStyle_BorderTop below matches this
            // style in every property except that it draws a top line instead of a left line.
            // LeftCellStyle_Center_Text keeps only the bottom line and centres the text. Choose
            // among the three by which edges a cell must separate from its neighbours.
            this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Each left-hand style builds its own brush and font objects, so a change to the fill,
            // font or text colour of one is not picked up by the others. Cells that mix these
            // styles will only stay visually matched if all of them are edited together.
            this.StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Left-column variant of the subheader style. It shares the fill of TableSubHeader but
            // draws only a white bottom line, uses Microsoft YaHei instead of Arial and has its
            // own Description. Like TableSubHeader, it sets no AllowUse flags.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Bold header-cell style matching RightCellStyle_Th_Center in fill, font, colours and
            // line colour. It draws left and bottom lines instead of top and left, and it sets no
            // horizontal alignment even though AllowUseHorAlignment is on.
            this.StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Plain text style with gray text on a transparent fill. StiBorderSides.None means the
            // colour, width and shadow arguments are stored but no edge is drawn. It is the only
            // style built here with neither AllowUse flag nor any alignment value.
            this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
            // Non-bold body-cell style for the right-hand columns with only a top line in the
            // shared colour. Every right-hand style built here draws at most two edges, and
            // RightCellStyle_Inner and RightCellStyle_Top draw one each. A closed grid therefore
            // depends on neighbouring cells drawing the remaining edges.
            this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Differs from RightCellStyle_Inner only in drawing the left edge instead of the top
            // edge. Both use regular black 8-pt Microsoft YaHei, vertically centred, on a
            // transparent fill.
            this.StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The only left-hand style here that centres text horizontally. It keeps the shared
            // fill and regular font and draws just a white bottom line, so vertically adjacent
            // cells are split while horizontally adjacent ones run together.
            this.StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // StiReport property that names the data bands whose totals are tracked per page. Each
            // string here is the same data path, CommonOverviewData.AxesInformationData, followed
            // by a row-count comparison: one for more than zero rows and one for exactly zero
            // rows. Together they cover both the populated and the empty case.
            this.DataBandsUsedInPageTotals = new string[] {
                    "CommonOverviewData.AxesInformationData.Rows>0",
                    "CommonOverviewData.AxesInformationData.Rows==0"};
            // 
            // LoadCycle
            // 
            this.LoadCycle.Report = this;
            // The page is bound to this report just before, and its watermark is taken from a
            // field of the class. Reassigning that field to another object later does not update
            // the page unless this assignment runs again.
            this.LoadCycle.Watermark = LoadCycle_Watermark;
            // 
            // PageHeaderBand1
            // 
            this.PageHeaderBand1.Page = this.LoadCycle;
            // Every component gets two links: Page, the StiPage it prints on, and Parent, its
            // direct container. Parent is the page itself for top-level bands, and a band, panel
            // or table for everything nested. In this method Page always names the page at the
            // root of the Parent chain, so when a component moves to another container or page,
            // both values must be changed together.
            this.PageHeaderBand1.Parent = this.LoadCycle;
            // 
            // Text12
            // 
            this.Text12.Page = this.LoadCycle;
            // Text12, Image2, Text42 and HorizontalLinePrimitive2 make up the LoadCycle page
            // header. The same four-item shape (two texts, an image, a horizontal line) recurs in
            // PageHeaderBand2 and PageHeaderBand3 with separate component objects.
            this.Text12.Parent = this.PageHeaderBand1;
            // 
            // Image2
            // 
            this.Image2.Page = this.LoadCycle;
            this.Image2.Parent = this.PageHeaderBand1;
            // 
            // Text42
            // 
            this.Text42.Page = this.LoadCycle;
            this.Text42.Parent = this.PageHeaderBand1;
            // 
            // HorizontalLinePrimitive2
            // 
            this.HorizontalLinePrimitive2.Page = this.LoadCycle;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            // 
            // PageFooterBand2
            // 
            this.PageFooterBand2.Page = this.LoadCycle;
            // The footer holds three texts. The other two pages have footers of the same shape
            // built from their own Text components, so an edit to one footer does not carry over
            // to the others.
            this.PageFooterBand2.Parent = this.LoadCycle;
            // 
            // Text118
            // 
            this.Text118.Page = this.LoadCycle;
            this.Text118.Parent = this.PageFooterBand2;
            // 
            // Text13
            // 
            this.Text13.Page = this.LoadCycle;
            this.Text13.Parent = this.PageFooterBand2;
            // 
            // Text14
            // 
            this.Text14.Page = this.LoadCycle;
            this.Text14.Parent = this.PageFooterBand2;
            // 
            // ReportTitleBand2
            // 
            this.ReportTitleBand2.Page = this.LoadCycle;
            // Report title band with Text1 and Image4. Unlike the page header and footer, a title
            // band prints once at the start of the page's output.
            this.ReportTitleBand2.Parent = this.LoadCycle;
            // 
            // Text1
            // 
            this.Text1.Page = this.LoadCycle;
            this.Text1.Parent = this.ReportTitleBand2;
            // 
            // Image4
            // 
            this.Image4.Page = this.LoadCycle;
            this.Image4.Parent = this.ReportTitleBand2;
            // 
            // HeaderBand2
            // 
            this.HeaderBand2.Page = this.LoadCycle;
            this.HeaderBand2.Parent = this.LoadCycle;
            // 
            // Text5
            // 
            this.Text5.Page = this.LoadCycle;
            this.Text5.Parent = this.HeaderBand2;
            // 
            // DataBand5
            // 
            this.DataBand5.Page = this.LoadCycle;
            // DataBand5 repeats Text6 and Image1 for each row it prints, beneath the single-text
            // HeaderBand2. LoadCycleImport repeats this pair as HeaderBand1 and DataBand1, and
            // ConstantLoad as HeaderBand11 and DataBand7.
            this.DataBand5.Parent = this.LoadCycle;
            // 
            // Text6
            // 
            this.Text6.Page = this.LoadCycle;
            this.Text6.Parent = this.DataBand5;
            // 
            // Image1
            // 
            this.Image1.Page = this.LoadCycle;
            this.Image1.Parent = this.DataBand5;
            // 
            // HeaderBand3
            // 
            this.HeaderBand3.Page = this.LoadCycle;
            this.HeaderBand3.Parent = this.LoadCycle;
            // 
            // Text7
            // 
            this.Text7.Page = this.LoadCycle;
            this.Text7.Parent = this.HeaderBand3;
            // 
            // HeaderBand7
            // 
            this.HeaderBand7.Page = this.LoadCycle;
            // HeaderBand7 serves as a container. Its content is Panel1 and Panel2, each holding
            // its own banded content, so two separate lists render inside one header band.
            this.HeaderBand7.Parent = this.LoadCycle;
            // 
            // Panel1
            // 
            this.Panel1.Page = this.LoadCycle;
            this.Panel1.Parent = this.HeaderBand7;
            // 
            // HeaderBand4
            // 
            this.HeaderBand4.Page = this.LoadCycle;
            // This header band's parent is a panel, not the page. It heads DataBand3 inside
            // Panel1, so the pair is laid out within the panel rather than across the page.
            this.HeaderBand4.Parent = this.Panel1;
            // 
            // Text9
            // 
            this.Text9.Page = this.LoadCycle;
            this.Text9.Parent = this.HeaderBand4;
            // 
            // DataBand3
            // 
            this.DataBand3.Page = this.LoadCycle;
            this.DataBand3.Parent = this.Panel1;
            // 
            // Text10
            // 
            this.Text10.Page = this.LoadCycle;
            this.Text10.Parent = this.DataBand3;
            // 
            // Text11
            // 
            this.Text11.Page = this.LoadCycle;
            this.Text11.Parent = this.DataBand3;
            // 
            // CheckBox1
            // 
            this.CheckBox1.Page = this.LoadCycle;
            // DataBand3 prints Text10, Text11 and CheckBox1 per row. DataBand6 on LoadCycleImport
            // and DataBand10 on ConstantLoad repeat the same two-texts-plus-checkbox pattern with
            // their own components.
            this.CheckBox1.Parent = this.DataBand3;
            // 
            // Panel2
            // 
            this.Panel2.Page = this.LoadCycle;
            this.Panel2.Parent = this.HeaderBand7;
            // 
            // TransmissionPanel
            // 
            this.TransmissionPanel.Page = this.LoadCycle;
            // TransmissionPanel lives inside Panel2 on the LoadCycle page, but it is also the
            // Container of Clone1 and Clone2 on the other two pages. Anything added to, removed
            // from or restyled in this panel therefore appears on all three pages.
            this.TransmissionPanel.Parent = this.Panel2;
            // 
            // HeaderBand15
            // 
            this.HeaderBand15.Page = this.LoadCycle;
            this.HeaderBand15.Parent = this.TransmissionPanel;
            // 
            // Text40
            // 
            this.Text40.Page = this.LoadCycle;
            this.Text40.Parent = this.HeaderBand15;
            // 
            // DataBand11
            // 
            this.DataBand11.Page = this.LoadCycle;
            this.DataBand11.Parent = this.TransmissionPanel;
            // 
            // Table2
            // 
            this.Table2.Page = this.LoadCycle;
            // Table2 is a child of TransmissionPanel, a sibling of DataBand11 rather than a child
            // of it. The same arrangement holds for TableRows beside DataBand4 and for Table1
            // beside DataBand2.
            this.Table2.Parent = this.TransmissionPanel;
            // 
            // Table1_Cell1
            // 
            this.Table1_Cell1.Page = this.LoadCycle;
            // Cells named Table1_Cell1 to Table1_Cell8 belong to Table2. Table1 on the
            // LoadCycleImport page owns TableCell1 to TableCell19 and TableCellCheckBox1. Identify
            // a cell's table by its Parent, not by its name.
            this.Table1_Cell1.Parent = this.Table2;
            // 
            // Table1_Cell2
            // 
            this.Table1_Cell2.Page = this.LoadCycle;
            this.Table1_Cell2.Parent = this.Table2;
            // 
            // Table1_Cell3
            // 
            this.Table1_Cell3.Page = this.LoadCycle;
            this.Table1_Cell3.Parent = this.Table2;
            // 
            // Table1_Cell4
            // 
            this.Table1_Cell4.Page = this.LoadCycle;
            this.Table1_Cell4.Parent = this.Table2;
            // 
            // Table1_Cell5
            // 
            this.Table1_Cell5.Page = this.LoadCycle;
            this.Table1_Cell5.Parent = this.Table2;
            // 
            // Table1_Cell6
            // 
            this.Table1_Cell6.Page = this.LoadCycle;
            this.Table1_Cell6.Parent = this.Table2;
            // 
            // Table1_Cell7
            // 
            this.Table1_Cell7.Page = this.LoadCycle;
            this.Table1_Cell7.Parent = this.Table2;
            // 
            // Table1_Cell8
            // 
            this.Table1_Cell8.Page = this.LoadCycle;
            this.Table1_Cell8.Parent = this.Table2;
            // 
            // HeaderBand6
            // 
            this.HeaderBand6.Page = this.LoadCycle;
            this.HeaderBand6.Parent = this.LoadCycle;
            // 
            // Text15
            // 
            this.Text15.Page = this.LoadCycle;
            this.Text15.Parent = this.HeaderBand6;
            // 
            // DataBand4
            // 
            this.DataBand4.Page = this.LoadCycle;
            this.DataBand4.Parent = this.LoadCycle;
            // 
            // TableRows
            // 
            this.TableRows.Page = this.LoadCycle;
            // TableRows is a direct child of the LoadCycle page, next to DataBand4 rather than
            // nested in it. It owns eighteen cells, TableRows_Cell1 to TableRows_Cell18.
            this.TableRows.Parent = this.LoadCycle;
            // 
            // TableRows_Cell1
            // 
            this.TableRows_Cell1.Page = this.LoadCycle;
            this.TableRows_Cell1.Parent = this.TableRows;
            // 
            // TableRows_Cell2
            // 
            this.TableRows_Cell2.Page = this.LoadCycle;
            this.TableRows_Cell2.Parent = this.TableRows;
            // 
            // TableRows_Cell3
            // 
            this.TableRows_Cell3.Page = this.LoadCycle;
            this.TableRows_Cell3.Parent = this.TableRows;
            // 
            // TableRows_Cell4
            // 
            this.TableRows_Cell4.Page = this.LoadCycle;
            this.TableRows_Cell4.Parent = this.TableRows;
            // 
            // TableRows_Cell5
            // 
            this.TableRows_Cell5.Page = this.LoadCycle;
            this.TableRows_Cell5.Parent = this.TableRows;
            // 
            // TableRows_Cell6
            // 
            this.TableRows_Cell6.Page = this.LoadCycle;
            this.TableRows_Cell6.Parent = this.TableRows;
            // 
            // TableRows_Cell7
            // 
            this.TableRows_Cell7.Page = this.LoadCycle;
            this.TableRows_Cell7.Parent = this.TableRows;
            // 
            // TableRows_Cell8
            // 
            this.TableRows_Cell8.Page = this.LoadCycle;
            this.TableRows_Cell8.Parent = this.TableRows;
            // 
            // TableRows_Cell9
            // 
            this.TableRows_Cell9.Page = this.LoadCycle;
            this.TableRows_Cell9.Parent = this.TableRows;
            // 
            // TableRows_Cell10
            // 
            this.TableRows_Cell10.Page = this.LoadCycle;
            this.TableRows_Cell10.Parent = this.TableRows;
            // 
            // TableRows_Cell11
            // 
            this.TableRows_Cell11.Page = this.LoadCycle;
            this.TableRows_Cell11.Parent = this.TableRows;
            // 
            // TableRows_Cell12
            // 
            this.TableRows_Cell12.Page = this.LoadCycle;
            this.TableRows_Cell12.Parent = this.TableRows;
            // 
            // TableRows_Cell13
            // 
            this.TableRows_Cell13.Page = this.LoadCycle;
            this.TableRows_Cell13.Parent = this.TableRows;
            // 
            // TableRows_Cell14
            // 
            this.TableRows_Cell14.Page = this.LoadCycle;
            this.TableRows_Cell14.Parent = this.TableRows;
            // 
            // TableRows_Cell15
            // 
            this.TableRows_Cell15.Page = this.LoadCycle;
            this.TableRows_Cell15.Parent = this.TableRows;
            // 
            // TableRows_Cell16
            // 
            this.TableRows_Cell16.Page = this.LoadCycle;
            this.TableRows_Cell16.Parent = this.TableRows;
            // 
            // TableRows_Cell17
            // 
            this.TableRows_Cell17.Page = this.LoadCycle;
            this.TableRows_Cell17.Parent = this.TableRows;
            // 
            // TableRows_Cell18
            // 
            this.TableRows_Cell18.Page = this.LoadCycle;
            this.TableRows_Cell18.Parent = this.TableRows;
            // 
            // LoadCycleImport
            // 
            this.LoadCycleImport.Report = this;
            // The second page is wired like LoadCycle, with its own watermark field and its own
            // header, footer, title and band components. Only the TransmissionPanel content is
            // shared with the first page, through Clone1.
            this.LoadCycleImport.Watermark = LoadCycleImport_Watermark;
            // 
            // PageHeaderBand2
            // 
            this.PageHeaderBand2.Page = this.LoadCycleImport;
            this.PageHeaderBand2.Parent = this.LoadCycleImport;
            // 
            // Text2
            // 
            this.Text2.Page = this.LoadCycleImport;
            this.Text2.Parent = this.PageHeaderBand2;
            // 
            // Image3
            // 
            this.Image3.Page = this.LoadCycleImport;
            this.Image3.Parent = this.PageHeaderBand2;
            // 
            // Text3
            // 
            this.Text3.Page = this.LoadCycleImport;
            this.Text3.Parent = this.PageHeaderBand2;
            // 
            // HorizontalLinePrimitive1
            // 
            this.HorizontalLinePrimitive1.Page = this.LoadCycleImport;
            this.HorizontalLinePrimitive1.Parent = this.PageHeaderBand2;
            // 
            // PageFooterBand1
            // 
            this.PageFooterBand1.Page = this.LoadCycleImport;
            this.PageFooterBand1.Parent = this.LoadCycleImport;
            // 
            // Text4
            // 
            this.Text4.Page = this.LoadCycleImport;
            this.Text4.Parent = this.PageFooterBand1;
            // 
            // Text8
            // 
            this.Text8.Page = this.LoadCycleImport;
            this.Text8.Parent = this.PageFooterBand1;
            // 
            // Text16
            // 
            this.Text16.Page = this.LoadCycleImport;
            this.Text16.Parent = this.PageFooterBand1;
            // 
            // ReportTitleBand1
            // 
            this.ReportTitleBand1.Page = this.LoadCycleImport;
            this.ReportTitleBand1.Parent = this.LoadCycleImport;
            // 
            // Text17
            // 
            this.Text17.Page = this.LoadCycleImport;
            this.Text17.Parent = this.ReportTitleBand1;
            // 
            // Image5
            // 
            this.Image5.Page = this.LoadCycleImport;
            this.Image5.Parent = this.ReportTitleBand1;
            // 
            // HeaderBand1
            // 
            this.HeaderBand1.Page = this.LoadCycleImport;
            this.HeaderBand1.Parent = this.LoadCycleImport;
            // 
            // Text18
            // 
            this.Text18.Page = this.LoadCycleImport;
            this.Text18.Parent = this.HeaderBand1;
            // 
            // DataBand1
            // 
            this.DataBand1.Page = this.LoadCycleImport;
            this.DataBand1.Parent = this.LoadCycleImport;
            // 
            // Text19
            // 
            this.Text19.Page = this.LoadCycleImport;
            this.Text19.Parent = this.DataBand1;
            // 
            // Image6
            // 
            this.Image6.Page = this.LoadCycleImport;
            this.Image6.Parent = this.DataBand1;
            // 
            // HeaderBand5
            // 
            this.HeaderBand5.Page = this.LoadCycleImport;
            this.HeaderBand5.Parent = this.LoadCycleImport;
            // 
            // Text20
            // 
            this.Text20.Page = this.LoadCycleImport;
            this.Text20.Parent = this.HeaderBand5;
            // 
            // HeaderBand8
            // 
            this.HeaderBand8.Page = this.LoadCycleImport;
            this.HeaderBand8.Parent = this.LoadCycleImport;
            // 
            // Panel3
            // 
            this.Panel3.Page = this.LoadCycleImport;
            // Panel3 holds the position that Panel2 has on LoadCycle. Panel2 holds
            // TransmissionPanel itself, while Panel3 holds Clone1, which renders that panel's
            // content.
            this.Panel3.Parent = this.HeaderBand8;
            // 
            // Clone1
            // 
            this.Clone1.Container = this.TransmissionPanel;
            // The Container set just above points the clone at TransmissionPanel on the LoadCycle
            // page. The clone's own Page and Parent still place it on LoadCycleImport, so the
            // cloned content is laid out inside Panel3.
            this.Clone1.Page = this.LoadCycleImport;
            this.Clone1.Parent = this.Panel3;
            // 
            // Panel4
            // 
            this.Panel4.Page = this.LoadCycleImport;
            this.Panel4.Parent = this.HeaderBand8;
            // 
            // HeaderBand10
            // 
            this.HeaderBand10.Page = this.LoadCycleImport;
            // HeaderBand10 and DataBand6 inside Panel4 mirror HeaderBand4 and DataBand3 inside
            // Panel1 on the first page.
            this.HeaderBand10.Parent = this.Panel4;
            // 
            // Text21
            // 
            this.Text21.Page = this.LoadCycleImport;
            this.Text21.Parent = this.HeaderBand10;
            // 
            // DataBand6
            // 
            this.DataBand6.Page = this.LoadCycleImport;
            this.DataBand6.Parent = this.Panel4;
            // 
            // Text22
            // 
            this.Text22.Page = this.LoadCycleImport;
            this.Text22.Parent = this.DataBand6;
            // 
            // Text23
            // 
            this.Text23.Page = this.LoadCycleImport;
            this.Text23.Parent = this.DataBand6;
            // 
            // CheckBox2
            // 
            this.CheckBox2.Page = this.LoadCycleImport;
            this.CheckBox2.Parent = this.DataBand6;
            // 
            // HeaderBand9
            // 
            this.HeaderBand9.Page = this.LoadCycleImport;
            this.HeaderBand9.Parent = this.LoadCycleImport;
            // 
            // Text24
            // 
            this.Text24.Page = this.LoadCycleImport;
            this.Text24.Parent = this.HeaderBand9;
            // 
            // DataBand2
            // 
            this.DataBand2.Page = this.LoadCycleImport;
            this.DataBand2.Parent = this.LoadCycleImport;
            // 
            // Table1
            // 
            this.Table1.Page = this.LoadCycleImport;
            // Table1 is a direct child of LoadCycleImport beside DataBand2. It holds nineteen text
            // cells and TableCellCheckBox1, which is the last entry in its Components list.
            this.Table1.Parent = this.LoadCycleImport;
            // 
            // TableCell1
            // 
            this.TableCell1.Page = this.LoadCycleImport;
            this.TableCell1.Parent = this.Table1;
            // 
            // TableCell2
            // 
            this.TableCell2.Page = this.LoadCycleImport;
            this.TableCell2.Parent = this.Table1;
            // 
            // TableCell3
            // 
            this.TableCell3.Page = this.LoadCycleImport;
            this.TableCell3.Parent = this.Table1;
            // 
            // TableCell4
            // 
            this.TableCell4.Page = this.LoadCycleImport;
            this.TableCell4.Parent = this.Table1;
            // 
            // TableCell5
            // 
            this.TableCell5.Page = this.LoadCycleImport;
            this.TableCell5.Parent = this.Table1;
            // 
            // TableCell6
            // 
            this.TableCell6.Page = this.LoadCycleImport;
            this.TableCell6.Parent = this.Table1;
            // 
            // TableCell7
            // 
            this.TableCell7.Page = this.LoadCycleImport;
            this.TableCell7.Parent = this.Table1;
            // 
            // TableCell8
            // 
            this.TableCell8.Page = this.LoadCycleImport;
            this.TableCell8.Parent = this.Table1;
            // 
            // TableCell9
            // 
            this.TableCell9.Page = this.LoadCycleImport;
            this.TableCell9.Parent = this.Table1;
            // 
            // TableCell10
            // 
            this.TableCell10.Page = this.LoadCycleImport;
            this.TableCell10.Parent = this.Table1;
            // 
            // TableCell11
            // 
            this.TableCell11.Page = this.LoadCycleImport;
            this.TableCell11.Parent = this.Table1;
            // 
            // TableCell12
            // 
            this.TableCell12.Page = this.LoadCycleImport;
            this.TableCell12.Parent = this.Table1;
            // 
            // TableCell13
            // 
            this.TableCell13.Page = this.LoadCycleImport;
            this.TableCell13.Parent = this.Table1;
            // 
            // TableCell14
            // 
            this.TableCell14.Page = this.LoadCycleImport;
            this.TableCell14.Parent = this.Table1;
            // 
            // TableCell15
            // 
            this.TableCell15.Page = this.LoadCycleImport;
            this.TableCell15.Parent = this.Table1;
            // 
            // TableCell16
            // 
            this.TableCell16.Page = this.LoadCycleImport;
            this.TableCell16.Parent = this.Table1;
            // 
            // TableCell17
            // 
            this.TableCell17.Page = this.LoadCycleImport;
            this.TableCell17.Parent = this.Table1;
            // 
            // TableCell18
            // 
            this.TableCell18.Page = this.LoadCycleImport;
            this.TableCell18.Parent = this.Table1;
            // 
            // TableCell19
            // 
            this.TableCell19.Page = this.LoadCycleImport;
            this.TableCell19.Parent = this.Table1;
            // 
            // TableCellCheckBox1
            // 
            this.TableCellCheckBox1.Page = this.LoadCycleImport;
            this.TableCellCheckBox1.Parent = this.Table1;
            // 
            // ConstantLoad
            // 
            this.ConstantLoad.Report = this;
            // The third page follows the same header, footer and title pattern with its own
            // watermark field. Its panel tree sits inside a data band instead of a header band.
            this.ConstantLoad.Watermark = ConstantLoad_Watermark;
            // 
            // PageHeaderBand3
            // 
            this.PageHeaderBand3.Page = this.ConstantLoad;
            this.PageHeaderBand3.Parent = this.ConstantLoad;
            // 
            // Text25
            // 
            this.Text25.Page = this.ConstantLoad;
            this.Text25.Parent = this.PageHeaderBand3;
            // 
            // Image7
            // 
            this.Image7.Page = this.ConstantLoad;
            this.Image7.Parent = this.PageHeaderBand3;
            // 
            // Text26
            // 
            this.Text26.Page = this.ConstantLoad;
            this.Text26.Parent = this.PageHeaderBand3;
            // 
            // HorizontalLinePrimitive3
            // 
            this.HorizontalLinePrimitive3.Page = this.ConstantLoad;
            this.HorizontalLinePrimitive3.Parent = this.PageHeaderBand3;
            // 
            // PageFooterBand3
            // 
            this.PageFooterBand3.Page = this.ConstantLoad;
            this.PageFooterBand3.Parent = this.ConstantLoad;
            // 
            // Text27
            // 
            this.Text27.Page = this.ConstantLoad;
            this.Text27.Parent = this.PageFooterBand3;
            // 
            // Text28
            // 
            this.Text28.Page = this.ConstantLoad;
            this.Text28.Parent = this.PageFooterBand3;
            // 
            // Text29
            // 
            this.Text29.Page = this.ConstantLoad;
            this.Text29.Parent = this.PageFooterBand3;
            // 
            // ReportTitleBand3
            // 
            this.ReportTitleBand3.Page = this.ConstantLoad;
            this.ReportTitleBand3.Parent = this.ConstantLoad;
            // 
            // Text30
            // 
            this.Text30.Page = this.ConstantLoad;
            this.Text30.Parent = this.ReportTitleBand3;
            // 
            // Image8
            // 
            this.Image8.Page = this.ConstantLoad;
            this.Image8.Parent = this.ReportTitleBand3;
            // 
            // HeaderBand11
            // 
            this.HeaderBand11.Page = this.ConstantLoad;
            this.HeaderBand11.Parent = this.ConstantLoad;
            // 
            // Text31
            // 
            this.Text31.Page = this.ConstantLoad;
            this.Text31.Parent = this.HeaderBand11;
            // 
            // DataBand7
            // 
            this.DataBand7.Page = this.ConstantLoad;
            this.DataBand7.Parent = this.ConstantLoad;
            // 
            // Text32
            // 
            this.Text32.Page = this.ConstantLoad;
            this.Text32.Parent = this.DataBand7;
            // 
            // Image9
            // 
            this.Image9.Page = this.ConstantLoad;
            this.Image9.Parent = this.DataBand7;
            // 
            // HeaderBand12
            // 
            this.HeaderBand12.Page = this.ConstantLoad;
            this.HeaderBand12.Parent = this.ConstantLoad;
            // 
            // Text33
            // 
            this.Text33.Page = this.ConstantLoad;
            this.Text33.Parent = this.HeaderBand12;
            // 
            // DataBand8
            // 
            this.DataBand8.Page = this.ConstantLoad;
            this.DataBand8.Parent = this.ConstantLoad;
            // 
            // Panel5
            // 
            this.Panel5.Page = this.ConstantLoad;
            // Because the panel tree on ConstantLoad sits inside DataBand8, Panel5 and everything
            // under it render again for each row DataBand8 prints. That includes the clone of
            // TransmissionPanel in Panel7.
            this.Panel5.Parent = this.DataBand8;
            // 
            // Panel6
            // 
            this.Panel6.Page = this.ConstantLoad;
            // Panel6 holds two header/data pairs, HeaderBand13 with DataBand9 and HeaderBand14
            // with DataBand10. The matching panels on the other pages hold a single pair.
            this.Panel6.Parent = this.Panel5;
            // 
            // HeaderBand13
            // 
            this.HeaderBand13.Page = this.ConstantLoad;
            this.HeaderBand13.Parent = this.Panel6;
            // 
            // Text34
            // 
            this.Text34.Page = this.ConstantLoad;
            this.Text34.Parent = this.HeaderBand13;
            // 
            // DataBand9
            // 
            this.DataBand9.Page = this.ConstantLoad;
            this.DataBand9.Parent = this.Panel6;
            // 
            // Text35
            // 
            this.Text35.Page = this.ConstantLoad;
            this.Text35.Parent = this.DataBand9;
            // 
            // Text36
            // 
            this.Text36.Page = this.ConstantLoad;
            this.Text36.Parent = this.DataBand9;
            // 
            // HeaderBand14
            // 
            this.HeaderBand14.Page = this.ConstantLoad;
            this.HeaderBand14.Parent = this.Panel6;
            // 
            // Text37
            // 
            this.Text37.Page = this.ConstantLoad;
            this.Text37.Parent = this.HeaderBand14;
            // 
            // DataBand10
            // 
            this.DataBand10.Page = this.ConstantLoad;
            this.DataBand10.Parent = this.Panel6;
            // 
            // Text38
            // 
            this.Text38.Page = this.ConstantLoad;
            this.Text38.Parent = this.DataBand10;
            // 
            // Text39
            // 
            this.Text39.Page = this.ConstantLoad;
            this.Text39.Parent = this.DataBand10;
            // 
            // CheckBox3
            // 
            this.CheckBox3.Page = this.ConstantLoad;
            this.CheckBox3.Parent = this.DataBand10;
            // 
            // Panel7
            // 
            this.Panel7.Page = this.ConstantLoad;
            // Panel7 is the ConstantLoad counterpart of Panel3: a panel whose only child is a
            // clone of TransmissionPanel.
            this.Panel7.Parent = this.Panel5;
            // 
            // Clone2
            // 
            this.Clone2.Container = this.TransmissionPanel;
            // As with Clone1, the Container set just above makes this clone render
            // TransmissionPanel's content, while Page and Parent place it inside Panel7 on
            // ConstantLoad.
            this.Clone2.Page = this.ConstantLoad;
            this.Clone2.Parent = this.Panel7;
            // Two handlers are attached to the report's EndRender event. Multicast delegates call
            // them in subscription order, so ProcessAtEnd__EndRender runs before
            // CheckEndRenderRuntimes__EndRender each time rendering finishes.
            this.EndRender += new System.EventHandler(this.ProcessAtEnd__EndRender);
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            // 
            // LoadCycle.PageHeaderBand1
            // 
            this.PageHeaderBand1.Components.Clear();
            // Each list is cleared before it is filled, so afterwards it holds exactly the
            // components named here, in this order, whatever it held before. The array order is
            // the order in which the container stores its children.
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Image2,
            this.Text42,
            this.HorizontalLinePrimitive2});
            // 
            // LoadCycle.PageFooterBand2
            // 
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text118,
            this.Text13,
            this.Text14});
            // 
            // LoadCycle.ReportTitleBand2
            // 
            this.ReportTitleBand2.Components.Clear();
            this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Image4});
            // 
            // LoadCycle.HeaderBand2
            // 
            this.HeaderBand2.Components.Clear();
            this.HeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text5});
            // 
            // LoadCycle.DataBand5
            // 
            this.DataBand5.Components.Clear();
            // DataBand5's content is two items, Text6 then Image1. The matching data bands on the
            // other pages, DataBand1 and DataBand7, hold the same text-plus-image pair.
            this.DataBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text6,
            this.Image1});
            // 
            // LoadCycle.HeaderBand3
            // 
            this.HeaderBand3.Components.Clear();
            this.HeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text7});
            // 
            // LoadCycle.HeaderBand4
            // 
            this.HeaderBand4.Components.Clear();
            this.HeaderBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text9});
            // 
            // LoadCycle.DataBand3
            // 
            this.DataBand3.Components.Clear();
            this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text10,
            this.Text11,
            this.CheckBox1});
            // 
            // LoadCycle.Panel1
            // 
            this.Panel1.Components.Clear();
            // Panel1 receives HeaderBand4 and DataBand3 only after both bands have their own
            // children, following the innermost-first order. The header band is listed before the
            // data band it heads.
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand4,
            this.DataBand3});
            // 
            // LoadCycle.HeaderBand15
            // 
            this.HeaderBand15.Components.Clear();
            this.HeaderBand15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text40});
            // 
            // LoadCycle.Table2
            // 
            this.Table2.Components.Clear();
            // Table2 receives its eight Table1_Cell components in numeric order. None of these
            // cell objects appears in TableRows or Table1, so each table's cells are edited
            // separately.
            this.Table2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table1_Cell1,
            this.Table1_Cell2,
            this.Table1_Cell3,
            this.Table1_Cell4,
            this.Table1_Cell5,
            this.Table1_Cell6,
            this.Table1_Cell7,
            this.Table1_Cell8});
            // 
            // LoadCycle.TransmissionPanel
            // 
            this.TransmissionPanel.Components.Clear();
            // The panel's content, and therefore what Clone1 and Clone2 show, is HeaderBand15,
            // DataBand11 and Table2 in that order.
            this.TransmissionPanel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand15,
            this.DataBand11,
            this.Table2});
            // 
            // LoadCycle.Panel2
            // 
            this.Panel2.Components.Clear();
            this.Panel2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TransmissionPanel});
            // 
            // LoadCycle.HeaderBand7
            // 
            this.HeaderBand7.Components.Clear();
            // HeaderBand7 is filled only after Panel1 and Panel2 (with TransmissionPanel inside
            // it) are complete, so the whole nested group is in place when the band joins the page
            // below.
            this.HeaderBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel1,
            this.Panel2});
            // 
            // LoadCycle.HeaderBand6
            // 
            this.HeaderBand6.Components.Clear();
            this.HeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text15});
            // 
            // LoadCycle.TableRows
            // 
            this.TableRows.Components.Clear();
            // The eighteen TableRows cells are listed in numeric order, from TableRows_Cell1 to
            // TableRows_Cell18.
            this.TableRows.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableRows_Cell1,
            this.TableRows_Cell2,
            this.TableRows_Cell3,
            this.TableRows_Cell4,
            this.TableRows_Cell5,
            this.TableRows_Cell6,
            this.TableRows_Cell7,
            this.TableRows_Cell8,
            this.TableRows_Cell9,
            this.TableRows_Cell10,
            this.TableRows_Cell11,
            this.TableRows_Cell12,
            this.TableRows_Cell13,
            this.TableRows_Cell14,
            this.TableRows_Cell15,
            this.TableRows_Cell16,
            this.TableRows_Cell17,
            this.TableRows_Cell18});
            // 
            // LoadCycle
            // 
            this.LoadCycle.Components.Clear();
            // The LoadCycle page holds ten top-level components: page header, page footer, title,
            // HeaderBand2 with DataBand5, HeaderBand3, HeaderBand7, and HeaderBand6 followed by
            // DataBand4 and TableRows. Nested bands such as HeaderBand4 and DataBand3 are not in
            // this list because they are reached through Panel1 and HeaderBand7.
            this.LoadCycle.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.HeaderBand2,
            this.DataBand5,
            this.HeaderBand3,
            this.HeaderBand7,
            this.HeaderBand6,
            this.DataBand4,
            this.TableRows});
            // 
            // LoadCycleImport.PageHeaderBand2
            // 
            this.PageHeaderBand2.Components.Clear();
            this.PageHeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text2,
            this.Image3,
            this.Text3,
            this.HorizontalLinePrimitive1});
            // 
            // LoadCycleImport.PageFooterBand1
            // 
            this.PageFooterBand1.Components.Clear();
            this.PageFooterBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text4,
            this.Text8,
            this.Text16});
            // 
            // LoadCycleImport.ReportTitleBand1
            // 
            this.ReportTitleBand1.Components.Clear();
            this.ReportTitleBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text17,
            this.Image5});
            // 
            // LoadCycleImport.HeaderBand1
            // 
            this.HeaderBand1.Components.Clear();
            this.HeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text18});
            // 
            // LoadCycleImport.DataBand1
            // 
            this.DataBand1.Components.Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text19,
            this.Image6});
            // 
            // LoadCycleImport.HeaderBand5
            // 
            this.HeaderBand5.Components.Clear();
            this.HeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text20});
            // 
            // LoadCycleImport.Panel3
            // 
            this.Panel3.Components.Clear();
            // Panel3's only child is Clone1, so its visible content is entirely the cloned
            // TransmissionPanel.
            this.Panel3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Clone1});
            // 
            // LoadCycleImport.HeaderBand10
            // 
            this.HeaderBand10.Components.Clear();
            this.HeaderBand10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text21});
            // 
            // LoadCycleImport.DataBand6
            // 
            this.DataBand6.Components.Clear();
            this.DataBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text22,
            this.Text23,
            this.CheckBox2});
            // 
            // LoadCycleImport.Panel4
            // 
            this.Panel4.Components.Clear();
            this.Panel4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand10,
            this.DataBand6});
            // 
            // LoadCycleImport.HeaderBand8
            // 
            this.HeaderBand8.Components.Clear();
            this.HeaderBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel3,
            this.Panel4});
            // 
            // LoadCycleImport.HeaderBand9
            // 
            this.HeaderBand9.Components.Clear();
            this.HeaderBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text24});
            // 
            // LoadCycleImport.Table1
            // 
            this.Table1.Components.Clear();
            // Table1 receives TableCell1 to TableCell19 in numeric order, with TableCellCheckBox1
            // appended last.
            this.Table1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableCell1,
            this.TableCell2,
            this.TableCell3,
            this.TableCell4,
            this.TableCell5,
            this.TableCell6,
            this.TableCell7,
            this.TableCell8,
            this.TableCell9,
            this.TableCell10,
            this.TableCell11,
            this.TableCell12,
            this.TableCell13,
            this.TableCell14,
            this.TableCell15,
            this.TableCell16,
            this.TableCell17,
            this.TableCell18,
            this.TableCell19,
            this.TableCellCheckBox1});
            // 
            // LoadCycleImport
            // 
            this.LoadCycleImport.Components.Clear();
            // LoadCycleImport's ten top-level components mirror LoadCycle one for one. HeaderBand8
            // takes the place of HeaderBand7, and DataBand2 with Table1 takes the place of
            // DataBand4 with TableRows.
            this.LoadCycleImport.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand2,
            this.PageFooterBand1,
            this.ReportTitleBand1,
            this.HeaderBand1,
            this.DataBand1,
            this.HeaderBand5,
            this.HeaderBand8,
            this.HeaderBand9,
            this.DataBand2,
            this.Table1});
            // 
            // ConstantLoad.PageHeaderBand3
            // 
            this.PageHeaderBand3.Components.Clear();
            this.PageHeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text25,
            this.Image7,
            this.Text26,
            this.HorizontalLinePrimitive3});
            // 
            // ConstantLoad.PageFooterBand3
            // 
            this.PageFooterBand3.Components.Clear();
            this.PageFooterBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text27,
            this.Text28,
            this.Text29});
            // 
            // ConstantLoad.ReportTitleBand3
            // 
            this.ReportTitleBand3.Components.Clear();
            this.ReportTitleBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text30,
            this.Image8});
            // 
            // ConstantLoad.HeaderBand11
            // 
            this.HeaderBand11.Components.Clear();
            this.HeaderBand11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text31});
            // 
            // ConstantLoad.DataBand7
            // 
            this.DataBand7.Components.Clear();
            this.DataBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text32,
            this.Image9});
            // 
            // ConstantLoad.HeaderBand12
            // 
            this.HeaderBand12.Components.Clear();
            this.HeaderBand12.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text33});
            // 
            // ConstantLoad.HeaderBand13
            // 
            this.HeaderBand13.Components.Clear();
            this.HeaderBand13.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text34});
            // 
            // ConstantLoad.DataBand9
            // 
            this.DataBand9.Components.Clear();
            this.DataBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text35,
            this.Text36});
            // 
            // ConstantLoad.HeaderBand14
            // 
            this.HeaderBand14.Components.Clear();
            this.HeaderBand14.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text37});
            // 
            // ConstantLoad.DataBand10
            // 
            this.DataBand10.Components.Clear();
            this.DataBand10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text38,
            this.Text39,
            this.CheckBox3});
            // 
            // ConstantLoad.Panel6
            // 
            this.Panel6.Components.Clear();
            // Panel6 alternates header and data bands, HeaderBand13, DataBand9, HeaderBand14,
            // DataBand10, so each header sits directly before the data band it heads.
            this.Panel6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand13,
            this.DataBand9,
            this.HeaderBand14,
            this.DataBand10});
            // 
            // ConstantLoad.Panel7
            // 
            this.Panel7.Components.Clear();
            this.Panel7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Clone2});
            // 
            // ConstantLoad.Panel5
            // 
            this.Panel5.Components.Clear();
            // Panel5 holds Panel6 and then Panel7, placing the two local lists before the cloned
            // TransmissionPanel content.
            this.Panel5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel6,
            this.Panel7});
            // 
            // ConstantLoad.DataBand8
            // 
            this.DataBand8.Components.Clear();
            // DataBand8's single child is Panel5, so every per-row item of this band lives inside
            // that panel tree.
            this.DataBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel5});
            // 
            // ConstantLoad
            // 
            this.ConstantLoad.Components.Clear();
            // ConstantLoad has seven top-level components: page header, footer, title,
            // HeaderBand11 with DataBand7, and HeaderBand12 with DataBand8. Unlike the other two
            // pages, it has no table at page level.
            this.ConstantLoad.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand3,
            this.PageFooterBand3,
            this.ReportTitleBand3,
            this.HeaderBand11,
            this.DataBand7,
            this.HeaderBand12,
            this.DataBand8});
            // 
            // Pages
            // 
            this.Pages.Clear();
            // The page list is replaced with the three pages in this order, which is the order in
            // which they appear in the report.
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.LoadCycle,
            this.LoadCycleImport,
            this.ConstantLoad});
            // 
            // Styles
            // 
            this.Styles.Clear();
            // The report's style collection is replaced with these twenty-three styles. Components
            // refer to a style by its Name string, so a style that is renamed, or built but left
            // out of this list, is not found by components that name it. The ten styles built at
            // the top of this method are the last ten entries, in the order they were built.
            this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
            this.StyleTextContentStyle,
            this.StyleTextContentStyleBold,
            this.StyleHeadlineStyle,
            this.StyleGrayHeaderStyle,
            this.StyleStoneLightHeaderStyle,
            this.StyleTopLeftCellStyle,
            this.StyleLeftCellStyle,
            this.StyleRightCellStyle,
            this.StylePageHeaderStyle,
            this.StylePageFooterStyle,
            this.StyleRightCellStyle_Center,
            this.StyleRightCellStyle_Th,
            this.StyleRightCellStyle_Th_Inner,
            this.StyleRightCellStyle_Th_Center,
            this.StyleStoneLightHeaderStyle_TableSubHeader,
            this.StyleLeftCellStyle_Inner,
            this.StyleLeftCellStyle_BorderTop,
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left,
            this.StyleRightCellStyle_Th_Top,
            this.StyleTextContentStyle2nd,
            this.StyleRightCellStyle_Inner,
            this.StyleRightCellStyle_Top,
            this.StyleLeftCellStyle_Center_Text});
            // 
            // DevicePropertiesData
            // 
            this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(System.Byte[]), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string), null)});
            // The columns are declared before the business object is added to the dictionary. Each
            // column passes the same string as its name, source name and alias. The declared
            // types, a byte array for HeaderLogoBytes and a string for IdentifiableText, are the
            // value types the report expects from those fields.
            this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
            // 
            // LogoData
            // 
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(System.Byte[]), null)});
            // LogoData declares a single byte-array column, Logo, and is registered the same way.
            this.Dictionary.BusinessObjects.Add(this.LogoData);
            // 
            // LoadCycleDevicePropertiesData
            // 
            this.LoadCycleDevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Mode", "Mode", "Mode", typeof(int), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("WarningIcon", "WarningIcon", "WarningIcon", typeof(System.Byte[]), null)});
            // Mode is declared as int and IsFilled as bool, so expressions using them work with
            // typed values. WarningIcon is a byte array like the other image-named columns.
            this.Dictionary.BusinessObjects.Add(this.LoadCycleDevicePropertiesData);
        }
    }
}
