/*
 * Finishes setting up a Stimulsoft report in place: it configures the remaining cell and header
 * styles, links every component of two page layouts to its page and parent, and fills each
 * container's Components list. It then registers the pages, the styles and three dictionary
 * business objects. Everything works on fields of the report that must already hold instances,
 * because the method only assigns properties and builds lists. The NoMechanics page reuses two
 * panels of the WithMechanics page through clone components, which ties the two trees together.
 * Lists are cleared before they are refilled, and the style and page lists are filled only after
 * their members are complete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {

        /// <summary>
        /// Takes no input and returns nothing; its whole effect is on the report's own fields and
        /// collections. The components, pages, watermarks and base styles it touches are assigned
        /// here but never created, so they must be constructed before the call. Any referenced
        /// field left null makes the first property assignment on it throw a
        /// NullReferenceException.
        /// </summary>
        public void InitializeComponent4()
        {

            #region StiPage WithMechanics
            // StylePageFooterStyle is configured but never created in this method, so it must
            // already hold a StiStyle instance. Unlike the cell styles below, it turns on only the
            // vertical alignment flag, so it supplies a centred vertical position and no
            // horizontal alignment of its own.
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            // Components pick a style by its Name, so this string is what they match, not the
            // field name; the Description repeats it only as readable text.
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // No border is drawn; the colour and width only apply if sides are enabled.
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // A transparent brush leaves the footer unfilled. Every right-cell style below uses
            // the same transparent fill, in contrast to the tinted fill of the left-cell styles.
            this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The footer uses 7 points, one point smaller than the 8-point table cells.
            this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7f);
            // Image is set to null explicitly in every style here, so none of them attaches a
            // background picture.
            this.StylePageFooterStyle.Image = null;
            // Negative numbers in every style are drawn red, no matter what text colour the style
            // uses.
            this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // From here on, each style field gets a new StiStyle before its properties are set, so
            // running this method again replaces those instances instead of adding to them. The
            // new objects reach the report only when they are listed in Styles at the end.
            this.StyleRightCellStyle_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
            // Both AllowUse flags are on and HorAlignment is Center, so text in cells using this
            // style is centred both ways. The _Center suffix marks the styles that add this
            // horizontal setting.
            this.StyleRightCellStyle_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Opaque ARGB 255, 215, 225, 229 serves as the border line colour for the right-cell
            // styles and as the fill of the left-cell styles. Changing the tint in one place
            // leaves the others mismatched.
            this.StyleRightCellStyle_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // Right cells get a transparent fill with tinted lines, while the left-cell styles
            // below get the tinted fill with white lines, so label cells appear shaded and value
            // cells do not.
            this.StyleRightCellStyle_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Regular 8-point text marks the value cells; the _Th styles use the same family and
            // size in bold.
            this.StyleRightCellStyle_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
            this.StyleRightCellStyle_Center.Image = null;
            this.StyleRightCellStyle_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // RightCellStyle_Th leaves HorAlignment unset even though AllowUseHorAlignment is
            // true, so the horizontal alignment it applies is the value StiStyle holds by default.
            this.StyleRightCellStyle_Th = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // This style matches RightCellStyle_Center except that the text is bold and there is
            // no explicit horizontal alignment. The Top and Left sides are drawn so that cells
            // stacked in a grid share single lines.
            this.StyleRightCellStyle_Th.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Bold is the only font change between the _Th styles and the plain right-cell styles;
            // family and size stay the same.
            this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // A borderless copy of RightCellStyle_Th with the same flags, font and fill. Its sides
            // are set to None, so a cell using it draws no lines of its own.
            this.StyleRightCellStyle_Th_NoBorder = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_NoBorder.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder.Name = "RightCellStyle_Th_NoBorder";
            this.StyleRightCellStyle_Th_NoBorder.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The side flag is None, so the colour and 2-point width set here have no effect until
            // sides are added.
            this.StyleRightCellStyle_Th_NoBorder.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_NoBorder.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_NoBorder.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_NoBorder.Image = null;
            this.StyleRightCellStyle_Th_NoBorder.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_NoBorder.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Has the same flags, fill and bold font as RightCellStyle_Th; only the border sides
            // differ.
            this.StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Only the Left side is drawn, so a header cell inside a row gets a divider with no
            // top line.
            this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Inner.Image = null;
            this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Combines the Top and Left border of RightCellStyle_Th with the centred horizontal
            // alignment of RightCellStyle_Center, in bold.
            this.StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The border arguments are identical to those of RightCellStyle_Th: Top and Left
            // sides, the shared tint, 2 points wide, solid.
            this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Centred, bold and borderless. This is the centred counterpart of
            // RightCellStyle_Th_NoBorder and differs from it only in HorAlignment.
            this.StyleRightCellStyle_Th_Center_NoBorder = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder.Name = "RightCellStyle_Th_Center_NoBorder";
            this.StyleRightCellStyle_Th_Center_NoBorder.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center_NoBorder.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center_NoBorder.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center_NoBorder.Image = null;
            this.StyleRightCellStyle_Th_Center_NoBorder.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center_NoBorder.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // This subheader style sets a Description and a vertical alignment but neither
            // AllowUse flag, unlike the cell styles around it.
            this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Top and Bottom lines frame the subheader row; its fill is darker than the left-cell
            // tint.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // Opaque ARGB 255, 135, 155, 170 is also the fill of
            // StoneLightHeaderStyle_TableSubHeader_Left, so both subheader styles show the same
            // band colour and a change to one must be copied to the other.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // This is the only subheader style using Arial; the left variant uses Microsoft YaHei.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8f, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // LeftCellStyle_Inner is a label cell with the tinted fill and regular 8-point text.
            // Both alignment flags are on, but no HorAlignment is set.
            this.StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The white Left and Bottom lines on the tinted fill read as gaps between label cells,
            // not as drawn lines.
            this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.White, 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Identical to LeftCellStyle_Inner except that the white lines are Top and Bottom, so
            // a cell using it has no white divider on its left edge.
            this.StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.White, 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The left-hand subheader has the same dark fill as
            // StoneLightHeaderStyle_TableSubHeader but only a white Bottom line, and like that
            // style it sets no AllowUse flags.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // RightCellStyle_Th_Top is the bold header variant with Left and Bottom lines. Among
            // the right-cell styles set up in this method, it is the only one that draws a Bottom
            // side.
            this.StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Despite the name, this style draws Left and Bottom, not Top.
            this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // TextContentStyle2nd sets only its name, a borderless border, a transparent fill, the
            // font and the text colours. It has no alignment and no AllowUse flags.
            this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // Secondary text is drawn gray, while the other content styles use black.
            this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
            // RightCellStyle_Inner is the regular-weight value cell with a single Top line, so a
            // cell stacked under another gets a separator above it but no left divider.
            this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The Inner and Top right-cell styles draw a single side each, Top here and Left in
            // RightCellStyle_Top, not the side their names suggest.
            this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // RightCellStyle_Top is the regular-weight value cell with only a Left line, which
            // gives a column divider with no horizontal rule.
            this.StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // A centred label cell with the same tinted fill and regular font as
            // LeftCellStyle_Inner, plus HorAlignment Center.
            this.StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Only a white Bottom line is drawn, so centred label cells stacked vertically look
            // separated.
            this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2d, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // These entries are data-band conditions written as plain strings, and nothing checks
            // them at compile time. Each one must match the expression spelled out in full,
            // including the one split across two literals. After a data source or property is
            // renamed, a stale entry here stays silently out of step.
            DataBandsUsedInPageTotals = new string[] { "CommonOverviewData.AxesInformationData.Rows>0", "CommonOverviewData.AxesInformationData.Rows==0", "MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values==0", "MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values==0", "MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values==0", "MotionProfileDevicePropertiesDa" +
        "ta.TableData.GearedLoadData.Rows.Values==0", "MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values==0" };
            // Every component gets both Page, meaning the page that owns it, and Parent, meaning
            // its direct container. Moving a component means changing both, and also moving it
            // into its new parent's Components list below.
            this.WithMechanics.Report = this;
            // The watermark comes from WithMechanics_Watermark, a separate field from
            // NoMechanics_Watermark, so each page's watermark can be changed without affecting the
            // other.
            this.WithMechanics.Watermark = this.WithMechanics_Watermark;
            // A band placed directly on the page has the page as both Page and Parent. A nested
            // component keeps WithMechanics as Page, while its Parent names the band or panel that
            // holds it.
            this.PageHeaderBand1.Page = this.WithMechanics;
            this.PageHeaderBand1.Parent = this.WithMechanics;
            // Text12, Image2, Text42 and HorizontalLinePrimitive2 all belong to the page header
            // band, which matches the list that PageHeaderBand1.Components receives later.
            this.Text12.Page = this.WithMechanics;
            this.Text12.Parent = this.PageHeaderBand1;
            this.Image2.Page = this.WithMechanics;
            this.Image2.Parent = this.PageHeaderBand1;
            this.Text42.Page = this.WithMechanics;
            this.Text42.Parent = this.PageHeaderBand1;
            this.HorizontalLinePrimitive2.Page = this.WithMechanics;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            // The footer band's three texts, Text13, Text14 and Text118, are parented here and
            // listed in PageFooterBand2.Components further down.
            this.PageFooterBand2.Page = this.WithMechanics;
            this.PageFooterBand2.Parent = this.WithMechanics;
            this.Text13.Page = this.WithMechanics;
            this.Text13.Parent = this.PageFooterBand2;
            this.Text14.Page = this.WithMechanics;
            this.Text14.Parent = this.PageFooterBand2;
            this.Text118.Page = this.WithMechanics;
            this.Text118.Parent = this.PageFooterBand2;
            // ReportTitleBand2 holds the title text and Image4, while HeaderBand2 below holds only
            // Text5.
            this.ReportTitleBand2.Page = this.WithMechanics;
            this.ReportTitleBand2.Parent = this.WithMechanics;
            this.Text1.Page = this.WithMechanics;
            this.Text1.Parent = this.ReportTitleBand2;
            this.Image4.Page = this.WithMechanics;
            this.Image4.Parent = this.ReportTitleBand2;
            this.HeaderBand2.Page = this.WithMechanics;
            this.HeaderBand2.Parent = this.WithMechanics;
            this.Text5.Page = this.WithMechanics;
            this.Text5.Parent = this.HeaderBand2;
            // DataBand2 is the only data band placed straight on this page. Every section of the
            // page body hangs below it, so the whole body is produced once for each row it
            // iterates.
            this.DataBand2.Page = this.WithMechanics;
            this.DataBand2.Parent = this.WithMechanics;
            // Panel4 holds three side-by-side groups: Panel1, Panel2 with two data bands, and
            // Panel15. Each inner data band is nested under a panel, so it lays out inside that
            // panel's bounds.
            this.Panel4.Page = this.WithMechanics;
            // Panel4 is the first of four sections parented to DataBand2; the others are
            // MotorConverterDataPanel, MotorCurvePanel and MotorOutputCurvePanel.
            this.Panel4.Parent = this.DataBand2;
            this.Panel1.Page = this.WithMechanics;
            this.Panel1.Parent = this.Panel4;
            // The chain here runs Panel1, DataBand3, Panel10, Table2 and then the cells. Each
            // level names the one before it as Parent, which puts the cells five levels below
            // DataBand2.
            this.DataBand3.Page = this.WithMechanics;
            this.DataBand3.Parent = this.Panel1;
            this.Text27.Page = this.WithMechanics;
            this.Text27.Parent = this.DataBand3;
            this.Panel10.Page = this.WithMechanics;
            this.Panel10.Parent = this.DataBand3;
            this.Table2.Page = this.WithMechanics;
            this.Table2.Parent = this.Panel10;
            // Table cells take the table itself as Parent, not the panel around it. Table2 has
            // three cells, matching the three entries in Table2.Components.
            this.Table2_Cell1.Page = this.WithMechanics;
            this.Table2_Cell1.Parent = this.Table2;
            this.Table2_Cell2.Page = this.WithMechanics;
            this.Table2_Cell2.Parent = this.Table2;
            this.Table2_Cell3.Page = this.WithMechanics;
            this.Table2_Cell3.Parent = this.Table2;
            this.Panel2.Page = this.WithMechanics;
            this.Panel2.Parent = this.Panel4;
            // Panel2 holds two bands, DataBand7 and DataBand6, each with a title text and a panel
            // wrapping a table; Table4 has three cells and Table1 has ten.
            this.DataBand7.Page = this.WithMechanics;
            this.DataBand7.Parent = this.Panel2;
            this.Text17.Page = this.WithMechanics;
            this.Text17.Parent = this.DataBand7;
            this.Panel3.Page = this.WithMechanics;
            this.Panel3.Parent = this.DataBand7;
            this.Table4.Page = this.WithMechanics;
            this.Table4.Parent = this.Panel3;
            this.TableCell1.Page = this.WithMechanics;
            this.TableCell1.Parent = this.Table4;
            this.TableCell2.Page = this.WithMechanics;
            this.TableCell2.Parent = this.Table4;
            this.TableCell3.Page = this.WithMechanics;
            this.TableCell3.Parent = this.Table4;
            this.DataBand6.Page = this.WithMechanics;
            this.DataBand6.Parent = this.Panel2;
            this.Text18.Page = this.WithMechanics;
            this.Text18.Parent = this.DataBand6;
            this.Panel16.Page = this.WithMechanics;
            this.Panel16.Parent = this.DataBand6;
            this.Table1.Page = this.WithMechanics;
            this.Table1.Parent = this.Panel16;
            this.Table1_Cell1.Page = this.WithMechanics;
            this.Table1_Cell1.Parent = this.Table1;
            this.Table1_Cell2.Page = this.WithMechanics;
            this.Table1_Cell2.Parent = this.Table1;
            this.Table1_Cell3.Page = this.WithMechanics;
            this.Table1_Cell3.Parent = this.Table1;
            this.Table1_Cell4.Page = this.WithMechanics;
            this.Table1_Cell4.Parent = this.Table1;
            this.Table1_Cell5.Page = this.WithMechanics;
            this.Table1_Cell5.Parent = this.Table1;
            this.Table1_Cell6.Page = this.WithMechanics;
            this.Table1_Cell6.Parent = this.Table1;
            this.Table1_Cell7.Page = this.WithMechanics;
            this.Table1_Cell7.Parent = this.Table1;
            this.Table1_Cell8.Page = this.WithMechanics;
            this.Table1_Cell8.Parent = this.Table1;
            this.Table1_Cell9.Page = this.WithMechanics;
            this.Table1_Cell9.Parent = this.Table1;
            this.Table1_Cell10.Page = this.WithMechanics;
            this.Table1_Cell10.Parent = this.Table1;
            // Panel15 follows the same pattern with DataBand11, Text19, Panel17 and the two-cell
            // Table5.
            this.Panel15.Page = this.WithMechanics;
            this.Panel15.Parent = this.Panel4;
            this.DataBand11.Page = this.WithMechanics;
            this.DataBand11.Parent = this.Panel15;
            this.Text19.Page = this.WithMechanics;
            this.Text19.Parent = this.DataBand11;
            this.Panel17.Page = this.WithMechanics;
            this.Panel17.Parent = this.DataBand11;
            this.Table5.Page = this.WithMechanics;
            this.Table5.Parent = this.Panel17;
            this.Table5_Cell1.Page = this.WithMechanics;
            this.Table5_Cell1.Parent = this.Table5;
            this.Table5_Cell2.Page = this.WithMechanics;
            this.Table5_Cell2.Parent = this.Table5;
            // MotorConverterDataPanel is parented to DataBand2 like Panel4, so it repeats once per
            // DataBand2 row. The clone on the other page depends on this panel and its structure.
            this.MotorConverterDataPanel.Page = this.WithMechanics;
            this.MotorConverterDataPanel.Parent = this.DataBand2;
            // MotorConverterDataPanel has three children: Panel11 with two texts, and Panel8 and
            // Panel7, each of which pairs an image with a panel that contains a data band.
            this.Panel11.Page = this.WithMechanics;
            this.Panel11.Parent = this.MotorConverterDataPanel;
            this.Text6.Page = this.WithMechanics;
            this.Text6.Parent = this.Panel11;
            this.Text2.Page = this.WithMechanics;
            this.Text2.Parent = this.Panel11;
            this.Panel8.Page = this.WithMechanics;
            this.Panel8.Parent = this.MotorConverterDataPanel;
            this.Image5.Page = this.WithMechanics;
            this.Image5.Parent = this.Panel8;
            this.Panel5.Page = this.WithMechanics;
            this.Panel5.Parent = this.Panel8;
            this.DataBand1.Page = this.WithMechanics;
            this.DataBand1.Parent = this.Panel5;
            this.Text7.Page = this.WithMechanics;
            this.Text7.Parent = this.DataBand1;
            this.Panel6.Page = this.WithMechanics;
            this.Panel6.Parent = this.DataBand1;
            this.Table3.Page = this.WithMechanics;
            this.Table3.Parent = this.Panel6;
            this.Table3_Cell1.Page = this.WithMechanics;
            this.Table3_Cell1.Parent = this.Table3;
            this.Table3_Cell2.Page = this.WithMechanics;
            this.Table3_Cell2.Parent = this.Table3;
            this.Table3_Cell3.Page = this.WithMechanics;
            this.Table3_Cell3.Parent = this.Table3;
            this.Table3_Cell4.Page = this.WithMechanics;
            this.Table3_Cell4.Parent = this.Table3;
            this.Table3_Cell5.Page = this.WithMechanics;
            this.Table3_Cell5.Parent = this.Table3;
            this.Table3_Cell6.Page = this.WithMechanics;
            this.Table3_Cell6.Parent = this.Table3;
            this.Table3_Cell7.Page = this.WithMechanics;
            this.Table3_Cell7.Parent = this.Table3;
            this.Table3_Cell8.Page = this.WithMechanics;
            this.Table3_Cell8.Parent = this.Table3;
            // Image8 and Text3 are children of DataBand1 itself, beside Panel6 rather than inside
            // it, so they are produced with each DataBand1 row alongside the table.
            this.Image8.Page = this.WithMechanics;
            this.Image8.Parent = this.DataBand1;
            this.Text3.Page = this.WithMechanics;
            this.Text3.Parent = this.DataBand1;
            this.Panel7.Page = this.WithMechanics;
            this.Panel7.Parent = this.MotorConverterDataPanel;
            this.Image6.Page = this.WithMechanics;
            this.Image6.Parent = this.Panel7;
            this.Panel9.Page = this.WithMechanics;
            this.Panel9.Parent = this.Panel7;
            this.DataBand8.Page = this.WithMechanics;
            this.DataBand8.Parent = this.Panel9;
            this.Text10.Page = this.WithMechanics;
            this.Text10.Parent = this.DataBand8;
            // DataBand8 repeats the layout of DataBand1: a title text, a panel wrapping a table,
            // then an image and a text directly on the band. Its Table10 has two cells, against
            // the eight of Table3.
            this.Panel31.Page = this.WithMechanics;
            this.Panel31.Parent = this.DataBand8;
            this.Table10.Page = this.WithMechanics;
            this.Table10.Parent = this.Panel31;
            this.TableCell25.Page = this.WithMechanics;
            this.TableCell25.Parent = this.Table10;
            this.TableCell26.Page = this.WithMechanics;
            this.TableCell26.Parent = this.Table10;
            this.Image7.Page = this.WithMechanics;
            this.Image7.Parent = this.DataBand8;
            this.Text4.Page = this.WithMechanics;
            this.Text4.Parent = this.DataBand8;
            // MotorCurvePanel, the third section under DataBand2, holds Text11, Panel34 with its
            // two bands, and Image9. The NoMechanics page shows it through MotorCurvePanelClone.
            this.MotorCurvePanel.Page = this.WithMechanics;
            this.MotorCurvePanel.Parent = this.DataBand2;
            this.Text11.Page = this.WithMechanics;
            this.Text11.Parent = this.MotorCurvePanel;
            this.Panel34.Page = this.WithMechanics;
            this.Panel34.Parent = this.MotorCurvePanel;
            this.DataBand9.Page = this.WithMechanics;
            this.DataBand9.Parent = this.Panel34;
            this.Text16.Page = this.WithMechanics;
            this.Text16.Parent = this.DataBand9;
            this.Panel35.Page = this.WithMechanics;
            this.Panel35.Parent = this.DataBand9;
            this.Table11.Page = this.WithMechanics;
            this.Table11.Parent = this.Panel35;
            this.Table11_Cell1.Page = this.WithMechanics;
            this.Table11_Cell1.Parent = this.Table11;
            this.Table11_Cell2.Page = this.WithMechanics;
            this.Table11_Cell2.Parent = this.Table11;
            this.Table11_Cell3.Page = this.WithMechanics;
            this.Table11_Cell3.Parent = this.Table11;
            this.Table11_Cell4.Page = this.WithMechanics;
            this.Table11_Cell4.Parent = this.Table11;
            this.Table11_Cell5.Page = this.WithMechanics;
            this.Table11_Cell5.Parent = this.Table11;
            this.Table11_Cell6.Page = this.WithMechanics;
            this.Table11_Cell6.Parent = this.Table11;
            this.Table11_Cell7.Page = this.WithMechanics;
            this.Table11_Cell7.Parent = this.Table11;
            this.Table11_Cell8.Page = this.WithMechanics;
            this.Table11_Cell8.Parent = this.Table11;
            // DataBand15 is the second band in Panel34, after DataBand9, and its Table13 has two
            // cells.
            this.DataBand15.Page = this.WithMechanics;
            this.DataBand15.Parent = this.Panel34;
            this.Text25.Page = this.WithMechanics;
            this.Text25.Parent = this.DataBand15;
            this.Panel39.Page = this.WithMechanics;
            this.Panel39.Parent = this.DataBand15;
            this.Table13.Page = this.WithMechanics;
            this.Table13.Parent = this.Panel39;
            this.Table13_Cell1.Page = this.WithMechanics;
            this.Table13_Cell1.Parent = this.Table13;
            this.Table13_Cell2.Page = this.WithMechanics;
            this.Table13_Cell2.Parent = this.Table13;
            this.Image9.Page = this.WithMechanics;
            this.Image9.Parent = this.MotorCurvePanel;
            // MotorOutputCurvePanel is the last section under DataBand2 and holds only Image11 and
            // Text31, with no nested band.
            this.MotorOutputCurvePanel.Page = this.WithMechanics;
            this.MotorOutputCurvePanel.Parent = this.DataBand2;
            this.Image11.Page = this.WithMechanics;
            this.Image11.Parent = this.MotorOutputCurvePanel;
            this.Text31.Page = this.WithMechanics;
            this.Text31.Parent = this.MotorOutputCurvePanel;

            #endregion

            #region StiPage NoMechanics
            // This block mirrors the WithMechanics header, footer, title and header bands with
            // separate instances. Text and image changes made there must be repeated here by hand.
            this.NoMechanics.Report = this;
            // As on the first page, Report is set before the page's children are linked, and
            // NoMechanics takes its own watermark field.
            this.NoMechanics.Watermark = this.NoMechanics_Watermark;
            // PageHeaderBand2 and its four children correspond in order to PageHeaderBand1's
            // Text12, Image2, Text42 and HorizontalLinePrimitive2: Text20, Image1, Text21 and
            // HorizontalLinePrimitive1.
            this.PageHeaderBand2.Page = this.NoMechanics;
            this.PageHeaderBand2.Parent = this.NoMechanics;
            this.Text20.Page = this.NoMechanics;
            this.Text20.Parent = this.PageHeaderBand2;
            this.Image1.Page = this.NoMechanics;
            this.Image1.Parent = this.PageHeaderBand2;
            this.Text21.Page = this.NoMechanics;
            this.Text21.Parent = this.PageHeaderBand2;
            this.HorizontalLinePrimitive1.Page = this.NoMechanics;
            this.HorizontalLinePrimitive1.Parent = this.PageHeaderBand2;
            // The footer texts Text23, Text24 and Text28 stand in the same places as Text13,
            // Text14 and Text118 on the first page.
            this.PageFooterBand1.Page = this.NoMechanics;
            this.PageFooterBand1.Parent = this.NoMechanics;
            this.Text23.Page = this.NoMechanics;
            this.Text23.Parent = this.PageFooterBand1;
            this.Text24.Page = this.NoMechanics;
            this.Text24.Parent = this.PageFooterBand1;
            this.Text28.Page = this.NoMechanics;
            this.Text28.Parent = this.PageFooterBand1;
            // ReportTitleBand1 with Text29 and Image3, and HeaderBand6 with Text30, correspond to
            // ReportTitleBand2 and HeaderBand2.
            this.ReportTitleBand1.Page = this.NoMechanics;
            this.ReportTitleBand1.Parent = this.NoMechanics;
            this.Text29.Page = this.NoMechanics;
            this.Text29.Parent = this.ReportTitleBand1;
            this.Image3.Page = this.NoMechanics;
            this.Image3.Parent = this.ReportTitleBand1;
            this.HeaderBand6.Page = this.NoMechanics;
            this.HeaderBand6.Parent = this.NoMechanics;
            this.Text30.Page = this.NoMechanics;
            this.Text30.Parent = this.HeaderBand6;
            // DataBand12 is the only data band placed directly on this page and the counterpart of
            // DataBand2. Its three panels, Panel18, Panel14 and Panel33, are parented to it.
            this.DataBand12.Page = this.NoMechanics;
            this.DataBand12.Parent = this.NoMechanics;
            // Panel18 holds Panel21, which holds Panel24, which holds DataBand13. That is one more
            // panel level than on the first page, where DataBand3 sits directly in Panel1.
            this.Panel18.Page = this.NoMechanics;
            this.Panel18.Parent = this.DataBand12;
            this.Panel21.Page = this.NoMechanics;
            this.Panel21.Parent = this.Panel18;
            this.Panel24.Page = this.NoMechanics;
            this.Panel24.Parent = this.Panel21;
            this.DataBand13.Page = this.NoMechanics;
            this.DataBand13.Parent = this.Panel24;
            this.Text32.Page = this.NoMechanics;
            this.Text32.Parent = this.DataBand13;
            this.Panel25.Page = this.NoMechanics;
            this.Panel25.Parent = this.DataBand13;
            this.Table7.Page = this.NoMechanics;
            this.Table7.Parent = this.Panel25;
            this.TableCell4.Page = this.NoMechanics;
            this.TableCell4.Parent = this.Table7;
            this.TableCell5.Page = this.NoMechanics;
            this.TableCell5.Parent = this.Table7;
            this.TableCell6.Page = this.NoMechanics;
            this.TableCell6.Parent = this.Table7;
            // Panel22 holds DataBand14, whose Table8 has ten cells, the same count as Table1 on
            // the first page.
            this.Panel22.Page = this.NoMechanics;
            this.Panel22.Parent = this.Panel18;
            this.DataBand14.Page = this.NoMechanics;
            this.DataBand14.Parent = this.Panel22;
            this.Text33.Page = this.NoMechanics;
            this.Text33.Parent = this.DataBand14;
            this.Panel26.Page = this.NoMechanics;
            this.Panel26.Parent = this.DataBand14;
            this.Table8.Page = this.NoMechanics;
            this.Table8.Parent = this.Panel26;
            this.TableCell7.Page = this.NoMechanics;
            this.TableCell7.Parent = this.Table8;
            this.TableCell8.Page = this.NoMechanics;
            this.TableCell8.Parent = this.Table8;
            this.TableCell9.Page = this.NoMechanics;
            this.TableCell9.Parent = this.Table8;
            this.TableCell10.Page = this.NoMechanics;
            this.TableCell10.Parent = this.Table8;
            this.TableCell11.Page = this.NoMechanics;
            this.TableCell11.Parent = this.Table8;
            this.TableCell12.Page = this.NoMechanics;
            this.TableCell12.Parent = this.Table8;
            this.TableCell13.Page = this.NoMechanics;
            this.TableCell13.Parent = this.Table8;
            this.TableCell14.Page = this.NoMechanics;
            this.TableCell14.Parent = this.Table8;
            this.TableCell15.Page = this.NoMechanics;
            this.TableCell15.Parent = this.Table8;
            this.TableCell16.Page = this.NoMechanics;
            this.TableCell16.Parent = this.Table8;
            this.Panel23.Page = this.NoMechanics;
            this.Panel23.Parent = this.Panel18;
            // Panel14 exists to host MotorConverterDataPanelClone and has no other child.
            this.Panel14.Page = this.NoMechanics;
            this.Panel14.Parent = this.DataBand12;

            // The NoMechanics page does not build its own motor and converter section. This clone
            // draws its content from MotorConverterDataPanel on the WithMechanics page, so any
            // change to that panel or its children shows on both pages. Renaming or removing that
            // panel breaks this page as well.
            this.MotorConverterDataPanelClone.Container = this.MotorConverterDataPanel;
            // Page and Parent place the clone on NoMechanics inside Panel14, while Container
            // points across to the other page, so only the clone's placement belongs to this page.
            this.MotorConverterDataPanelClone.Page = this.NoMechanics;
            this.MotorConverterDataPanelClone.Parent = this.Panel14;
            // Panel33 plays the same role for MotorCurvePanelClone.
            this.Panel33.Page = this.NoMechanics;
            this.Panel33.Parent = this.DataBand12;

            // The curve section works the same way: this clone shows MotorCurvePanel from the
            // WithMechanics page. MotorOutputCurvePanel has no clone, so the output curve appears
            // only on the WithMechanics page.
            this.MotorCurvePanelClone.Container = this.MotorCurvePanel;
            this.MotorCurvePanelClone.Page = this.NoMechanics;
            this.MotorCurvePanelClone.Parent = this.Panel33;

            #endregion

            // The EndRender handler is attached only after the styles, pages and component trees
            // above are in place, so it runs on the finished layout of both pages.
            this.EndRender += new EventHandler(this.CheckEndRenderRuntimes__EndRender);
            // PageHeaderBand1 repeats at the top of every printed page of this layout, and
            // PageFooterBand2 repeats at the bottom.
            this.PageHeaderBand1.Components.Clear();
            // Clear comes before AddRange for every container, so whatever the list held before is
            // dropped and only these four children remain.
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Image2,
            this.Text42,
            this.HorizontalLinePrimitive2});
            // The footer order is Text13, Text14, Text118, the same order in which they were
            // parented.
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text13,
            this.Text14,
            this.Text118});
            // The title band keeps Text1 ahead of Image4.
            this.ReportTitleBand2.Components.Clear();
            this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Image4});
            // HeaderBand2 carries a single text, Text5.
            this.HeaderBand2.Components.Clear();
            this.HeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text5});
            // Table cells are listed in the order they fill the table, so reordering the entries
            // moves values between columns.
            this.Table2.Components.Clear();
            this.Table2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table2_Cell1,
            this.Table2_Cell2,
            this.Table2_Cell3});
            // Panel10 wraps only Table2, and DataBand3 lists Text27 before Panel10, so the title
            // text comes before the table in that band.
            this.Panel10.Components.Clear();
            this.Panel10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table2});
            this.DataBand3.Components.Clear();
            this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text27,
            this.Panel10});
            // Panel1 holds nothing but DataBand3; the band, not the panel, is the part that
            // repeats per row.
            this.Panel1.Components.Clear();
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand3});
            // Table4 and Panel3 repeat the Table2 and Panel10 arrangement for DataBand7.
            this.Table4.Components.Clear();
            this.Table4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableCell1,
            this.TableCell2,
            this.TableCell3});
            this.Panel3.Components.Clear();
            this.Panel3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table4});
            // DataBand7, like DataBand3, lists its title text first and its table panel second.
            this.DataBand7.Components.Clear();
            this.DataBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text17,
            this.Panel3});
            // Table1 takes all ten cells in one list. The sequence Table1_Cell1 to Table1_Cell10
            // is the fill order, so inserting a cell shifts every later one.
            this.Table1.Components.Clear();
            this.Table1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table1_Cell1,
            this.Table1_Cell2,
            this.Table1_Cell3,
            this.Table1_Cell4,
            this.Table1_Cell5,
            this.Table1_Cell6,
            this.Table1_Cell7,
            this.Table1_Cell8,
            this.Table1_Cell9,
            this.Table1_Cell10});
            this.Panel16.Components.Clear();
            this.Panel16.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table1});
            this.DataBand6.Components.Clear();
            this.DataBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text18,
            this.Panel16});
            // DataBand7 comes before DataBand6 here even though its number is higher, so DataBand7
            // is processed first inside Panel2.
            this.Panel2.Components.Clear();
            this.Panel2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand7,
            this.DataBand6});
            // Table5 has two cells, the smallest table in the Panel4 group.
            this.Table5.Components.Clear();
            this.Table5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table5_Cell1,
            this.Table5_Cell2});
            this.Panel17.Components.Clear();
            this.Panel17.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table5});
            this.DataBand11.Components.Clear();
            this.DataBand11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text19,
            this.Panel17});
            // Panel15 receives DataBand11 alone, which completes the third group before Panel4
            // itself is filled.
            this.Panel15.Components.Clear();
            this.Panel15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand11});
            this.Panel4.Components.Clear();
            this.Panel4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel1,
            this.Panel2,
            this.Panel15});
            // Panel11 holds Text6 then Text2, the two texts at the head of
            // MotorConverterDataPanel.
            this.Panel11.Components.Clear();
            this.Panel11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text6,
            this.Text2});
            // Table3 is filled with eight cells in the order Table3_Cell1 to Table3_Cell8.
            this.Table3.Components.Clear();
            this.Table3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table3_Cell1,
            this.Table3_Cell2,
            this.Table3_Cell3,
            this.Table3_Cell4,
            this.Table3_Cell5,
            this.Table3_Cell6,
            this.Table3_Cell7,
            this.Table3_Cell8});
            this.Panel6.Components.Clear();
            this.Panel6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table3});
            // DataBand1 lists Text7, Panel6, Image8 and Text3, so the image and text on the band
            // come after the table panel.
            this.DataBand1.Components.Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text7,
            this.Panel6,
            this.Image8,
            this.Text3});
            this.Panel5.Components.Clear();
            this.Panel5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand1});
            // In Panel8 the image comes before the panel holding DataBand1, and Panel7 below uses
            // the same image-then-panel order.
            this.Panel8.Components.Clear();
            this.Panel8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Image5,
            this.Panel5});
            // Table10 takes two cells, TableCell25 and TableCell26.
            this.Table10.Components.Clear();
            this.Table10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableCell25,
            this.TableCell26});
            this.Panel31.Components.Clear();
            this.Panel31.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table10});
            this.DataBand8.Components.Clear();
            this.DataBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text10,
            this.Panel31,
            this.Image7,
            this.Text4});
            this.Panel9.Components.Clear();
            this.Panel9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand8});
            this.Panel7.Components.Clear();
            this.Panel7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Image6,
            this.Panel9});
            // Panel11, Panel8, Panel7 is the processing order, so the two texts come before the
            // two image-and-band groups. Because the clone shows this panel, the order holds on
            // both pages.
            this.MotorConverterDataPanel.Components.Clear();
            this.MotorConverterDataPanel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel11,
            this.Panel8,
            this.Panel7});
            // Table11 has eight cells, the same count as Table3.
            this.Table11.Components.Clear();
            this.Table11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table11_Cell1,
            this.Table11_Cell2,
            this.Table11_Cell3,
            this.Table11_Cell4,
            this.Table11_Cell5,
            this.Table11_Cell6,
            this.Table11_Cell7,
            this.Table11_Cell8});
            this.Panel35.Components.Clear();
            this.Panel35.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table11});
            // DataBand9 lists Text16 then Panel35, the title-then-table pattern that every nested
            // band in this method follows.
            this.DataBand9.Components.Clear();
            this.DataBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text16,
            this.Panel35});
            this.Table13.Components.Clear();
            this.Table13.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table13_Cell1,
            this.Table13_Cell2});
            this.Panel39.Components.Clear();
            this.Panel39.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table13});
            this.DataBand15.Components.Clear();
            this.DataBand15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text25,
            this.Panel39});
            // Panel34 holds DataBand9 before DataBand15, so within the curve section the
            // eight-cell table comes before the two-cell one.
            this.Panel34.Components.Clear();
            this.Panel34.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand9,
            this.DataBand15});
            // MotorCurvePanel lists Text11, Panel34 and Image9, so the image comes last, after
            // both bands.
            this.MotorCurvePanel.Components.Clear();
            this.MotorCurvePanel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text11,
            this.Panel34,
            this.Image9});
            // MotorOutputCurvePanel holds Image11 before Text31, the reverse of the text-first
            // order in MotorCurvePanel.
            this.MotorOutputCurvePanel.Components.Clear();
            this.MotorOutputCurvePanel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Image11,
            this.Text31});
            // Each Components list is cleared and refilled so a second call does not add duplicate
            // children. The array order is the order in which the children sit in their container
            // and are processed. Here that is mechanics tables, then motor and converter data,
            // then the motor curve, then the output curve.
            this.DataBand2.Components.Clear();
            this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel4,
            this.MotorConverterDataPanel,
            this.MotorCurvePanel,
            this.MotorOutputCurvePanel});
            // Clearing the page's list first means only the five bands added next remain as its
            // direct children.
            this.WithMechanics.Components.Clear();
            // Bands go onto the page in this order: page header, page footer, title, header, data.
            this.WithMechanics.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.HeaderBand2,
            this.DataBand2});
            // The NoMechanics header, footer, title and header bands receive lists of the same
            // shape as their WithMechanics counterparts: four, three, two and one children.
            this.PageHeaderBand2.Components.Clear();
            this.PageHeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text20,
            this.Image1,
            this.Text21,
            this.HorizontalLinePrimitive1});
            this.PageFooterBand1.Components.Clear();
            this.PageFooterBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text23,
            this.Text24,
            this.Text28});
            this.ReportTitleBand1.Components.Clear();
            this.ReportTitleBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text29,
            this.Image3});
            this.HeaderBand6.Components.Clear();
            this.HeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text30});
            // Table7 takes three cells, as Table2 does on the other page.
            this.Table7.Components.Clear();
            this.Table7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableCell4,
            this.TableCell5,
            this.TableCell6});
            this.Panel25.Components.Clear();
            this.Panel25.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table7});
            // DataBand13 follows the title-then-table pattern with Text32 and Panel25.
            this.DataBand13.Components.Clear();
            this.DataBand13.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text32,
            this.Panel25});
            // Panel24 and Panel21 each hold a single child and form the extra nesting level above
            // DataBand13.
            this.Panel24.Components.Clear();
            this.Panel24.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand13});
            this.Panel21.Components.Clear();
            this.Panel21.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel24});
            // Table8 receives TableCell7 to TableCell16, ten cells in fill order.
            this.Table8.Components.Clear();
            this.Table8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.TableCell7,
            this.TableCell8,
            this.TableCell9,
            this.TableCell10,
            this.TableCell11,
            this.TableCell12,
            this.TableCell13,
            this.TableCell14,
            this.TableCell15,
            this.TableCell16});
            this.Panel26.Components.Clear();
            this.Panel26.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Table8});
            this.DataBand14.Components.Clear();
            this.DataBand14.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text33,
            this.Panel26});
            // Panel22 holds only DataBand14.
            this.Panel22.Components.Clear();
            this.Panel22.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBand14});
            this.Panel18.Components.Clear();
            // Panel23 sits on this page with no children, so it adds only its own area to the
            // layout.
            this.Panel18.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel21,
            this.Panel22,
            this.Panel23});
            // Panel14's only child is MotorConverterDataPanelClone.
            this.Panel14.Components.Clear();
            this.Panel14.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorConverterDataPanelClone});
            // Panel33's only child is MotorCurvePanelClone.
            this.Panel33.Components.Clear();
            this.Panel33.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorCurvePanelClone});
            // Clearing DataBand12 first limits its children to the three panels added next.
            this.DataBand12.Components.Clear();
            // This page keeps the same section order as DataBand2 on the other page. It has no
            // mechanics panel like Panel15 and no output curve panel.
            this.DataBand12.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel18,
            this.Panel14,
            this.Panel33});
            // The NoMechanics band order matches WithMechanics exactly: page header, page footer,
            // title, header, data.
            this.NoMechanics.Components.Clear();
            this.NoMechanics.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand2,
            this.PageFooterBand1,
            this.ReportTitleBand1,
            this.HeaderBand6,
            this.DataBand12});
            // Both layouts are kept in the report, WithMechanics first, then NoMechanics. The list
            // order is the order in which the pages are laid out, so swapping them changes which
            // layout prints first.
            this.Pages.Clear();
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.WithMechanics,
            this.NoMechanics});
            // Components refer to styles by their Name strings, not by field. A style left out of
            // this list, or renamed after components were bound to it, leaves those components
            // unstyled. Every style set up above is registered here, along with the base styles
            // that are not changed in this method.
            this.Styles.Clear();
            // StyleTextContentStyle through StylePageHeaderStyle are not created in this method,
            // so they must already hold instances when this list is built.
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
            // Expressions bind to these column names and types, so each name has to match the
            // property on the object supplied at run time. The logo columns carry raw image bytes
            // as byte[].
            this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string), null)});
            // Each business object is registered with the dictionary only after its columns are
            // added, so its column list is complete from the moment the dictionary holds it.
            this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
            // LogoData has one byte[] column, Logo, which carries image bytes like the
            // HeaderLogoBytes column above.
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null)});
            this.Dictionary.BusinessObjects.Add(this.LogoData);
            // Mode is typed as byte, so expressions that compare it must use byte-sized values.
            // IsFilled is a bool.
            this.OverviewPropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Mode", "Mode", "Mode", typeof(byte), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null)});
            // OverviewPropertiesData is registered last, after DevicePropertiesData and LogoData,
            // so the dictionary holds the three objects in that order.
            this.Dictionary.BusinessObjects.Add(this.OverviewPropertiesData);
        }
    }
}
