/*
 * Finishes building a two-page Stimulsoft report in code. It first creates the remaining cell and
 * header styles. It then links every band, panel, text, image, line and table cell to its page and
 * to its immediate parent. Last, it fills each container's Components list, the report's Pages and
 * Styles collections, and the data dictionary's business objects. The work runs in a fixed order:
 * property values first, then Page and Parent links, then membership in the collections that hold
 * them. Component and style fields that are used here but not assigned here must already hold
 * objects, or the first write to them throws NullReferenceException.
 */
using System;
using Reports;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Runs straight through with no branches and no return value, and every statement writes
        /// to fields of this report. Page and Parent links are set before the Components lists are
        /// rebuilt. The Styles collection is rebuilt only after every style object exists, so
        /// moving a block earlier can reference a field before it is assigned.
        /// </summary>
        public void InitializeComponent3()
        {
            // Completes the Th_Inner style by giving it its black text brush. That field must
            // already hold a StiStyle instance, because no style is constructed for it at this
            // point.
            this.StyleRightCellStyle_Th_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Th_Center is the bold header-cell variant that also centers text horizontally. With
            // both AllowUse flags true, its HorAlignment and VertAlignment are alignments the
            // style carries. The Name string set below, not the field name, is what identifies the
            // style in the report's Styles collection; here the field StyleX is given the name X.
            this.StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Lines are drawn on the top and left sides only, combined with the bitwise OR of
            // StiBorderSides flags. Color.FromArgb takes alpha, red, green and blue in that order,
            // so (255, 215, 225, 229) is fully opaque with red 215, green 225 and blue 229. The
            // same value is the fill of the left-cell styles further down. The 2 is the line width
            // and the pen is solid.
            this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // A transparent brush leaves whatever lies behind the cell visible. The left-cell
            // styles below paint an opaque fill instead.
            this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The size 8F is in points, the System.Drawing.Font default unit. If the named family
            // is not installed, System.Drawing substitutes another font, so the output can differ
            // between machines.
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Matches Th_Center in every setting except the border, which uses
            // StiBorderSides.None. The color, width and pen are still passed to StiBorder, but
            // with no sides selected no line is drawn.
            this.StyleRightCellStyle_Th_Center_NoBorder = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder.Name = "RightCellStyle_Th_Center_NoBorder";
            this.StyleRightCellStyle_Th_Center_NoBorder.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center_NoBorder.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center_NoBorder.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center_NoBorder.Image = null;
            this.StyleRightCellStyle_Th_Center_NoBorder.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center_NoBorder.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // TableSubHeader carries a Description and sets VertAlignment, but it sets neither
            // AllowUse flag, so both flags keep the values StiStyle starts with. It draws top and
            // bottom lines. Unlike the other header styles here, it uses Arial rather than
            // Microsoft YaHei.
            this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The right-cell styles pass false as the last StiBorder argument. This border, like
            // those of the left-cell and subheader styles, passes true.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The fill (255, 135, 155, 170) is opaque, and each of its red, green and blue values
            // is lower than in the (215, 225, 229) cell color. Subheader rows therefore come out
            // darker than left cells.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Left-cell styles reverse the right-cell scheme: the fill is the opaque (255, 215,
            // 225, 229) color and the border lines are white. LeftCellStyle_Inner draws left and
            // bottom lines. AllowUseHorAlignment is true but no HorAlignment is assigned, so the
            // horizontal alignment it carries is the StiStyle default.
            this.StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // BorderTop differs from LeftCellStyle_Inner only in the sides it draws: top and
            // bottom instead of left and bottom.
            this.StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The left-hand subheader variant keeps the darker subheader fill but draws only a
            // white bottom line. It uses bold Microsoft YaHei where TableSubHeader uses Arial.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Th_Top is a bold header cell with bottom and left lines. It sets no HorAlignment, so
            // vertical centering is its only explicit alignment.
            this.StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Bottom and left sides in the light line color. As in every right-cell style, the
            // last StiBorder flag is false.
            this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // TextContentStyle2nd is plain 8-point text with no border sides, a transparent fill
            // and gray rather than black text. It sets no alignment values and no AllowUse flags.
            this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
            // RightCellStyle_Inner is the non-bold right cell with only a top line. It uses
            // regular 8-point Microsoft YaHei, a transparent fill and the light line color.
            this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // RightCellStyle_Top shares every setting with RightCellStyle_Inner except the border,
            // which is StiBorderSides.Left only, so it draws a single left line.
            this.StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The last style built in this method. It centers text both ways and draws a white
            // bottom line over the light opaque fill. Its font and colors match the other
            // left-cell styles.
            this.StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);

            // Holds two entries that are the same path ending in Rows, one compared with > 0 and
            // one with == 0. A Rows count of 3 matches the first text and a count of 0 matches the
            // second. This method only stores the strings; it does not evaluate them.
            this.DataBandsUsedInPageTotals = new string[] {
                "CommonOverviewData.AxesInformationData.Rows>0",
                "CommonOverviewData.AxesInformationData.Rows==0"};

            // Each page is given this report as its owner. Every component below then gets Page
            // set to the page it prints on, and Parent set to the container directly above it: a
            // page, band, panel or table.
            this.Page1.Report = this;
            // The watermark objects are assigned here, not created. Page1_Watermark and
            // Page2_Watermark must already hold the objects meant for each page.
            this.Page1.Watermark = this.Page1_Watermark;

            // Page-level bands (page header, page footer, report title, header band and data band)
            // take the page itself as Parent. The texts, images and lines inside them point to
            // their band.
            this.PageHeaderBand1.Page = this.Page1;
            this.PageHeaderBand1.Parent = this.Page1;

            // Text12, Text42, Image2 and HorizontalLinePrimitive2 belong to the page-one page
            // header. The same four appear, in that order, in PageHeaderBand1's list further down.
            this.Text12.Page = this.Page1;
            this.Text12.Parent = this.PageHeaderBand1;

            this.Text42.Page = this.Page1;
            this.Text42.Parent = this.PageHeaderBand1;

            this.Image2.Page = this.Page1;
            this.Image2.Parent = this.PageHeaderBand1;

            this.HorizontalLinePrimitive2.Page = this.Page1;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;

            this.PageFooterBand2.Page = this.Page1;
            this.PageFooterBand2.Parent = this.Page1;

            this.Text13.Page = this.Page1;
            this.Text13.Parent = this.PageFooterBand2;

            this.Text14.Page = this.Page1;
            this.Text14.Parent = this.PageFooterBand2;

            this.Text118.Page = this.Page1;
            this.Text118.Parent = this.PageFooterBand2;

            this.ReportTitleBand2.Page = this.Page1;
            this.ReportTitleBand2.Parent = this.Page1;

            this.Text1.Page = this.Page1;
            this.Text1.Parent = this.ReportTitleBand2;

            this.Image5.Page = this.Page1;
            this.Image5.Parent = this.ReportTitleBand2;

            this.HeaderBand2.Page = this.Page1;
            this.HeaderBand2.Parent = this.Page1;

            this.Text5.Page = this.Page1;
            this.Text5.Parent = this.HeaderBand2;

            // DataBand2 holds the nested structure of page one. Panel4 sits inside it, and inside
            // Panel4 are Panel2, Panel3 and Panel1, each of which again holds bands, an image or a
            // table. Every item in this chain takes Page1 as its Page, however deep it sits.
            this.DataBand2.Page = this.Page1;
            this.DataBand2.Parent = this.Page1;

            this.Panel4.Page = this.Page1;
            this.Panel4.Parent = this.DataBand2;

            this.Panel2.Page = this.Page1;
            this.Panel2.Parent = this.Panel4;

            // Bands can sit inside a panel. HeaderBand6 and DataBand6 have Panel2 as Parent rather
            // than the page, and Table1 sits beside them in the same panel.
            this.HeaderBand6.Page = this.Page1;
            this.HeaderBand6.Parent = this.Panel2;

            this.Text21.Page = this.Page1;
            this.Text21.Parent = this.HeaderBand6;

            this.DataBand6.Page = this.Page1;
            this.DataBand6.Parent = this.Panel2;

            // Table cells name the table, not the panel, as Parent. Table1 has eight cells,
            // Table1_Cell1 to Table1_Cell8.
            this.Table1.Page = this.Page1;
            this.Table1.Parent = this.Panel2;

            this.Table1_Cell1.Page = this.Page1;
            this.Table1_Cell1.Parent = this.Table1;

            this.Table1_Cell2.Page = this.Page1;
            this.Table1_Cell2.Parent = this.Table1;

            this.Table1_Cell3.Page = this.Page1;
            this.Table1_Cell3.Parent = this.Table1;

            this.Table1_Cell4.Page = this.Page1;
            this.Table1_Cell4.Parent = this.Table1;

            this.Table1_Cell5.Page = this.Page1;
            this.Table1_Cell5.Parent = this.Table1;

            this.Table1_Cell6.Page = this.Page1;
            this.Table1_Cell6.Parent = this.Table1;

            this.Table1_Cell7.Page = this.Page1;
            this.Table1_Cell7.Parent = this.Table1;

            this.Table1_Cell8.Page = this.Page1;
            this.Table1_Cell8.Parent = this.Table1;

            this.Panel3.Page = this.Page1;
            this.Panel3.Parent = this.Panel4;

            this.Image1.Page = this.Page1;
            this.Image1.Parent = this.Panel3;

            // Panel1 holds a group header with one text, a data band with three texts and a group
            // footer, all parented to the panel.
            this.Panel1.Page = this.Page1;
            this.Panel1.Parent = this.Panel4;

            this.GroupHeaderBand1.Page = this.Page1;
            this.GroupHeaderBand1.Parent = this.Panel1;

            this.Text2.Page = this.Page1;
            this.Text2.Parent = this.GroupHeaderBand1;

            this.DataBand1.Page = this.Page1;
            this.DataBand1.Parent = this.Panel1;

            this.Text3.Page = this.Page1;
            this.Text3.Parent = this.DataBand1;

            this.Text4.Page = this.Page1;
            this.Text4.Parent = this.DataBand1;

            this.Text9.Page = this.Page1;
            this.Text9.Parent = this.DataBand1;

            this.GroupFooterBand1.Page = this.Page1;
            this.GroupFooterBand1.Parent = this.Panel1;

            // Page two repeats the same pattern with its own header, footer and watermark, so
            // every component from here down to the last table cell takes Page2 as Page. A
            // component copied from page one needs its Page changed as well as its Parent.
            this.Page2.Report = this;
            this.Page2.Watermark = this.Page2_Watermark;

            this.PageHeaderBand3.Page = this.Page2;
            this.PageHeaderBand3.Parent = this.Page2;

            this.Image4.Page = this.Page2;
            this.Image4.Parent = this.PageHeaderBand3;

            this.Text6.Page = this.Page2;
            this.Text6.Parent = this.PageHeaderBand3;

            this.Text7.Page = this.Page2;
            this.Text7.Parent = this.PageHeaderBand3;

            this.HorizontalLinePrimitive1.Page = this.Page2;
            this.HorizontalLinePrimitive1.Parent = this.PageHeaderBand3;

            this.PageFooterBand3.Page = this.Page2;
            this.PageFooterBand3.Parent = this.Page2;

            this.Text8.Page = this.Page2;
            this.Text8.Parent = this.PageFooterBand3;

            this.Text10.Page = this.Page2;
            this.Text10.Parent = this.PageFooterBand3;

            this.Text11.Page = this.Page2;
            this.Text11.Parent = this.PageFooterBand3;

            this.HeaderBand3.Page = this.Page2;
            this.HeaderBand3.Parent = this.Page2;

            this.Text40.Page = this.Page2;
            this.Text40.Parent = this.HeaderBand3;

            // HeaderBand12 and HeaderBand1 each carry twelve texts, the same count as the cells of
            // Table4 below.
            this.HeaderBand12.Page = this.Page2;
            this.HeaderBand12.Parent = this.Page2;

            this.Text15.Page = this.Page2;
            this.Text15.Parent = this.HeaderBand12;

            this.Text16.Page = this.Page2;
            this.Text16.Parent = this.HeaderBand12;

            this.Text19.Page = this.Page2;
            this.Text19.Parent = this.HeaderBand12;

            this.Text22.Page = this.Page2;
            this.Text22.Parent = this.HeaderBand12;

            this.Text24.Page = this.Page2;
            this.Text24.Parent = this.HeaderBand12;

            this.Text26.Page = this.Page2;
            this.Text26.Parent = this.HeaderBand12;

            this.Text28.Page = this.Page2;
            this.Text28.Parent = this.HeaderBand12;

            this.Text30.Page = this.Page2;
            this.Text30.Parent = this.HeaderBand12;

            this.Text32.Page = this.Page2;
            this.Text32.Parent = this.HeaderBand12;

            this.Text34.Page = this.Page2;
            this.Text34.Parent = this.HeaderBand12;

            this.Text36.Page = this.Page2;
            this.Text36.Parent = this.HeaderBand12;

            this.Text38.Page = this.Page2;
            this.Text38.Parent = this.HeaderBand12;

            this.HeaderBand1.Page = this.Page2;
            this.HeaderBand1.Parent = this.Page2;

            this.Text17.Page = this.Page2;
            this.Text17.Parent = this.HeaderBand1;

            this.Text18.Page = this.Page2;
            this.Text18.Parent = this.HeaderBand1;

            this.Text20.Page = this.Page2;
            this.Text20.Parent = this.HeaderBand1;

            this.Text23.Page = this.Page2;
            this.Text23.Parent = this.HeaderBand1;

            this.Text25.Page = this.Page2;
            this.Text25.Parent = this.HeaderBand1;

            this.Text27.Page = this.Page2;
            this.Text27.Parent = this.HeaderBand1;

            this.Text29.Page = this.Page2;
            this.Text29.Parent = this.HeaderBand1;

            this.Text31.Page = this.Page2;
            this.Text31.Parent = this.HeaderBand1;

            this.Text33.Page = this.Page2;
            this.Text33.Parent = this.HeaderBand1;

            this.Text35.Page = this.Page2;
            this.Text35.Parent = this.HeaderBand1;

            this.Text37.Page = this.Page2;
            this.Text37.Parent = this.HeaderBand1;

            this.Text39.Page = this.Page2;
            this.Text39.Parent = this.HeaderBand1;

            // The page-two data chain runs from DataBand3 to Panel5, then to Table4, then to its
            // twelve cells TableCell25 to TableCell36.
            this.DataBand3.Page = this.Page2;
            this.DataBand3.Parent = this.Page2;

            this.Panel5.Page = this.Page2;
            this.Panel5.Parent = this.DataBand3;

            this.Table4.Page = this.Page2;
            this.Table4.Parent = this.Panel5;

            this.TableCell25.Page = this.Page2;
            this.TableCell25.Parent = this.Table4;

            this.TableCell26.Page = this.Page2;
            this.TableCell26.Parent = this.Table4;

            this.TableCell27.Page = this.Page2;
            this.TableCell27.Parent = this.Table4;

            this.TableCell28.Page = this.Page2;
            this.TableCell28.Parent = this.Table4;

            this.TableCell29.Page = this.Page2;
            this.TableCell29.Parent = this.Table4;

            this.TableCell30.Page = this.Page2;
            this.TableCell30.Parent = this.Table4;

            this.TableCell31.Page = this.Page2;
            this.TableCell31.Parent = this.Table4;

            this.TableCell32.Page = this.Page2;
            this.TableCell32.Parent = this.Table4;

            this.TableCell33.Page = this.Page2;
            this.TableCell33.Parent = this.Table4;

            this.TableCell34.Page = this.Page2;
            this.TableCell34.Parent = this.Table4;

            this.TableCell35.Page = this.Page2;
            this.TableCell35.Parent = this.Table4;

            this.TableCell36.Page = this.Page2;
            this.TableCell36.Parent = this.Table4;
            // Subscribes the report's own handler to EndRender. Each += adds one more
            // subscription, so running this method twice on the same report makes the handler run
            // twice per render.
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            // 
            // PageHeaderBand1
            // 
            this.PageHeaderBand1.Components.Clear();
            // Each container list is emptied and then refilled with exactly the listed components,
            // in the listed order. The Clear keeps a rerun from appending duplicates. The Parent
            // set above must match the container whose list holds the component, so moving a
            // component means changing both its Parent and the list it appears in.
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Text42,
            this.Image2,
            this.HorizontalLinePrimitive2});
            // 
            // PageFooterBand2
            // 
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text13,
            this.Text14,
            this.Text118});
            // 
            // ReportTitleBand2
            // 
            this.ReportTitleBand2.Components.Clear();
            this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Image5});
            // 
            // HeaderBand2
            // 
            this.HeaderBand2.Components.Clear();
            this.HeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text5});
            // 
            // HeaderBand6
            // 
            this.HeaderBand6.Components.Clear();
            this.HeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text21});
            // 
            // Table1
            // 
            this.Table1.Components.Clear();
            // The order of this array is the order the table keeps, from Table1_Cell1 first to
            // Table1_Cell8 last.
            this.Table1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table1_Cell1,
            this.Table1_Cell2,
            this.Table1_Cell3,
            this.Table1_Cell4,
            this.Table1_Cell5,
            this.Table1_Cell6,
            this.Table1_Cell7,
            this.Table1_Cell8});
            // 
            // Panel2
            // 
            this.Panel2.Components.Clear();
            // Lists are filled from the inside out. Table1 and the band lists in Panel2 are
            // complete before Panel2 is filled, Panel2 before Panel4, Panel4 before DataBand2, and
            // DataBand2 before Page1.
            this.Panel2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand6,
            this.DataBand6,
            this.Table1});
            // 
            // Panel3
            // 
            this.Panel3.Components.Clear();
            this.Panel3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Image1});
            // 
            // GroupHeaderBand1
            // 
            this.GroupHeaderBand1.Components.Clear();
            this.GroupHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text2});
            // 
            // DataBand1
            // 
            this.DataBand1.Components.Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text3,
            this.Text4,
            this.Text9});
            // 
            // Panel1
            // 
            this.Panel1.Components.Clear();
            // GroupHeaderBand1, DataBand1 and GroupFooterBand1 go into Panel1 in that order:
            // header, then data, then footer.
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.GroupHeaderBand1,
            this.DataBand1,
            this.GroupFooterBand1});
            // 
            // Panel4
            // 
            this.Panel4.Components.Clear();
            // Panel4's children are listed as Panel2, Panel3, Panel1, which is not numeric order.
            // The array order is the order the panel keeps.
            this.Panel4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel2,
            this.Panel3,
            this.Panel1});
            // 
            // DataBand2
            // 
            this.DataBand2.Components.Clear();
            this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel4});
            // 
            // Page1
            // 
            this.Page1.Components.Clear();
            // Five bands go onto Page1. The footer is listed before the title, header and data
            // bands, and Page1.Components keeps that array order.
            this.Page1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.HeaderBand2,
            this.DataBand2});
            // 
            // PageHeaderBand3
            // 
            this.PageHeaderBand3.Components.Clear();
            this.PageHeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Image4,
            this.Text6,
            this.Text7,
            this.HorizontalLinePrimitive1});
            // 
            // PageFooterBand3
            // 
            this.PageFooterBand3.Components.Clear();
            this.PageFooterBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text8,
            this.Text10,
            this.Text11});
            // 
            // HeaderBand3
            // 
            this.HeaderBand3.Components.Clear();
            this.HeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text40});
            // 
            // HeaderBand12
            // 
            this.HeaderBand12.Components.Clear();
            this.HeaderBand12.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text15,
            this.Text16,
            this.Text19,
            this.Text22,
            this.Text24,
            this.Text26,
            this.Text28,
            this.Text30,
            this.Text32,
            this.Text34,
            this.Text36,
            this.Text38});
            // 
            // HeaderBand1
            // 
            this.HeaderBand1.Components.Clear();
            this.HeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text17,
            this.Text18,
            this.Text20,
            this.Text23,
            this.Text25,
            this.Text27,
            this.Text29,
            this.Text31,
            this.Text33,
            this.Text35,
            this.Text37,
            this.Text39});
            // 
            // Table4
            // 
            this.Table4.Components.Clear();
            // Table4's twelve cells are listed in numeric order, TableCell25 through TableCell36.
            this.Table4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableCell25,
            this.TableCell26,
            this.TableCell27,
            this.TableCell28,
            this.TableCell29,
            this.TableCell30,
            this.TableCell31,
            this.TableCell32,
            this.TableCell33,
            this.TableCell34,
            this.TableCell35,
            this.TableCell36});
            // 
            // Panel5
            // 
            this.Panel5.Components.Clear();
            this.Panel5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table4});
            // 
            // DataBand3
            // 
            this.DataBand3.Components.Clear();
            this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel5});
            // 
            // Page2
            // 
            this.Page2.Components.Clear();
            // Six bands go onto Page2. The page header and page footer come first, then
            // HeaderBand3, HeaderBand12 and HeaderBand1 in that order, and DataBand3 comes last.
            this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand3,
            this.PageFooterBand3,
            this.HeaderBand3,
            this.HeaderBand12,
            this.HeaderBand1,
            this.DataBand3});
            // 
            // Pages collection
            // 
            this.Pages.Clear();
            // Pages are cleared and refilled so the report holds exactly these two pages, with
            // Page1 first. A page built above but left out of this array is not in the report's
            // Pages collection.
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.Page1,
            this.Page2});
            // 
            // Style collection
            // 
            this.Styles.Clear();
            // Twenty-five styles are added: ten base styles first, then the variants, including
            // the eleven built in this method. A style that is configured but not listed here is
            // not in the report's Styles collection, so a component that refers to its Name will
            // not find it there.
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
            this.StyleRightCellStyle_Th_NoBorder,
            this.StyleRightCellStyle_Th_Inner,
            this.StyleRightCellStyle_Th_Center,
            this.StyleRightCellStyle_Th_Center_NoBorder,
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
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string), null)});
            // Each business object gets its typed columns before it is registered in the
            // dictionary. In each StiDataColumn the three identical strings repeat the column
            // name, and the Type argument (byte[], string or bool) sets the value type of that
            // column. Unlike the component, page and style collections, neither Columns nor
            // BusinessObjects is cleared first, so this part adds to whatever they already hold.
            this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
            // 
            // LogoData
            // 
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null)});
            // LogoData has a single column, Logo, of type byte[].
            this.Dictionary.BusinessObjects.Add(this.LogoData);
            // 
            // MechanicsPropertiesData
            // 
            this.MechanicsPropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null)});
            // MechanicsPropertiesData gets one bool column, IsFilled, and is the last business
            // object registered. This is the last statement in the method.
            this.Dictionary.BusinessObjects.Add(this.MechanicsPropertiesData);
        }
    }
}
