/*
 * Finishes building a report definition in one straight sequence with no branches. It completes
 * the settings of a family of cell, header, footer and text styles, then links every band, panel,
 * table, text and image to one page. Each link is made twice: once through the Page and Parent
 * properties and once by filling each container's Components list. Afterwards it registers the
 * single page and all styles with the report, subscribes an end-of-render handler, and declares
 * columns for three business objects in the report dictionary. Every field it touches must already
 * hold an object, and the dictionary part appends rather than replaces, so it expects one run per
 * report instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Reports
{
    public partial class Report : StiReport
    {
        #region Methods
        #region Methods.Initialize
        /// <summary>
        /// Returns nothing; its only effect is changing fields of this report and the collections
        /// it inherits from StiReport. Some of the fields it reads are never constructed here, such
        /// as StyleLeftCellStyle, StyleTextContentStyle, Page2 and all the components. Each of
        /// those must be non-null before the call. Otherwise the first access throws
        /// NullReferenceException and leaves the report partly wired, with some styles or links set
        /// and others not.
        /// </summary>
        public void InitializeComponent3()
        {
            // StyleLeftCellStyle is not created here; this line and the next four only fill in its
            // brush, font, image and text brushes. The fill is the ARGB value (255, 215, 225,
            // 229), and alpha 255 makes it fully opaque. The same four numbers are the fill of the
            // left-cell variants and the border color of the right-cell variants, so a change to
            // that shade means editing every occurrence.
            this.StyleLeftCellStyle.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            // The two-argument Font constructor measures size in points, so 8F is 8 pt. Cell and
            // text styles use 8 pt, the page header 11 pt and the page footer 7 pt.
            this.StyleLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            // Setting Image to null explicitly means the style carries no image, whatever value
            // the property held before.
            this.StyleLeftCellStyle.Image = null;
            // Every style set here uses a red NegativeTextBrush and a black TextBrush, except
            // TextContentStyle2nd, whose TextBrush is gray.
            this.StyleLeftCellStyle.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Right-hand cell style: a transparent fill with a 2-wide solid border on Top and Left
            // only, in the shared ARGB color. The _Center, _Th, _Inner and _Top variants below
            // keep this fill and color. They differ mainly in which border sides are drawn, in
            // bold weight, and in horizontal centering.
            this.StyleRightCellStyle = new StiStyle();
            // Both AllowUse flags are true, so the style is allowed to apply its alignments.
            // HorAlignment itself is not assigned on this style and keeps the StiStyle default;
            // only VertAlignment is set, to Center.
            this.StyleRightCellStyle.AllowUseHorAlignment = true;
            this.StyleRightCellStyle.AllowUseVertAlignment = true;
            // Name is the string that identifies the style inside the report. The names given in
            // this method are all distinct. Description, where set, is separate free text and is
            // not used as an identifier here.
            this.StyleRightCellStyle.Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = StiVertAlignment.Center;
            // StiBorder arguments run as sides, color, width 2D and a solid pen, followed by four
            // trailing values. In every right-cell style those trailing values are false, 4, a
            // black brush and false. Only the left-cell variants and the two subheader styles pass
            // true as the final argument.
            this.StyleRightCellStyle.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle.Image = null;
            this.StyleRightCellStyle.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Page header style: bottom vertical alignment, an 11 pt font and a border with
            // StiBorderSides.None. Because no side is selected, its non-shared border color and 1D
            // width draw nothing unless sides are added later.
            this.StylePageHeaderStyle = new StiStyle();
            this.StylePageHeaderStyle.AllowUseHorAlignment = true;
            this.StylePageHeaderStyle.AllowUseVertAlignment = true;
            this.StylePageHeaderStyle.Description = "PageHeaderStyle";
            this.StylePageHeaderStyle.Name = "PageHeaderStyle";
            this.StylePageHeaderStyle.VertAlignment = StiVertAlignment.Bottom;
            // The border color here is a different ARGB value from the shared one, and the width
            // is 1D rather than 2D.
            this.StylePageHeaderStyle.Border = new StiBorder(StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageHeaderStyle.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageHeaderStyle.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Footer style: only AllowUseVertAlignment is set, so its horizontal-alignment flag
            // keeps the StiStyle default, unlike the cell styles that set both flags. It has no
            // border sides and the smallest font, 7 pt.
            this.StylePageFooterStyle = new StiStyle();
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new StiBorder(StiBorderSides.None, System.Drawing.Color.Black, 1D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageFooterStyle.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageFooterStyle.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Identical to RightCellStyle except that HorAlignment is Center. It is one of only
            // three styles here that assign HorAlignment; the others are RightCellStyle_Th_Center
            // and LeftCellStyle_Center_Text.
            this.StyleRightCellStyle_Center = new StiStyle();
            this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Center.HorAlignment = StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Center.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Center.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Center.Image = null;
            this.StyleRightCellStyle_Center.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Center.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // The _Th family uses the three-argument Font constructor with FontStyle.Bold, giving
            // bold 8 pt text. The sides differ by member: _Th draws Top and Left, _Th_Inner only
            // Left, _Th_Center draws Top and Left with centered text, and _Th_Top draws Left and
            // Bottom.
            this.StyleRightCellStyle_Th = new StiStyle();
            this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Compared with _Th, the top edge is dropped and only the left border remains, so a
            // cell using it has no line along its top.
            this.StyleRightCellStyle_Th_Inner = new StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Inner.Border = new StiBorder(StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Inner.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Inner.Image = null;
            this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Inner.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Combines the bold header font of _Th with centered horizontal alignment; its border
            // sides match _Th, Top and Left.
            this.StyleRightCellStyle_Th_Center = new StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center.HorAlignment = StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Subheader style: no AllowUse flags are set, so whether its Center vertical alignment
            // takes effect depends on the StiStyle defaults for those flags. Its fill is the
            // separate opaque ARGB value (255, 135, 155, 170). It has Top and Bottom borders in
            // the shared color, the final border argument true, and a bold 8 pt font from a
            // different family than the other styles.
            this.StyleStoneLightHeaderStyle_TableSubHeader = new StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Left-cell variant with the scheme reversed: the shared color becomes the fill, and a
            // white 2-wide border runs on Left and Bottom. The final StiBorder argument is true,
            // as in the other left-cell variants.
            this.StyleLeftCellStyle_Inner = new StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = StiVertAlignment.Center;
            this.StyleLeftCellStyle_Inner.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Bottom, System.Drawing.Color.White, 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Draws white borders on both Top and Bottom over the shared fill. Compare
            // LeftCellStyle_Inner, which draws Left and Bottom, and LeftCellStyle_Center_Text,
            // which draws Bottom only.
            this.StyleLeftCellStyle_BorderTop = new StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = StiVertAlignment.Center;
            this.StyleLeftCellStyle_BorderTop.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Bottom, System.Drawing.Color.White, 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Uses the same fill as StoneLightHeaderStyle_TableSubHeader, but its border is white
            // and on Bottom only. Its bold font uses the family of the cell styles, not the
            // subheader's. Like that style, it sets no AllowUse flags.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new StiBorder(StiBorderSides.Bottom, System.Drawing.Color.White, 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Bold header cell that draws Left and Bottom in the shared color, the only _Th
            // variant with a bottom edge.
            this.StyleRightCellStyle_Th_Top = new StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Top.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Plain text style: no AllowUse flags, no alignment values and no border sides,
            // although a shared-color border is still constructed. Its TextBrush is gray, the only
            // non-black text brush among the styles set here.
            this.StyleTextContentStyle2nd = new StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new StiBorder(StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyle2nd.TextBrush = new StiSolidBrush(System.Drawing.Color.Gray);
            // Normal-weight right cell with only a Top border, the counterpart of _Th_Inner, which
            // keeps only Left.
            this.StyleRightCellStyle_Inner = new StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Inner.Border = new StiBorder(StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Normal-weight right cell with only a Left border. The suffix _Top does not mean a
            // top edge here; the sides come from the StiBorderSides argument.
            this.StyleRightCellStyle_Top = new StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Top.Border = new StiBorder(StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Centered left-cell text: the shared fill, a white Bottom border and HorAlignment
            // Center.
            this.StyleLeftCellStyle_Center_Text = new StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Center_Text.HorAlignment = StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = StiVertAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Border = new StiBorder(StiBorderSides.Bottom, System.Drawing.Color.White, 2D, StiPenStyle.Solid, false, 4, new StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
            // Replaces the report's DataBandsUsedInPageTotals with seven strings. Each is a dotted
            // data path followed by a comparison with zero. The path
            // CommonOverviewData.AxesInformationData.Rows appears twice, once with >0 and once
            // with ==0. Being plain strings, they are not checked at compile time, so renaming a
            // data source they mention needs a matching edit here.
            this.DataBandsUsedInPageTotals = new string[] {
        "CommonOverviewData.AxesInformationData.Rows>0",
        "CommonOverviewData.AxesInformationData.Rows==0",
        "MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values==0"};
            // Page2 is linked back to this report and given its watermark object. Every component
            // below then gets Page = Page2 and a Parent, which is either the page itself or the
            // band, panel or table directly containing it.
            this.Page2.Report = this;
            this.Page2.Watermark = this.Page2_Watermark;
            // Eight bands have Page2 as their Parent: the page header, page footer, report title,
            // HeaderBand2, DataBand2, HeaderBand10, DataBand5 and DataBand8. These match the eight
            // entries placed in Page2.Components near the end.
            this.PageHeaderBand1.Page = this.Page2;
            this.PageHeaderBand1.Parent = this.Page2;
            // Every Page assignment in this method is Page2, even for deeply nested items, because
            // Page names the page while Parent names the immediate container. Text12, Image2,
            // Text42 and HorizontalLinePrimitive2 sit in the page header band.
            this.Text12.Page = this.Page2;
            this.Text12.Parent = this.PageHeaderBand1;
            this.Image2.Page = this.Page2;
            this.Image2.Parent = this.PageHeaderBand1;
            this.Text42.Page = this.Page2;
            this.Text42.Parent = this.PageHeaderBand1;
            this.HorizontalLinePrimitive2.Page = this.Page2;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            // The page footer band holds three texts: Text118, Text13 and Text14.
            this.PageFooterBand2.Page = this.Page2;
            this.PageFooterBand2.Parent = this.Page2;
            this.Text118.Page = this.Page2;
            this.Text118.Parent = this.PageFooterBand2;
            this.Text13.Page = this.Page2;
            this.Text13.Parent = this.PageFooterBand2;
            this.Text14.Page = this.Page2;
            this.Text14.Parent = this.PageFooterBand2;
            // The report title band holds Text1 and Image3, and HeaderBand2 below holds only
            // Text5.
            this.ReportTitleBand2.Page = this.Page2;
            this.ReportTitleBand2.Parent = this.Page2;
            this.Text1.Page = this.Page2;
            this.Text1.Parent = this.ReportTitleBand2;
            this.Image3.Page = this.Page2;
            this.Image3.Parent = this.ReportTitleBand2;
            this.HeaderBand2.Page = this.Page2;
            this.HeaderBand2.Parent = this.Page2;
            this.Text5.Page = this.Page2;
            this.Text5.Parent = this.HeaderBand2;
            // DataBand2 hosts three panels. Panel0 holds DataBand1, a data band nested in a panel
            // inside another data band. Panel9 wraps Panel1 with the brake header, data and footer
            // bands. Panel10 holds a header band, a group header band and DataBand4.
            this.DataBand2.Page = this.Page2;
            this.DataBand2.Parent = this.Page2;
            this.Panel0.Page = this.Page2;
            this.Panel0.Parent = this.DataBand2;
            // DataBand1's Parent is Panel0, not DataBand2 or the page. Moving it means changing
            // this Parent line and also the Components lists of both the old and the new
            // container, because these are written separately below.
            this.DataBand1.Page = this.Page2;
            this.DataBand1.Parent = this.Panel0;
            this.Text7.Page = this.Page2;
            this.Text7.Parent = this.DataBand1;
            this.Image1.Page = this.Page2;
            this.Image1.Parent = this.DataBand1;
            this.DataArticlesDictionary_Value.Page = this.Page2;
            this.DataArticlesDictionary_Value.Parent = this.DataBand1;
            this.Panel9.Page = this.Page2;
            this.Panel9.Parent = this.DataBand2;
            // Panel1 is the deepest container on this branch, reached as DataBand2, then Panel9,
            // then Panel1. It takes five children, all wired here in the same order as its
            // Components list.
            this.Panel1.Page = this.Page2;
            this.Panel1.Parent = this.Panel9;
            this.HeaderBand4.Page = this.Page2;
            this.HeaderBand4.Parent = this.Panel1;
            this.Text9.Page = this.Page2;
            this.Text9.Parent = this.HeaderBand4;
            this.Data2.Page = this.Page2;
            this.Data2.Parent = this.Panel1;
            this.Text18.Page = this.Page2;
            this.Text18.Parent = this.Data2;
            this.DataDataDictionary_Key.Page = this.Page2;
            this.DataDataDictionary_Key.Parent = this.Data2;
            this.DataDataDictionary_Value.Page = this.Page2;
            this.DataDataDictionary_Value.Parent = this.Data2;
            // The brake table header sits in its own container, and the three value columns sit in
            // a separate container; both are children of Panel1.
            this.MechanicalBrakeTableHeaderContainer.Page = this.Page2;
            this.MechanicalBrakeTableHeaderContainer.Parent = this.Panel1;
            this.MechanicalBrakeTableHeader.Page = this.Page2;
            this.MechanicalBrakeTableHeader.Parent = this.MechanicalBrakeTableHeaderContainer;
            this.MechanicalBrakeTableContainer.Page = this.Page2;
            this.MechanicalBrakeTableContainer.Parent = this.Panel1;
            // The three columns are wired, and later listed, as DeratedValueColumn, NameColumn,
            // ActualValueColumn in that order.
            this.DeratedValueColumn.Page = this.Page2;
            this.DeratedValueColumn.Parent = this.MechanicalBrakeTableContainer;
            this.NameColumn.Page = this.Page2;
            this.NameColumn.Parent = this.MechanicalBrakeTableContainer;
            this.ActualValueColumn.Page = this.Page2;
            this.ActualValueColumn.Parent = this.MechanicalBrakeTableContainer;
            // FooterBand1 closes Panel1 and holds only MechanicalBrakeAdditionalInfoText.
            this.FooterBand1.Page = this.Page2;
            this.FooterBand1.Parent = this.Panel1;
            this.MechanicalBrakeAdditionalInfoText.Page = this.Page2;
            this.MechanicalBrakeAdditionalInfoText.Parent = this.FooterBand1;
            this.Panel10.Page = this.Page2;
            this.Panel10.Parent = this.DataBand2;
            this.HeaderBand8.Page = this.Page2;
            this.HeaderBand8.Parent = this.Panel10;
            this.Text23.Page = this.Page2;
            this.Text23.Parent = this.HeaderBand8;
            // GroupHeaderBand1 sits in Panel10 between HeaderBand8 and DataBand4 and holds only
            // Text2. DataBand4 holds Text25 and Text30.
            this.GroupHeaderBand1.Page = this.Page2;
            this.GroupHeaderBand1.Parent = this.Panel10;
            this.Text2.Page = this.Page2;
            this.Text2.Parent = this.GroupHeaderBand1;
            this.DataBand4.Page = this.Page2;
            this.DataBand4.Parent = this.Panel10;
            this.Text25.Page = this.Page2;
            this.Text25.Parent = this.DataBand4;
            this.Text30.Page = this.Page2;
            this.Text30.Parent = this.DataBand4;
            // HeaderBand10 and DataBand5 sit directly on the page after DataBand2. DataBand5's
            // only child is Image4.
            this.HeaderBand10.Page = this.Page2;
            this.HeaderBand10.Parent = this.Page2;
            this.Text24.Page = this.Page2;
            this.Text24.Parent = this.HeaderBand10;
            this.DataBand5.Page = this.Page2;
            this.DataBand5.Parent = this.Page2;
            this.Image4.Page = this.Page2;
            this.Image4.Parent = this.DataBand5;
            // DataBand8 holds Panel6 and Panel4. Panel6 splits into Panel7 and Panel8, each a
            // header band plus a four-cell table, Table4 or Table5. Panel4 splits into Panel3,
            // with the five-cell Table2 and the suitability header and table, and Panel2, which
            // holds three more panels.
            this.DataBand8.Page = this.Page2;
            this.DataBand8.Parent = this.Page2;
            this.Panel6.Page = this.Page2;
            this.Panel6.Parent = this.DataBand8;
            this.Panel7.Page = this.Page2;
            this.Panel7.Parent = this.Panel6;
            this.HeaderBand12.Page = this.Page2;
            this.HeaderBand12.Parent = this.Panel7;
            this.Text21.Page = this.Page2;
            this.Text21.Parent = this.HeaderBand12;
            this.Table4.Page = this.Page2;
            this.Table4.Parent = this.Panel7;
            // Table cells take the table itself as Parent, not the panel that contains the table.
            this.Table4_Cell1.Page = this.Page2;
            this.Table4_Cell1.Parent = this.Table4;
            this.Table4_Cell2.Page = this.Page2;
            this.Table4_Cell2.Parent = this.Table4;
            this.Table4_Cell3.Page = this.Page2;
            this.Table4_Cell3.Parent = this.Table4;
            this.Table4_Cell4.Page = this.Page2;
            this.Table4_Cell4.Parent = this.Table4;
            this.Panel8.Page = this.Page2;
            this.Panel8.Parent = this.Panel6;
            this.HeaderBand13.Page = this.Page2;
            this.HeaderBand13.Parent = this.Panel8;
            this.Text22.Page = this.Page2;
            this.Text22.Parent = this.HeaderBand13;
            this.Table5.Page = this.Page2;
            this.Table5.Parent = this.Panel8;
            this.Table5_Cell1.Page = this.Page2;
            this.Table5_Cell1.Parent = this.Table5;
            this.Table5_Cell2.Page = this.Page2;
            this.Table5_Cell2.Parent = this.Table5;
            this.Table5_Cell3.Page = this.Page2;
            this.Table5_Cell3.Parent = this.Table5;
            this.Table5_Cell4.Page = this.Page2;
            this.Table5_Cell4.Parent = this.Table5;
            this.Panel4.Page = this.Page2;
            this.Panel4.Parent = this.DataBand8;
            this.Panel3.Page = this.Page2;
            this.Panel3.Parent = this.Panel4;
            this.HeaderBand11.Page = this.Page2;
            this.HeaderBand11.Parent = this.Panel3;
            this.Text32.Page = this.Page2;
            this.Text32.Parent = this.HeaderBand11;
            this.Table2.Page = this.Page2;
            this.Table2.Parent = this.Panel3;
            this.Table2_Cell1.Page = this.Page2;
            this.Table2_Cell1.Parent = this.Table2;
            this.Table2_Cell2.Page = this.Page2;
            this.Table2_Cell2.Parent = this.Table2;
            this.Table2_Cell3.Page = this.Page2;
            this.Table2_Cell3.Parent = this.Table2;
            this.Table2_Cell4.Page = this.Page2;
            this.Table2_Cell4.Parent = this.Table2;
            this.Table2_Cell5.Page = this.Page2;
            this.Table2_Cell5.Parent = this.Table2;
            // The suitability header band and suitability table both sit in Panel3 after Table2,
            // and Text4 is the header's only child.
            this.MechanicalBrakeSuitabilityHader.Page = this.Page2;
            this.MechanicalBrakeSuitabilityHader.Parent = this.Panel3;
            this.Text4.Page = this.Page2;
            this.Text4.Parent = this.MechanicalBrakeSuitabilityHader;
            this.MechanicalBrakeSuitabilityTable.Page = this.Page2;
            this.MechanicalBrakeSuitabilityTable.Parent = this.Panel3;
            // The suitability table's cells are wired in the order Cell1, Cell4, Cell2, Cell3, and
            // its Components list repeats that order. The numeric suffixes do not give the
            // collection order, so go by the list.
            this.Table1_Cell1.Page = this.Page2;
            this.Table1_Cell1.Parent = this.MechanicalBrakeSuitabilityTable;
            this.Table1_Cell4.Page = this.Page2;
            this.Table1_Cell4.Parent = this.MechanicalBrakeSuitabilityTable;
            this.Table1_Cell2.Page = this.Page2;
            this.Table1_Cell2.Parent = this.MechanicalBrakeSuitabilityTable;
            this.Table1_Cell3.Page = this.Page2;
            this.Table1_Cell3.Parent = this.MechanicalBrakeSuitabilityTable;
            // Panel2 sits in Panel4 beside Panel3 and holds Panel5, Panel11 and Panel12, each a
            // header band followed by a table or data band.
            this.Panel2.Page = this.Page2;
            this.Panel2.Parent = this.Panel4;
            this.Panel5.Page = this.Page2;
            this.Panel5.Parent = this.Panel2;
            this.HeaderBand9.Page = this.Page2;
            this.HeaderBand9.Parent = this.Panel5;
            this.Text20.Page = this.Page2;
            this.Text20.Parent = this.HeaderBand9;
            this.Table3.Page = this.Page2;
            this.Table3.Parent = this.Panel5;
            // Table3 has five children: four text cells and TableCellImage1, all with Table3 as
            // Parent.
            this.TableCell1.Page = this.Page2;
            this.TableCell1.Parent = this.Table3;
            this.TableCell2.Page = this.Page2;
            this.TableCell2.Parent = this.Table3;
            this.TableCell3.Page = this.Page2;
            this.TableCell3.Parent = this.Table3;
            this.TableCell4.Page = this.Page2;
            this.TableCell4.Parent = this.Table3;
            this.TableCellImage1.Page = this.Page2;
            this.TableCellImage1.Parent = this.Table3;
            this.Panel11.Page = this.Page2;
            this.Panel11.Parent = this.Panel2;
            this.HeaderBand7.Page = this.Page2;
            this.HeaderBand7.Parent = this.Panel11;
            this.Text26.Page = this.Page2;
            this.Text26.Parent = this.HeaderBand7;
            // DataBand7 in Panel11 holds Text27, Text28 and Text29. DataBand3 in Panel12 below
            // holds Text6 and Text8.
            this.DataBand7.Page = this.Page2;
            this.DataBand7.Parent = this.Panel11;
            this.Text27.Page = this.Page2;
            this.Text27.Parent = this.DataBand7;
            this.Text28.Page = this.Page2;
            this.Text28.Parent = this.DataBand7;
            this.Text29.Page = this.Page2;
            this.Text29.Parent = this.DataBand7;
            this.Panel12.Page = this.Page2;
            this.Panel12.Parent = this.Panel2;
            this.HeaderBand1.Page = this.Page2;
            this.HeaderBand1.Parent = this.Panel12;
            this.Text3.Page = this.Page2;
            this.Text3.Parent = this.HeaderBand1;
            this.DataBand3.Page = this.Page2;
            this.DataBand3.Parent = this.Panel12;
            this.Text6.Page = this.Page2;
            this.Text6.Parent = this.DataBand3;
            this.Text8.Page = this.Page2;
            this.Text8.Parent = this.DataBand3;
            // Subscribes CheckEndRenderRuntimes__EndRender to the report's EndRender event. C#
            // events accumulate handlers, so running this method twice on the same report would
            // make the handler run twice per render.
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            // Each container's list is cleared before being filled, so it ends up holding exactly
            // the listed children whatever it held before. Parent above and these lists are
            // written independently, so an edit to one needs the matching edit to the other.
            this.PageHeaderBand1.Components.Clear();
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Image2,
            this.Text42,
            this.HorizontalLinePrimitive2});
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text118,
            this.Text13,
            this.Text14});
            this.ReportTitleBand2.Components.Clear();
            this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Image3});
            this.HeaderBand2.Components.Clear();
            this.HeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text5});
            // Containers are filled children first: DataBand1's list is set before Panel0's, and
            // Panel1's before Panel9's. The same order continues through the method and ends with
            // Page2 and then the report's Pages.
            this.DataBand1.Components.Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text7,
            this.Image1,
            this.DataArticlesDictionary_Value});
            this.Panel0.Components.Clear();
            this.Panel0.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand1});
            this.HeaderBand4.Components.Clear();
            this.HeaderBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text9});
            this.Data2.Components.Clear();
            this.Data2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text18,
            this.DataDataDictionary_Key,
            this.DataDataDictionary_Value});
            this.MechanicalBrakeTableHeaderContainer.Components.Clear();
            this.MechanicalBrakeTableHeaderContainer.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MechanicalBrakeTableHeader});
            this.MechanicalBrakeTableContainer.Components.Clear();
            this.MechanicalBrakeTableContainer.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DeratedValueColumn,
            this.NameColumn,
            this.ActualValueColumn});
            this.FooterBand1.Components.Clear();
            this.FooterBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MechanicalBrakeAdditionalInfoText});
            // Panel1's five children appear in the same order as their Parent wiring above: the
            // header band, the data band Data2, the two brake table containers and the footer
            // band.
            this.Panel1.Components.Clear();
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand4,
            this.Data2,
            this.MechanicalBrakeTableHeaderContainer,
            this.MechanicalBrakeTableContainer,
            this.FooterBand1});
            this.Panel9.Components.Clear();
            this.Panel9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel1});
            this.HeaderBand8.Components.Clear();
            this.HeaderBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text23});
            this.GroupHeaderBand1.Components.Clear();
            this.GroupHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text2});
            this.DataBand4.Components.Clear();
            this.DataBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text25,
            this.Text30});
            this.Panel10.Components.Clear();
            this.Panel10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand8,
            this.GroupHeaderBand1,
            this.DataBand4});
            // DataBand2's three panels are listed in the order Panel0, Panel9, Panel10.
            this.DataBand2.Components.Clear();
            this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel0,
            this.Panel9,
            this.Panel10});
            this.HeaderBand10.Components.Clear();
            this.HeaderBand10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text24});
            this.DataBand5.Components.Clear();
            this.DataBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Image4});
            this.HeaderBand12.Components.Clear();
            this.HeaderBand12.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text21});
            this.Table4.Components.Clear();
            this.Table4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table4_Cell1,
            this.Table4_Cell2,
            this.Table4_Cell3,
            this.Table4_Cell4});
            this.Panel7.Components.Clear();
            this.Panel7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand12,
            this.Table4});
            this.HeaderBand13.Components.Clear();
            this.HeaderBand13.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text22});
            this.Table5.Components.Clear();
            this.Table5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table5_Cell1,
            this.Table5_Cell2,
            this.Table5_Cell3,
            this.Table5_Cell4});
            this.Panel8.Components.Clear();
            this.Panel8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand13,
            this.Table5});
            this.Panel6.Components.Clear();
            this.Panel6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel7,
            this.Panel8});
            this.HeaderBand11.Components.Clear();
            this.HeaderBand11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text32});
            this.Table2.Components.Clear();
            this.Table2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table2_Cell1,
            this.Table2_Cell2,
            this.Table2_Cell3,
            this.Table2_Cell4,
            this.Table2_Cell5});
            this.MechanicalBrakeSuitabilityHader.Components.Clear();
            this.MechanicalBrakeSuitabilityHader.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text4});
            // Same Cell1, Cell4, Cell2, Cell3 order as the Parent wiring above; keep the two in
            // step if cells are reordered.
            this.MechanicalBrakeSuitabilityTable.Components.Clear();
            this.MechanicalBrakeSuitabilityTable.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table1_Cell1,
            this.Table1_Cell4,
            this.Table1_Cell2,
            this.Table1_Cell3});
            this.Panel3.Components.Clear();
            // Panel3 lists its header band and Table2 ahead of the suitability header and table.
            this.Panel3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand11,
            this.Table2,
            this.MechanicalBrakeSuitabilityHader,
            this.MechanicalBrakeSuitabilityTable});
            this.HeaderBand9.Components.Clear();
            this.HeaderBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text20});
            this.Table3.Components.Clear();
            this.Table3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableCell1,
            this.TableCell2,
            this.TableCell3,
            this.TableCell4,
            this.TableCellImage1});
            this.Panel5.Components.Clear();
            this.Panel5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand9,
            this.Table3});
            this.HeaderBand7.Components.Clear();
            this.HeaderBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text26});
            this.DataBand7.Components.Clear();
            this.DataBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text27,
            this.Text28,
            this.Text29});
            this.Panel11.Components.Clear();
            this.Panel11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand7,
            this.DataBand7});
            this.HeaderBand1.Components.Clear();
            this.HeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text3});
            this.DataBand3.Components.Clear();
            this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text6,
            this.Text8});
            this.Panel12.Components.Clear();
            this.Panel12.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand1,
            this.DataBand3});
            // Panel2 is filled only after Panel5, Panel11 and Panel12 have their own lists; Panel4
            // and DataBand8 follow.
            this.Panel2.Components.Clear();
            this.Panel2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel5,
            this.Panel11,
            this.Panel12});
            this.Panel4.Components.Clear();
            this.Panel4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel3,
            this.Panel2});
            this.DataBand8.Components.Clear();
            this.DataBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel6,
            this.Panel4});
            // The page receives its eight direct bands in this order: the page header, page
            // footer, report title, HeaderBand2, DataBand2, HeaderBand10, DataBand5 and DataBand8.
            this.Page2.Components.Clear();
            this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.HeaderBand2,
            this.DataBand2,
            this.HeaderBand10,
            this.DataBand5,
            this.DataBand8});
            // Because Pages is cleared first, the report ends up with exactly one page, Page2.
            this.Pages.Clear();
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.Page2});
            // Styles is cleared and refilled with 23 styles. The first seven, up to
            // StyleLeftCellStyle, are not created in this method and must already be non-null. A
            // style created above but left out of this array would not be in the report's
            // collection.
            this.Styles.Clear();
            this.Styles.AddRange(new StiBaseStyle[] {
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
            // Declares two columns on the DevicePropertiesData business object: HeaderLogoBytes as
            // byte[] and IdentifiableText as string. In each StiDataColumn the first three
            // arguments are the same column name and the last is null.
            this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string), null)});
            // Unlike the component, page and style collections, the dictionary's BusinessObjects
            // and each object's Columns are appended to without being cleared. Running these lines
            // again on the same report would add the entries a second time.
            this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
            // LogoData gets a single byte[] column named Logo.
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null)});
            this.Dictionary.BusinessObjects.Add(this.LogoData);
            // RotaryMotorDevicePropertiesData gets one bool column, IsFilled. It is the third and
            // last business object registered.
            this.RotaryMotorDevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null)});
            this.Dictionary.BusinessObjects.Add(this.RotaryMotorDevicePropertiesData);
        }
        #endregion
        #endregion
    }
}
