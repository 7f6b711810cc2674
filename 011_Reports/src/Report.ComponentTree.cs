/*
 * Sets up the whole layout of a Stimulsoft report in memory. It first finishes configuring a run
 * of text styles. Then it links every band, panel, text and image to its page and to its direct
 * container, and fills each container's child list from the innermost level outward. Finally it
 * registers the single page, a 23-entry style list and three business-object data sources on the
 * report. Component and style fields must already hold objects when InitializeComponent2 runs,
 * because most of them are only linked or configured here, not created. The Parent links and the
 * Components lists describe the same tree twice, so a component moved between containers has to
 * change in both places.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using System.Drawing.Printing;
using System;
using Stimulsoft.Report;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
	{
        #region StiReport Designer generated code - do not modify
        /// <summary>
        /// Report_InitializeComponent instance.
        /// </summary>
        public void InitializeComponent2()
        {
            // StylePageHeaderStyle is configured here but not created, so it must already hold a
            // StiStyle instance or this first assignment throws a NullReferenceException. Each
            // later style block creates its StiStyle first and only then sets properties on it. A
            // property set before the matching new would be lost when the field is reassigned.
            this.StylePageHeaderStyle.Name = "PageHeaderStyle";
            // The page header style puts content at the bottom, while the footer style below
            // centers it vertically.
            this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            // The (int)(byte) cast chain leaves each component unchanged: 255 narrows to byte 255
            // and widens back to int 255. The call is therefore Color.FromArgb(255, 77, 184, 211),
            // and alpha 255 makes the color fully opaque. StiBorderSides.None selects no edge, so
            // this color and the 1-unit width have no edge to apply to.
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // A transparent fill lets whatever lies behind show through. The left-cell and
            // subheader styles further down use opaque fills instead.
            this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The System.Drawing.Font constructor that takes a float measures in points by
            // default. Header text is therefore 11 pt, footer text 7 pt and the cell styles 8 pt.
            this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            // Every style built in this method sets Image to null, so none of them supplies a
            // picture to the components that use it.
            this.StylePageHeaderStyle.Image = null;
            // Each style here pairs a red NegativeTextBrush with a black TextBrush. The one
            // exception is TextContentStyle2nd, whose TextBrush is gray.
            this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Creating a new StiStyle replaces whatever object the field held, which is why every
            // footer property is set after this line.
            this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
            // The footer style enables vertical alignment only; it sets neither
            // AllowUseHorAlignment nor HorAlignment.
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            // Description repeats Name here. The two subheader styles further down hold a readable
            // sentence in Description instead.
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Unlike the header border, this one uses the predefined black color. With
            // StiBorderSides.None, no edge is selected either way.
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // At 7 pt, this is the smallest font size among the styles configured in this method.
            this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The RightCellStyle group (_Center, _Th, _Th_Inner, _Th_Center, _Th_Top, _Inner,
            // _Top) shares a transparent fill, a 2-unit border built from components 255, 215,
            // 225, 229, and a trailing false flag. The styles differ only in which border sides
            // they select, in horizontal alignment, and in bold versus regular weight.
            this.StyleRightCellStyle_Center = new Stimulsoft.Report.StiStyle();
            // Both AllowUse flags are set so that the engine applies this style's alignment
            // values. Among the styles built here, HorAlignment is set only on the three whose
            // names contain Center.
            this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // StiBorderSides combines with |, so Top | Left selects exactly those two edges. The
            // cast chain again yields Color.FromArgb(255, 215, 225, 229). The 2D argument is the
            // line width, double the 1D of the page header border.
            this.StyleRightCellStyle_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // This is regular weight; the _Th variants that follow use the same 8 pt size with
            // FontStyle.Bold added.
            this.StyleRightCellStyle_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Center.Image = null;
            this.StyleRightCellStyle_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Apart from its bold font and the absence of HorAlignment, _Th matches
            // RightCellStyle_Center, including its Top | Left border.
            this.StyleRightCellStyle_Th = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The FontStyle cast is a no-op on a value that already has that type. The
            // three-argument Font constructor applies Bold to the 8 pt face.
            this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // _Th_Inner differs from _Th only in its border, which selects the left edge alone.
            this.StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            this.StyleRightCellStyle_Th_Inner.Image = null;
            this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // _Th_Center combines the bold font of _Th with the centered horizontal alignment of
            // RightCellStyle_Center, and also selects Top | Left.
            this.StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The subheader style sets neither AllowUse flag but still records a VertAlignment
            // value. Its border's trailing flag is true, and that flag is true for exactly the
            // styles here that have an opaque fill.
            this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Top | Bottom selects the upper and lower edges only, leaving the left and right
            // edges out of this border.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The fill components 255, 135, 155, 170 are shared with
            // StoneLightHeaderStyle_TableSubHeader_Left, so both subheader styles fill with the
            // same opaque color.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // This is the only style configured in this method whose font family differs from the
            // one every other style uses.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The left-cell styles invert the right-cell scheme. Their fill uses components 255,
            // 215, 225, 229, the same values the right-cell styles use for their border, and their
            // own border is white.
            this.StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Left | Bottom selects the left and lower edges, drawn as 2-unit white lines over the
            // opaque fill.
            this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // _BorderTop is identical to LeftCellStyle_Inner except that its border selects Top |
            // Bottom instead of Left | Bottom.
            this.StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The left subheader differs from StoneLightHeaderStyle_TableSubHeader in three
            // settings. Its border is white on the bottom edge only, instead of Top | Bottom in
            // the shared ARGB color. It uses the common font family rather than the distinct one.
            // And its Description text is different.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // _Th_Top selects Left | Bottom and is the only right-cell style whose border includes
            // the lower edge.
            this.StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // TextContentStyle2nd sets no alignment and no AllowUse flags; the gray TextBrush is
            // its distinguishing setting.
            this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
            // RightCellStyle_Inner selects only the top edge, while RightCellStyle_Top just below
            // selects only the left edge. When choosing between them, go by the StiBorderSides
            // argument rather than the name suffix.
            this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // LeftCellStyle_Center_Text is the only left-cell style with centered horizontal text,
            // and its border selects the bottom edge alone.
            this.StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // Assigning a new array replaces any earlier list instead of appending to it. The
            // seven entries are plain strings, so the compiler does not check them against the
            // data sources registered at the end of this method.
            this.DataBandsUsedInPageTotals = new string[] {
        "CommonOverviewData.AxesInformationData.Rows>0",
        "CommonOverviewData.AxesInformationData.Rows==0",
        "MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values==0"};
            // Page2 is linked back to this report and receives the object held in Page2_Watermark,
            // which is assigned here, not created.
            this.Page2.Report = this;
            this.Page2.Watermark = this.Page2_Watermark;
            // Every component below gets two links. Page always points to Page2, the only page
            // added to Pages, and Parent points to the direct container: the page, a band or a
            // panel. Exactly five bands have Page2 as their Parent: PageHeaderBand1,
            // PageFooterBand2, ReportTitleBand2, HeaderBand2 and DataBand2.
            this.PageHeaderBand1.Page = this.Page2;
            this.PageHeaderBand1.Parent = this.Page2;
            // Text12, Image2, Text42 and the horizontal line all sit in the page header band and
            // are listed again in PageHeaderBand1.Components further down.
            this.Text12.Page = this.Page2;
            this.Text12.Parent = this.PageHeaderBand1;
            this.Image2.Page = this.Page2;
            this.Image2.Parent = this.PageHeaderBand1;
            this.Text42.Page = this.Page2;
            this.Text42.Parent = this.PageHeaderBand1;
            this.HorizontalLinePrimitive2.Page = this.Page2;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            // The footer band holds three texts: Text118, Text13 and Text14.
            this.PageFooterBand2.Page = this.Page2;
            this.PageFooterBand2.Parent = this.Page2;
            this.Text118.Page = this.Page2;
            this.Text118.Parent = this.PageFooterBand2;
            this.Text13.Page = this.Page2;
            this.Text13.Parent = this.PageFooterBand2;
            this.Text14.Page = this.Page2;
            this.Text14.Parent = this.PageFooterBand2;
            // The title band holds one text and one image, Text1 and Image4.
            this.ReportTitleBand2.Page = this.Page2;
            this.ReportTitleBand2.Parent = this.Page2;
            this.Text1.Page = this.Page2;
            this.Text1.Parent = this.ReportTitleBand2;
            this.Image4.Page = this.Page2;
            this.Image4.Parent = this.ReportTitleBand2;
            // HeaderBand2 holds only Text5 and is a sibling of DataBand2 on the page, not a child
            // of it.
            this.HeaderBand2.Page = this.Page2;
            this.HeaderBand2.Parent = this.Page2;
            this.Text5.Page = this.Page2;
            this.Text5.Parent = this.HeaderBand2;
            // DataBand2 is the root of the nested body, with Panel3, Panel4 and Panel10 as
            // children. The path to Text15 runs Page2, DataBand2, Panel4, Panel2, DataBand3,
            // Text15, so four containers lie between the page and that text, the deepest nesting
            // in this tree.
            this.DataBand2.Page = this.Page2;
            this.DataBand2.Parent = this.Page2;
            this.Panel3.Page = this.Page2;
            this.Panel3.Parent = this.DataBand2;
            // Panel3 pairs HeaderBand3, which carries three texts and Image3, with the band named
            // Data, which carries the key and value texts.
            this.HeaderBand3.Page = this.Page2;
            this.HeaderBand3.Parent = this.Panel3;
            this.Text6.Page = this.Page2;
            this.Text6.Parent = this.HeaderBand3;
            this.Text7.Page = this.Page2;
            this.Text7.Parent = this.HeaderBand3;
            this.Text8.Page = this.Page2;
            this.Text8.Parent = this.HeaderBand3;
            this.Image3.Page = this.Page2;
            this.Image3.Parent = this.HeaderBand3;
            // Data has exactly two children, DataArticlesDictionary_Key and
            // DataArticlesDictionary_Value.
            this.Data.Page = this.Page2;
            this.Data.Parent = this.Panel3;
            this.DataArticlesDictionary_Key.Page = this.Page2;
            this.DataArticlesDictionary_Key.Parent = this.Data;
            this.DataArticlesDictionary_Value.Page = this.Page2;
            this.DataArticlesDictionary_Value.Parent = this.Data;
            // Panel4 holds no texts of its own, only the two inner panels Panel1 and Panel2.
            this.Panel4.Page = this.Page2;
            this.Panel4.Parent = this.DataBand2;
            this.Panel1.Page = this.Page2;
            this.Panel1.Parent = this.Panel4;
            this.HeaderBand4.Page = this.Page2;
            this.HeaderBand4.Parent = this.Panel1;
            this.Text23.Page = this.Page2;
            this.Text23.Parent = this.HeaderBand4;
            // Data2 mirrors Data with one key text and one value text, but it sits inside Panel1,
            // which is itself inside Panel4.
            this.Data2.Page = this.Page2;
            this.Data2.Parent = this.Panel1;
            this.DataDataDictionary_Key.Page = this.Page2;
            this.DataDataDictionary_Key.Parent = this.Data2;
            this.DataDataDictionary_Value.Page = this.Page2;
            this.DataDataDictionary_Value.Parent = this.Data2;
            this.Panel2.Page = this.Page2;
            this.Panel2.Parent = this.Panel4;
            this.HeaderBand6.Page = this.Page2;
            this.HeaderBand6.Parent = this.Panel2;
            this.Text11.Page = this.Page2;
            this.Text11.Parent = this.HeaderBand6;
            // DataBand3 has the most children of any container here: five texts plus Image1.
            this.DataBand3.Page = this.Page2;
            this.DataBand3.Parent = this.Panel2;
            this.Text15.Page = this.Page2;
            this.Text15.Parent = this.DataBand3;
            this.Text16.Page = this.Page2;
            this.Text16.Parent = this.DataBand3;
            this.Text17.Page = this.Page2;
            this.Text17.Parent = this.DataBand3;
            this.Image1.Page = this.Page2;
            this.Image1.Parent = this.DataBand3;
            this.Text2.Page = this.Page2;
            this.Text2.Parent = this.DataBand3;
            this.Text3.Page = this.Page2;
            this.Text3.Parent = this.DataBand3;
            // Panel10 is the only container that holds a GroupHeaderBand, placed between
            // HeaderBand1 and DataBand1.
            this.Panel10.Page = this.Page2;
            this.Panel10.Parent = this.DataBand2;
            this.HeaderBand1.Page = this.Page2;
            this.HeaderBand1.Parent = this.Panel10;
            this.Text4.Page = this.Page2;
            this.Text4.Parent = this.HeaderBand1;
            this.GroupHeaderBand1.Page = this.Page2;
            this.GroupHeaderBand1.Parent = this.Panel10;
            this.Text10.Page = this.Page2;
            this.Text10.Parent = this.GroupHeaderBand1;
            this.DataBand1.Page = this.Page2;
            this.DataBand1.Parent = this.Panel10;
            this.Text30.Page = this.Page2;
            this.Text30.Parent = this.DataBand1;
            this.Text25.Page = this.Page2;
            this.Text25.Parent = this.DataBand1;
            // += adds a handler without removing earlier ones. Calling InitializeComponent2 twice
            // on one report would make CheckEndRenderRuntimes__EndRender run twice per EndRender.
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            // Each child list is cleared before AddRange, so it ends up holding exactly the given
            // components even if it already had entries. The lists are filled from the leaves
            // upward, ending with Page2 and then Pages.
            this.PageHeaderBand1.Components.Clear();
            // The array order becomes the order of PageHeaderBand1.Components. The array must name
            // the same four components whose Parent was set to PageHeaderBand1 above.
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Image2,
            this.Text42,
            this.HorizontalLinePrimitive2});
            // The footer list matches the three texts whose Parent is PageFooterBand2.
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text118,
            this.Text13,
            this.Text14});
            this.ReportTitleBand2.Components.Clear();
            this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Image4});
            this.HeaderBand2.Components.Clear();
            this.HeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text5});
            // HeaderBand3 lists its three texts before Image3, the same order used for their
            // Parent links.
            this.HeaderBand3.Components.Clear();
            this.HeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text6,
            this.Text7,
            this.Text8,
            this.Image3});
            this.Data.Components.Clear();
            this.Data.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataArticlesDictionary_Key,
            this.DataArticlesDictionary_Value});
            // Panel3 lists its header before its data band; Panel1, Panel2 and Panel10 follow the
            // same header-then-data order.
            this.Panel3.Components.Clear();
            this.Panel3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand3,
            this.Data});
            this.HeaderBand4.Components.Clear();
            this.HeaderBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text23});
            this.Data2.Components.Clear();
            this.Data2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataDataDictionary_Key,
            this.DataDataDictionary_Value});
            this.Panel1.Components.Clear();
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand4,
            this.Data2});
            this.HeaderBand6.Components.Clear();
            this.HeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text11});
            // The six children go in as Text15, Text16, Text17, Image1, Text2, Text3, which is the
            // order of the array rather than any numeric order of the names.
            this.DataBand3.Components.Clear();
            this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text15,
            this.Text16,
            this.Text17,
            this.Image1,
            this.Text2,
            this.Text3});
            this.Panel2.Components.Clear();
            this.Panel2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand6,
            this.DataBand3});
            // Panel4's list contains only the two inner panels, matching the Parent links set for
            // Panel1 and Panel2.
            this.Panel4.Components.Clear();
            this.Panel4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel1,
            this.Panel2});
            this.HeaderBand1.Components.Clear();
            this.HeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text4});
            this.GroupHeaderBand1.Components.Clear();
            this.GroupHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text10});
            this.DataBand1.Components.Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text30,
            this.Text25});
            // Panel10's three children are listed header, group header, data, the same order as
            // their Parent assignments.
            this.Panel10.Components.Clear();
            this.Panel10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.HeaderBand1,
            this.GroupHeaderBand1,
            this.DataBand1});
            // DataBand2 receives its panels in the order Panel3, Panel4, Panel10.
            this.DataBand2.Components.Clear();
            this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Panel3,
            this.Panel4,
            this.Panel10});
            // Page2's list holds exactly the five bands whose Parent is Page2. A band added to one
            // side but not the other leaves the two views of the tree out of step.
            this.Page2.Components.Clear();
            this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.HeaderBand2,
            this.DataBand2});
            // Pages is cleared and then given only Page2, so the report has a single page
            // regardless of what Pages held before.
            this.Pages.Clear();
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.Page2});
            // The style collection is rebuilt with 23 entries. The first eight,
            // StyleTextContentStyle through StyleRightCellStyle, are not created in this method
            // and must already be set, and the Clear drops any style left off this list.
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
            // Each StiDataColumn passes the same string three times, then its .NET type, then
            // null. The columns are appended without a Clear, so a second call adds
            // HeaderLogoBytes and IdentifiableText again.
            this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string), null)});
            // The columns are added first, so DevicePropertiesData already has both of them when
            // it enters Dictionary.BusinessObjects.
            this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
            // LogoData gets one column, Logo, typed byte[].
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null)});
            this.Dictionary.BusinessObjects.Add(this.LogoData);
            // MotorModuleDevicePropertiesData has a byte[] column, ProductImage, and a bool
            // column, IsFilled.
            this.MotorModuleDevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("ProductImage", "ProductImage", "ProductImage", typeof(byte[]), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null)});
            // BusinessObjects.Add is not preceded by a Clear, unlike Pages and Styles, so each
            // call adds another entry. Run this method once per report instance.
            this.Dictionary.BusinessObjects.Add(this.MotorModuleDevicePropertiesData);
        }
		#endregion
    }
}
