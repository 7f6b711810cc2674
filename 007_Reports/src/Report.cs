#pragma warning disable 1591

namespace Reports
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.ComponentModel;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    


    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Every field this method touches but does not construct must already be non-null when it
        /// runs, or the first access throws NullReferenceException. That includes
        /// StyleGrayHeaderStyle, the three styles listed only in the Styles collection, Page2,
        /// Page2_Watermark, every band and component, and both business objects. The method is not
        /// idempotent. The EndRender subscription, the Columns.AddRange calls and the
        /// BusinessObjects.Add calls are never cleared, so a second call attaches the handler twice
        /// and adds the columns and data sources again.
        /// </summary>
        public void InitializeComponent2()
        {
            //
            // StyleGrayHeaderStyle
            //
            this.StyleGrayHeaderStyle.Image = null;
            this.StyleGrayHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // White text is unique to this style. Every other style set in this method uses black
            // text, except StyleTextContentStyle2nd, which uses gray.
            this.StyleGrayHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
            // 
            // StyleStoneLightHeaderStyle
            // 
            this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
            // Both Allow flags are set so this style's horizontal and vertical alignment values
            // are applied to components using it. Most cell styles below repeat the pair.
            // StylePageFooterStyle sets only the vertical flag. The two TableSubHeader styles and
            // StyleTextContentStyle2nd set neither.
            this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
            this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
            // Description and Name carry the same text here. Only the header, page and subheader
            // styles set a Description; the cell styles set only Name.
            this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Borders all four sides, using the same opaque ARGB value (alpha 255) as the fill on
            // the next line, with border size argument 2. The final constructor argument is true,
            // as on the left-cell and subheader styles. The right-cell styles pass false.
            this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The fill repeats the border's ARGB value exactly. The two subheader styles reuse
            // this value as their fill, which ties the three header looks together.
            this.StyleStoneLightHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))));
            // Microsoft YaHei at 8 points is the base font for the cell styles. Variants change
            // only size (7.5 on names ending in _Small) or weight (bold on names containing _Th).
            // The exceptions are the page header (11), page footer (7) and the Arial subheader
            // style.
            this.StyleStoneLightHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleStoneLightHeaderStyle.Image = null;
            // Every style configured in this method sets Image to null and uses a red
            // NegativeTextBrush, so negative values render red in any of them. Only TextBrush,
            // fonts, fills, borders and alignment vary between styles.
            this.StyleStoneLightHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleTopLeftCellStyle
            // 
            this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
            this.StyleTopLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // With sides None, no edge is drawn. The color and size arguments repeat the ones the
            // right-cell styles use for their visible borders.
            this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // A transparent fill lets whatever lies beneath the component show through. The
            // left-cell styles are the ones that paint a solid fill.
            this.StyleTopLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTopLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTopLeftCellStyle.Image = null;
            this.StyleTopLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTopLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleLeftCellStyle
            // 
            this.StyleLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle.Name = "LeftCellStyle";
            this.StyleLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Only the left edge gets a border, and it is white. The fill on the next line uses
            // the same ARGB value the right-cell styles use for their border lines. As a result,
            // left-hand cells read as filled blocks, while right-hand cells stay transparent with
            // lines in that color.
            this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
            this.StyleLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle.Image = null;
            this.StyleLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle
            // 
            this.StyleRightCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle.AllowUseHorAlignment = true;
            this.StyleRightCellStyle.AllowUseVertAlignment = true;
            this.StyleRightCellStyle.Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Draws only the top and right edges. With cells placed side by side, each cell's
            // right edge serves as the boundary with its neighbour, so no shared edge is drawn
            // twice. The final argument is false, unlike the left-cell styles.
            this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle.Image = null;
            this.StyleRightCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StylePageHeaderStyle
            // 
            this.StylePageHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageHeaderStyle.AllowUseHorAlignment = true;
            this.StylePageHeaderStyle.AllowUseVertAlignment = true;
            this.StylePageHeaderStyle.Description = "PageHeaderStyle";
            this.StylePageHeaderStyle.Name = "PageHeaderStyle";
            // Bottom is the only vertical alignment other than Center among the styles set here.
            // Text in page-header components using this style sits on the lower edge of its box.
            this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            // No sides are drawn, so this border's own color and size argument of 1 are never
            // painted. They differ from the values shared by the cell styles.
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(77)), ((System.Byte)(184)), ((System.Byte)(211))), 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // At 11 points, this is the largest font among the styles configured in this method.
            this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StylePageFooterStyle
            // 
            this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
            // Only vertical alignment is enabled. With no AllowUseHorAlignment, this style does
            // not apply a horizontal alignment, and each footer component keeps its own.
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // At 7 points, this is the smallest font here, below the 7.5-point _Small variants.
            this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Center
            // 
            this.StyleRightCellStyle_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
            // Apart from this HorAlignment line, this style matches RightCellStyle property for
            // property. Styles without a HorAlignment line keep the StiStyle default horizontal
            // alignment.
            this.StyleRightCellStyle_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Center.Image = null;
            this.StyleRightCellStyle_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th
            // 
            this.StyleRightCellStyle_Th = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
            // The _Th family copies RightCellStyle but uses a bold font. The suffixes after _Th
            // vary the drawn border sides and the horizontal alignment.
            this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The FontStyle.Bold argument is the only difference between this style and
            // RightCellStyle.
            this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th_NoBorder
            // 
            this.StyleRightCellStyle_Th_NoBorder = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_NoBorder.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder.Name = "RightCellStyle_Th_NoBorder";
            this.StyleRightCellStyle_Th_NoBorder.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Same as RightCellStyle_Th except the border sides are None, so bold header text sits
            // in a cell with no lines.
            this.StyleRightCellStyle_Th_NoBorder.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_NoBorder.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_NoBorder.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_NoBorder.Image = null;
            this.StyleRightCellStyle_Th_NoBorder.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_NoBorder.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th_Inner
            // 
            this.StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Only the right edge is drawn, dropping the top edge that RightCellStyle_Th has.
            this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Inner.Image = null;
            this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th_Center
            // 
            this.StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            // Combines the bold _Th font with centered horizontal text and the top and right
            // border of RightCellStyle.
            this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th_Center_NoBorder
            // 
            this.StyleRightCellStyle_Th_Center_NoBorder = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder.Name = "RightCellStyle_Th_Center_NoBorder";
            this.StyleRightCellStyle_Th_Center_NoBorder.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Centered, bold and without any drawn edge. It differs from RightCellStyle_Th_Center
            // only in the sides argument.
            this.StyleRightCellStyle_Th_Center_NoBorder.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center_NoBorder.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center_NoBorder.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center_NoBorder.Image = null;
            this.StyleRightCellStyle_Th_Center_NoBorder.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center_NoBorder.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleStoneLightHeaderStyle_TableSubHeader
            // 
            this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
            // Neither Allow flag is set on this style. The VertAlignment of Center on the next
            // lines is therefore not marked for use, unlike the cell styles. The Description here
            // is free text rather than a copy of the Name.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Top and left edges in the right-cell border color, with the final argument true. The
            // fill matches StoneLightHeaderStyle, so subheader rows share the header's background.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))));
            // Arial is used here instead of Microsoft YaHei. This is the only style set in this
            // method with a different font family.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleLeftCellStyle_Inner
            // 
            this.StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // White borders on both left and right edges, over the same solid fill as
            // LeftCellStyle.
            this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
            this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleLeftCellStyle_BorderTop
            // 
            this.StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // White borders on the top and left edges. The added top edge is what separates it
            // from LeftCellStyle.
            this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
            this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleStoneLightHeaderStyle_TableSubHeader_Left
            // 
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Shares the header fill of StoneLightHeaderStyle_TableSubHeader, but it draws only a
            // white left edge and uses Microsoft YaHei bold instead of Arial bold. Like that
            // style, it sets no Allow flags.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th_Top
            // 
            this.StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The code draws left and right edges, not a top edge, despite the suffix in this
            // style's name. Code that picks it should go by these sides.
            this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleTextContentStyle2nd
            // 
            this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
            // No alignment flags or VertAlignment are set here. Components using this style keep
            // their own text alignment.
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // Gray text marks this as the secondary text style. Every other cell and page style
            // set here uses black or white.
            this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
            // 
            // StyleRightCellStyle_Inner
            // 
            this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Only the top edge is drawn, in the right-cell border color. This style has no right
            // edge, unlike RightCellStyle.
            this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Top
            // 
            this.StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Only the right edge is drawn. This style's border sides match
            // RightCellStyle_Th_Inner, though it uses the regular-weight font.
            this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleLeftCellStyle_Center_Text
            // 
            this.StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            // This is LeftCellStyle with centered horizontal text: the same white left edge, solid
            // fill and 8-point regular font.
            this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th_Center_NoBorder_Small
            // 
            this.StyleRightCellStyle_Th_Center_NoBorder_Small = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.Name = "RightCellStyle_Th_Center_NoBorder_Small";
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The _Small variants repeat their 8-point counterparts at 7.5 points. Here that is
            // RightCellStyle_Th_Center_NoBorder in a smaller bold font.
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.Font = new System.Drawing.Font("Microsoft YaHei", 7.5F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.Image = null;
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center_NoBorder_Small.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Th_NoBorder_Small
            // 
            this.StyleRightCellStyle_Th_NoBorder_Small = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_NoBorder_Small.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder_Small.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder_Small.Name = "RightCellStyle_Th_NoBorder_Small";
            this.StyleRightCellStyle_Th_NoBorder_Small.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_NoBorder_Small.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_NoBorder_Small.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // This is RightCellStyle_Th_NoBorder at 7.5 points: bold, no drawn edges and the
            // default horizontal alignment.
            this.StyleRightCellStyle_Th_NoBorder_Small.Font = new System.Drawing.Font("Microsoft YaHei", 7.5F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_NoBorder_Small.Image = null;
            this.StyleRightCellStyle_Th_NoBorder_Small.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_NoBorder_Small.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleLeftCellStyle_Small
            // 
            this.StyleLeftCellStyle_Small = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Small.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Small.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Small.Name = "LeftCellStyle_Small";
            this.StyleLeftCellStyle_Small.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Small.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Small.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
            // This is LeftCellStyle at 7.5 points, keeping its white left edge and solid fill.
            this.StyleLeftCellStyle_Small.Font = new System.Drawing.Font("Microsoft YaHei", 7.5F);
            this.StyleLeftCellStyle_Small.Image = null;
            this.StyleLeftCellStyle_Small.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Small.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Small
            // 
            this.StyleRightCellStyle_Small = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Small.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Small.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Small.Name = "RightCellStyle_Small";
            this.StyleRightCellStyle_Small.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Small.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Small.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // This is RightCellStyle at 7.5 points, with the same top and right border.
            this.StyleRightCellStyle_Small.Font = new System.Drawing.Font("Microsoft YaHei", 7.5F);
            this.StyleRightCellStyle_Small.Image = null;
            this.StyleRightCellStyle_Small.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Small.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // StyleRightCellStyle_Center_Small
            // 
            this.StyleRightCellStyle_Center_Small = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Center_Small.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center_Small.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Center_Small.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center_Small.Name = "RightCellStyle_Center_Small";
            this.StyleRightCellStyle_Center_Small.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Center_Small.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Center_Small.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // This is RightCellStyle_Center at 7.5 points. It is the last style built before the
            // page and components are wired.
            this.StyleRightCellStyle_Center_Small.Font = new System.Drawing.Font("Microsoft YaHei", 7.5F);
            this.StyleRightCellStyle_Center_Small.Image = null;
            this.StyleRightCellStyle_Center_Small.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Center_Small.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // 
            // Report
            // 
            this.DataBandsUsedInPageTotals = new string[] {
        "CommonOverviewData.AxesInformationData.Rows>0",
        "CommonOverviewData.AxesInformationData.Rows==0"};
            // 
            // Page2
            // 
            this.Page2.Report = this;
            // Just above, Page2 was bound to this report. DataBandsUsedInPageTotals was given two
            // complementary expressions on CommonOverviewData.AxesInformationData, Rows>0 and
            // Rows==0, so exactly one holds for any row count, including zero. Page2_Watermark is
            // assigned here and must already be constructed.
            this.Page2.Watermark = this.Page2_Watermark;
            // 
            // PageHeaderBand1
            // 
            this.PageHeaderBand1.Page = this.Page2;
            // Each component gets two links. Page always points to Page2, the report's only page.
            // Parent points to the direct container, and the nesting runs Page2, then DataBand2,
            // then Panel1, then the bands inside Panel1.
            this.PageHeaderBand1.Parent = this.Page2;
            // 
            // Text12
            // 
            this.Text12.Page = this.Page2;
            // Text12, Text42, Image1 and HorizontalLinePrimitive2 all take PageHeaderBand1 as
            // their parent. They are later added to that band's collection in the same order.
            this.Text12.Parent = this.PageHeaderBand1;
            // 
            // Text42
            // 
            this.Text42.Page = this.Page2;
            this.Text42.Parent = this.PageHeaderBand1;
            // 
            // Image1
            // 
            this.Image1.Page = this.Page2;
            this.Image1.Parent = this.PageHeaderBand1;
            // 
            // HorizontalLinePrimitive2
            // 
            this.HorizontalLinePrimitive2.Page = this.Page2;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            // 
            // PageFooterBand2
            // 
            this.PageFooterBand2.Page = this.Page2;
            // The footer band hangs directly off Page2. Its three text components follow as
            // children.
            this.PageFooterBand2.Parent = this.Page2;
            // 
            // Text118
            // 
            this.Text118.Page = this.Page2;
            this.Text118.Parent = this.PageFooterBand2;
            // 
            // Text13
            // 
            this.Text13.Page = this.Page2;
            this.Text13.Parent = this.PageFooterBand2;
            // 
            // Text14
            // 
            this.Text14.Page = this.Page2;
            this.Text14.Parent = this.PageFooterBand2;
            // 
            // ReportTitleBand2
            // 
            this.ReportTitleBand2.Page = this.Page2;
            // The title band is the third band placed directly on Page2. It holds Text11 and
            // Image2.
            this.ReportTitleBand2.Parent = this.Page2;
            // 
            // Text11
            // 
            this.Text11.Page = this.Page2;
            this.Text11.Parent = this.ReportTitleBand2;
            // 
            // Image2
            // 
            this.Image2.Page = this.Page2;
            this.Image2.Parent = this.ReportTitleBand2;
            // 
            // DataBand2
            // 
            this.DataBand2.Page = this.Page2;
            // DataBand2 is the only data band placed directly on the page. Everything in the inner
            // table lives under it.
            this.DataBand2.Parent = this.Page2;
            // 
            // Panel1
            // 
            this.Panel1.Page = this.Page2;
            // Panel1 is DataBand2's only child. It holds the header band, two group header bands
            // and DataBand1, so that whole table is laid out inside DataBand2's area.
            this.Panel1.Parent = this.DataBand2;
            // 
            // HeaderBand5
            // 
            this.HeaderBand5.Page = this.Page2;
            // HeaderBand5 is the first band inside Panel1. Its fourteen text components are the
            // table's column headings.
            this.HeaderBand5.Parent = this.Panel1;
            // 
            // Text1
            // 
            this.Text1.Page = this.Page2;
            this.Text1.Parent = this.HeaderBand5;
            // 
            // Text2
            // 
            this.Text2.Page = this.Page2;
            this.Text2.Parent = this.HeaderBand5;
            // 
            // Text4
            // 
            this.Text4.Page = this.Page2;
            this.Text4.Parent = this.HeaderBand5;
            // 
            // Text15
            // 
            this.Text15.Page = this.Page2;
            this.Text15.Parent = this.HeaderBand5;
            // 
            // Text17
            // 
            this.Text17.Page = this.Page2;
            this.Text17.Parent = this.HeaderBand5;
            // 
            // Text18
            // 
            this.Text18.Page = this.Page2;
            this.Text18.Parent = this.HeaderBand5;
            // 
            // Text19
            // 
            this.Text19.Page = this.Page2;
            this.Text19.Parent = this.HeaderBand5;
            // 
            // Text20
            // 
            this.Text20.Page = this.Page2;
            this.Text20.Parent = this.HeaderBand5;
            // 
            // Text25
            // 
            this.Text25.Page = this.Page2;
            this.Text25.Parent = this.HeaderBand5;
            // 
            // Text5
            // 
            this.Text5.Page = this.Page2;
            this.Text5.Parent = this.HeaderBand5;
            // 
            // Text28
            // 
            this.Text28.Page = this.Page2;
            this.Text28.Parent = this.HeaderBand5;
            // 
            // Text30
            // 
            this.Text30.Page = this.Page2;
            this.Text30.Parent = this.HeaderBand5;
            // 
            // Text32
            // 
            this.Text32.Page = this.Page2;
            this.Text32.Parent = this.HeaderBand5;
            // 
            // Text35
            // 
            this.Text35.Page = this.Page2;
            this.Text35.Parent = this.HeaderBand5;
            // 
            // GroupHeaderBand2
            // 
            this.GroupHeaderBand2.Page = this.Page2;
            // GroupHeaderBand2 sits in Panel1 ahead of GroupHeaderBand1 in the collection built
            // later. The numeric suffixes do not follow that order.
            this.GroupHeaderBand2.Parent = this.Panel1;
            // 
            // Text6
            // 
            this.Text6.Page = this.Page2;
            // Each group header band holds a single text component: Text6 here and Text7 in
            // GroupHeaderBand1.
            this.Text6.Parent = this.GroupHeaderBand2;
            // 
            // GroupHeaderBand1
            // 
            this.GroupHeaderBand1.Page = this.Page2;
            this.GroupHeaderBand1.Parent = this.Panel1;
            // 
            // Text7
            // 
            this.Text7.Page = this.Page2;
            this.Text7.Parent = this.GroupHeaderBand1;
            // 
            // DataBand1
            // 
            this.DataBand1.Page = this.Page2;
            // DataBand1 is the inner data band inside Panel1. It holds fourteen text components,
            // the same count as HeaderBand5.
            this.DataBand1.Parent = this.Panel1;
            // 
            // Text8
            // 
            this.Text8.Page = this.Page2;
            // The DataBand1 children are wired in ascending name order, from Text8 through Text34.
            // The same sequence is used when they are added to the band's collection.
            this.Text8.Parent = this.DataBand1;
            // 
            // Text9
            // 
            this.Text9.Page = this.Page2;
            this.Text9.Parent = this.DataBand1;
            // 
            // Text10
            // 
            this.Text10.Page = this.Page2;
            this.Text10.Parent = this.DataBand1;
            // 
            // Text16
            // 
            this.Text16.Page = this.Page2;
            this.Text16.Parent = this.DataBand1;
            // 
            // Text21
            // 
            this.Text21.Page = this.Page2;
            this.Text21.Parent = this.DataBand1;
            // 
            // Text22
            // 
            this.Text22.Page = this.Page2;
            this.Text22.Parent = this.DataBand1;
            // 
            // Text23
            // 
            this.Text23.Page = this.Page2;
            this.Text23.Parent = this.DataBand1;
            // 
            // Text24
            // 
            this.Text24.Page = this.Page2;
            this.Text24.Parent = this.DataBand1;
            // 
            // Text26
            // 
            this.Text26.Page = this.Page2;
            this.Text26.Parent = this.DataBand1;
            // 
            // Text27
            // 
            this.Text27.Page = this.Page2;
            this.Text27.Parent = this.DataBand1;
            // 
            // Text29
            // 
            this.Text29.Page = this.Page2;
            this.Text29.Parent = this.DataBand1;
            // 
            // Text31
            // 
            this.Text31.Page = this.Page2;
            this.Text31.Parent = this.DataBand1;
            // 
            // Text33
            // 
            this.Text33.Page = this.Page2;
            this.Text33.Parent = this.DataBand1;
            // 
            // Text34
            // 
            this.Text34.Page = this.Page2;
            this.Text34.Parent = this.DataBand1;
            // CheckEndRenderRuntimes__EndRender runs when the report raises EndRender. Using +=
            // means each call of this method adds one more subscription rather than replacing the
            // previous one.
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            // Each container is emptied before its AddRange call. This leaves the container
            // holding exactly the listed components, even if it held others before.
            this.PageHeaderBand1.Components.Clear();
            // The list order sets the component order inside the band. It matches the order in
            // which the Parent links were set above.
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Text42,
            this.Image1,
            this.HorizontalLinePrimitive2});
            // The footer band ends up with exactly Text118, Text13 and Text14.
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text118,
            this.Text13,
            this.Text14});
            // The title band ends up with Text11 and Image2 only.
            this.ReportTitleBand2.Components.Clear();
            this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text11,
            this.Image2});
            // HeaderBand5 receives its fourteen headings in this order: Text5 comes between Text25
            // and Text28, not in numeric order. Changing this list changes component order in the
            // band.
            this.HeaderBand5.Components.Clear();
            this.HeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Text2,
            this.Text4,
            this.Text15,
            this.Text17,
            this.Text18,
            this.Text19,
            this.Text20,
            this.Text25,
            this.Text5,
            this.Text28,
            this.Text30,
            this.Text32,
            this.Text35});
            // Each group header band is given its single text component here.
            this.GroupHeaderBand2.Components.Clear();
            this.GroupHeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text6});
            this.GroupHeaderBand1.Components.Clear();
            this.GroupHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text7});
            // DataBand1's fourteen text components are added in the same order in which their
            // Parent links were set.
            this.DataBand1.Components.Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text8,
            this.Text9,
            this.Text10,
            this.Text16,
            this.Text21,
            this.Text22,
            this.Text23,
            this.Text24,
            this.Text26,
            this.Text27,
            this.Text29,
            this.Text31,
            this.Text33,
            this.Text34});
            // The four inner bands are added to Panel1 in this order: HeaderBand5,
            // GroupHeaderBand2, GroupHeaderBand1, then DataBand1. Reordering the list changes the
            // sequence of bands within the panel.
            this.Panel1.Components.Clear();
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand5,
            this.GroupHeaderBand2,
            this.GroupHeaderBand1,
            this.DataBand1});
            // DataBand2 ends up holding only Panel1, so all of its content comes through the
            // panel.
            this.DataBand2.Components.Clear();
            this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel1});
            // The page ends up with four bands: the page header, the page footer, the title band
            // and DataBand2.
            this.Page2.Components.Clear();
            this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.DataBand2});
            // After this, the report has exactly one page template, Page2. Any page added earlier
            // is removed by the Clear call.
            this.Pages.Clear();
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.Page2});
            // Styles is rebuilt with thirty entries. Twenty-six of them are constructed in this
            // method. StyleGrayHeaderStyle is only configured here, and StyleTextContentStyle,
            // StyleTextContentStyleBold and StyleHeadlineStyle are used as they are, so all four
            // must already exist. Each Name string in the list is distinct.
            this.Styles.Clear();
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
            this.StyleLeftCellStyle_Center_Text,
            this.StyleRightCellStyle_Th_Center_NoBorder_Small,
            this.StyleRightCellStyle_Th_NoBorder_Small,
            this.StyleLeftCellStyle_Small,
            this.StyleRightCellStyle_Small,
            this.StyleRightCellStyle_Center_Small});
            // 
            // CommonOverviewData
            // 
            this.CommonOverviewData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null)});
            // CommonOverviewData is given a single boolean column, IsFilled, before it is
            // registered in the dictionary. The same string fills the first three name arguments
            // of StiDataColumn. Columns.AddRange has no Clear before it, so the column list grows
            // on every call.
            this.Dictionary.BusinessObjects.Add(this.CommonOverviewData);
            // 
            // LogoData
            // 
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null)});
            // LogoData exposes one column, Logo, typed as byte[], and is registered the same way
            // as CommonOverviewData. BusinessObjects.Add has no Clear before it, so each call adds
            // another entry.
            this.Dictionary.BusinessObjects.Add(this.LogoData);
		}
    }
}
