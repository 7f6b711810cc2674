/*
 * Builds part of a report layout in code with Stimulsoft component classes. It finishes a
 * cross-band cell pair whose containers already exist. It then creates an A4 portrait page with a
 * page header, a page footer, a titled section and a data band that holds a three-column table
 * beside an image. Next it defines the named styles that components select through their
 * ComponentStyle strings, and last it links components of two other pages to their page and direct
 * parent. Displayed values come from the GetValue, GetBookmark and BeforePrint handlers wired
 * here, so rendering also depends on those handler methods.
 */
namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Events;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    public partial class Report : StiReport
    {
        /// <summary>
        /// Reads Text84, CrossHeaderBand24, DataBand17, Panel4, DataBand12, Panel3, DataBand8,
        /// Page2, Page3 and every component linked at the end without creating them, so those
        /// fields must be filled before this method runs or the first property write on one of them
        /// throws a NullReferenceException. Each component it does create is constructed before any
        /// property is set on it, and a container's last assignments come after its children's
        /// regions. The same order is kept when parts are moved.
        /// </summary>
        public void InitializeComponent3()
        {
            #region Label84

            // Coordinates and sizes are in centimetres, as the A4 page below shows with its width
            // of 21 and height of 29.7. This cell sits at the band's top-left corner and is 1.4
            // wide and 0.45 tall. CrossDataBand24 below has the same 0.45 height, so the label
            // cell and the value cells line up as one row.
            this.Text84.ClientRectangle = new RectangleD(0D, 0D, 1.4D, 0.45D);
            // A placement string names the container by its Name, with a prefix that follows the
            // component's band kind in this file: "d." for data content, "ph." for page header,
            // "pf." for page footer and "h." for header. Because the link is plain text, renaming
            // a container without editing these strings breaks the match.
            this.Text84.ComponentPlacement = "d.DataBand17";
            // The style name matches StyleLeftCellStyle.Name, defined further down. The Border,
            // Brush and Font set below repeat that style's white bottom border, its 215/225/229
            // fill and its 8-point YaHei font. A visual change must therefore be made in both
            // places, or this cell and the style will drift apart.
            this.Text84.ComponentStyle = "LeftCellStyle";
            // GrowToHeight lets this label stretch to the row's final height. When the value cell
            // beside it (Text85, CanGrow) grows to fit longer text, the label's shaded background
            // still reaches the bottom of the row instead of stopping at 0.45.
            this.Text84.GrowToHeight = true;
            this.Text84.Guid = "929f31796c824d5dae891414025ac2e4";
            this.Text84.Name = "Text84";
            // The displayed text is computed by Text84__GetValue each time the cell is rendered,
            // because the Type is Expression and no static text is set here. Removing this
            // subscription leaves the cell without a value source.
            this.Text84.GetValue += new StiGetValueEventHandler(this.Text84__GetValue);
            this.Text84.TextQuality = StiTextQuality.Wysiwyg;
            this.Text84.Type = StiSystemTextType.Expression;
            this.Text84.VertAlignment = StiVertAlignment.Center;
            // Only the bottom edge gets a 2-wide white line, with the final flag true as in
            // LeftCellStyle. Drawn over the shaded fill, it shows as a thin white gap between
            // stacked label cells.
            this.Text84.Border = new StiBorder(StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.Text84.Brush = new StiSolidBrush(Color.FromArgb(0xff, 215, 225, 229));
            this.Text84.Font = new Font("Microsoft YaHei", 8F);
            this.Text84.Indicator = null;
            this.Text84.Interaction = null;
            // The four margin values are left, right, top and bottom. Only a left inset of 4 is
            // set, so label text does not touch the cell's left edge while the right side stays
            // flush with the value column.
            this.Text84.Margins = new StiMargins(4.0, 0.0, 0.0, 0.0);
            this.Text84.TextBrush = new StiSolidBrush(Color.Black);
            this.Text84.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            #region CrossHeaderBand24

            // CrossHeaderBand24 exists before this point. Its only change here is clearing
            // Interaction, which ends its setup without adding children.
            this.CrossHeaderBand24.Interaction = null;

            #endregion

            #region CrossDataBand24

            // Creates the cross band that repeats horizontally for each item of the business
            // object named by BusinessObjectGuid. Its first copy starts at x 7.2 inside
            // DataBand17, to the right of the 1.4-wide label cell.
            this.CrossDataBand24 = new StiCrossDataBand();
            this.CrossDataBand24.BusinessObjectGuid = "6ca048483048492bad63733f568c4659";
            this.CrossDataBand24.ClientRectangle = new RectangleD(7.2D, 0D, 1.78D, 0.45D);
            this.CrossDataBand24.ComponentPlacement = "d.DataBand17";
            this.CrossDataBand24.Guid = "ff4cff65374545e688c6f4277405aef8";
            // MinWidth and MaxWidth are both 1.78, which equals the ClientRectangle width. Every
            // repeated column therefore keeps exactly this width and cannot shrink or widen with
            // its content.
            this.CrossDataBand24.MaxWidth = 1.78;
            this.CrossDataBand24.MinWidth = 1.78;
            this.CrossDataBand24.Name = "CrossDataBand24";
            // An empty Sort array keeps items in the order the business object supplies them.
            this.CrossDataBand24.Sort = new string[0];
            this.CrossDataBand24.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.CrossDataBand24.Brush = new StiSolidBrush(Color.Transparent);
            #region Label85

            // Text85 is the value cell repeated inside each CrossDataBand24 column. It reuses the
            // 1.78 by 0.45 rectangle of its band, so one column shows exactly one value.
            this.Text85 = new StiText();
            this.Text85.CanGrow = true;
            this.Text85.ClientRectangle = new RectangleD(0D, 0D, 1.78D, 0.45D);
            this.Text85.ComponentPlacement = "d.DataBand17";
            this.Text85.ComponentStyle = "RightCellStyle";
            // DockStyle Fill keeps the cell covering its band. CanGrow combined with GrowToHeight
            // lets the cell extend downward for long text and also stretch to match taller
            // neighbours in the row.
            this.Text85.DockStyle = StiDockStyle.Fill;
            this.Text85.GrowToHeight = true;
            this.Text85.Guid = "60f03e02fbc34a3d939941a072a10667";
            this.Text85.Name = "Text85";
            this.Text85.GetValue += new StiGetValueEventHandler(this.Text85__GetValue);
            // Although the Type is DataColumn, the value still comes from the Text85__GetValue
            // handler wired above, so that handler decides the text shown in each repeated column.
            this.Text85.Type = StiSystemTextType.DataColumn;
            this.Text85.VertAlignment = StiVertAlignment.Center;
            // Top and Left edges in 215/225/229 match RightCellStyle's border. Adjacent columns
            // therefore share a single vertical rule instead of drawing two.
            this.Text85.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text85.Brush = new StiSolidBrush(Color.Transparent);
            this.Text85.Font = new Font("Microsoft YaHei", 8F);
            this.Text85.Indicator = null;
            this.Text85.Interaction = null;
            this.Text85.Margins = new StiMargins(4.0, 4.0, 0.0, 0.0);
            this.Text85.TextBrush = new StiSolidBrush(Color.Black);
            this.Text85.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            // These assignments come after the child region so that the band and DataBand17 are
            // fully configured last. Setting DataSourceName to null leaves each band bound only
            // through its BusinessObjectGuid.
            this.CrossDataBand24.DataSourceName = null;
            this.CrossDataBand24.Interaction = null;
            this.DataBand17.DataSourceName = null;
            this.DataBand17.Interaction = null;

            #endregion

            #region EmptyBand2

            // An empty band placed in Panel4 at y 15.65 with a height of 0.3. Its width of 28.7
            // plus the 0.5 left and right margins set on Page3 below adds up to 29.7.
            this.EmptyBand2 = new StiEmptyBand();
            this.EmptyBand2.ClientRectangle = new RectangleD(0D, 15.65D, 28.7D, 0.3D);
            this.EmptyBand2.ComponentPlacement = "d.Panel4";
            this.EmptyBand2.Guid = "8d03a63446904077ae419e96ddf6ec98";
            this.EmptyBand2.Name = "EmptyBand2";
            this.EmptyBand2.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.EmptyBand2.Brush = new StiSolidBrush(Color.Transparent);
            this.EmptyBand2.Interaction = null;
            // Panel4 is the container that EmptyBand2 was placed into above. Clearing its
            // Interaction closes its setup.
            this.Panel4.Interaction = null;

            #endregion

            // Closes the setup of containers created before this method. The parent links at the
            // end nest them as Page3, then DataBand8, then Panel3, then DataBand12, then Panel4.
            this.DataBand12.DataSourceName = null;
            this.DataBand12.Interaction = null;
            this.Panel3.Interaction = null;
            this.DataBand8.DataSourceName = null;
            this.DataBand8.Interaction = null;
            this.Page3.Interaction = null;
            // The four margin values are left, right, top and bottom. Page3 keeps 0.5 on each side
            // and 0.6 at top and bottom.
            this.Page3.Margins = new StiMargins(0.5D, 0.5D, 0.6D, 0.6D);

            #region Page4

            // Page4 is A4 portrait: 21 wide and 29.7 tall in the report's centimetre units.
            // PaperSize is given explicitly alongside the two sizes so that printing picks the
            // matching paper.
            this.Page4 = new StiPage();
            // Page4_Conditions runs before the page is printed. Any per-page condition logic for
            // this page lives in that handler, not in the layout below.
            this.Page4.BeforePrint += new EventHandler(this.Page4_Conditions);
            this.Page4.Guid = "17bd349e085b4f4bbac5f97fcc4c54dc";
            this.Page4.Name = "Page4";
            this.Page4.PageHeight = 29.7;
            this.Page4.PageWidth = 21D;
            this.Page4.PaperSize = PaperKind.A4;
            this.Page4.Border = new StiBorder(StiBorderSides.None, Color.Black, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Page4.Brush = new StiSolidBrush(Color.Transparent);
            #region PageHeaderBand3

            // The header band spans the full printable width. That width is 17.8, which is the
            // page's 21 minus the 1.6 left margin and the 1.6 right margin set at the end of this
            // region. The band is 1.2 tall.
            this.PageHeaderBand3 = new StiPageHeaderBand();
            this.PageHeaderBand3.ClientRectangle = new RectangleD(0D, 0.4D, 17.8D, 1.2D);
            this.PageHeaderBand3.ComponentPlacement = "ph.Page4";
            this.PageHeaderBand3.Guid = "41d4ebc07de54fac867689759d6631a8";
            this.PageHeaderBand3.Name = "PageHeaderBand3";
            this.PageHeaderBand3.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.PageHeaderBand3.Brush = new StiSolidBrush(Color.Transparent);
            #region Label11

            // Text11 gets no GetValue handler. Its bookmark comes from Text11__GetBookmark, and
            // any change to its content before output has to come from Text11_BeforePrint, which
            // is wired at the end of this region.
            this.Text11 = new StiText();
            this.Text11.GetBookmark += new StiValueEventHandler(this.Text11__GetBookmark);
            // The two header texts stack on the left: Text11 covers y 0 to 0.6 and Text21 covers y
            // 0.6 to 1.1. Both are 13.8 wide, which ends them before the logo that starts at x
            // 14.23.
            this.Text11.ClientRectangle = new RectangleD(0D, 0D, 13.8D, 0.6D);
            this.Text11.ComponentPlacement = "ph.PageHeaderBand3";
            this.Text11.ComponentStyle = "PageHeaderStyle";
            this.Text11.Guid = "cf7481155dd14baf93a8e4ec54174c3b";
            this.Text11.Name = "Text11";
            this.Text11.Type = StiSystemTextType.Expression;
            this.Text11.VertAlignment = StiVertAlignment.Bottom;
            this.Text11.Border = new StiBorder(StiBorderSides.None, Color.FromArgb(0xff, 0x4d, 0xb8, 0xd3), 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text11.Brush = new StiSolidBrush(Color.Transparent);
            // Font, vertical alignment and border repeat PageHeaderStyle's 11-point font, bottom
            // alignment and colour. Changing one without the other makes them differ.
            this.Text11.Font = new Font("Microsoft YaHei", 11F);
            this.Text11.Indicator = null;
            this.Text11.Interaction = null;
            this.Text11.TextBrush = new StiSolidBrush(Color.Black);
            this.Text11.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);
            this.Text11.BeforePrint += new EventHandler(this.Text11_BeforePrint);

            #endregion

            #region Label21

            // Text21 has both a bookmark handler and a value handler, so its displayed text and
            // its bookmark entry are produced separately. Text21_BeforePrint also runs before
            // output.
            this.Text21 = new StiText();
            this.Text21.GetBookmark += new StiValueEventHandler(this.Text21__GetBookmark);
            this.Text21.ClientRectangle = new RectangleD(0D, 0.6D, 13.8D, 0.5D);
            this.Text21.ComponentPlacement = "ph.PageHeaderBand3";
            this.Text21.ComponentStyle = "HeadlineStyle";
            this.Text21.Guid = "417a6a2204d146e78c140b5e6bba7950";
            this.Text21.Name = "Text21";
            this.Text21.GetValue += new StiGetValueEventHandler(this.Text21__GetValue);
            this.Text21.Type = StiSystemTextType.Expression;
            this.Text21.VertAlignment = StiVertAlignment.Center;
            this.Text21.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text21.Brush = new StiSolidBrush(Color.Transparent);
            // The bold 9-point font and the 0/95/135 text colour below duplicate HeadlineStyle,
            // which this cell names as its ComponentStyle.
            this.Text21.Font = new Font("Microsoft YaHei", 9F, FontStyle.Bold);
            this.Text21.Indicator = null;
            this.Text21.Interaction = null;
            this.Text21.TextBrush = new StiSolidBrush(Color.FromArgb(0xff, 0, 95, 135));
            this.Text21.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);
            this.Text21.BeforePrint += new EventHandler(this.Text21_BeforePrint);

            #endregion

            #region Image1

            // The logo image is read from the DevicePropertiesData.HeaderLogoBytes column at
            // render time. ImageBytes is set to null below, so nothing is embedded in the layout
            // itself.
            this.Image1 = new StiImage();
            // Starting at 14.23 with a width of 3.57, the image's right edge lands at 17.8, flush
            // with the band's right side. Its height of 0.6 starts 0.27 from the band's top.
            this.Image1.ClientRectangle = new RectangleD(14.23D, 0.27D, 3.57D, 0.6D);
            this.Image1.ComponentPlacement = "ph.PageHeaderBand3";
            this.Image1.DataColumn = "DevicePropertiesData.HeaderLogoBytes";
            this.Image1.Guid = "8a063bd9707447c5a68b2a567940abc5";
            this.Image1.IconColor = Color.FromArgb(0xff, 0x44, 0x72, 0xc4);
            this.Image1.Name = "Image1";
            // Stretch makes the supplied logo fill the 3.57 by 0.6 box whatever its own size, so
            // its proportions can change. Image11 further down does the opposite with AspectRatio.
            this.Image1.Stretch = true;
            this.Image1.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Image1.Brush = new StiSolidBrush(Color.Transparent);
            this.Image1.ImageBytes = null;
            this.Image1.Interaction = null;
            // Image1_BeforePrint runs before the logo is printed and can adjust the image at that
            // point.
            this.Image1.BeforePrint += new EventHandler(this.Image1_BeforePrint);

            #endregion

            #region HorizontalLinePrimitive3

            this.HorizontalLinePrimitive3 = new StiHorizontalLinePrimitive();
            // A rule at y 1 across the full 17.8 width, 0.2 above the band's 1.2 bottom. Its
            // height is the line's nominal thickness.
            this.HorizontalLinePrimitive3.ClientRectangle = new RectangleD(0D, 1D, 17.8D, 0.0254D);
            this.HorizontalLinePrimitive3.ComponentPlacement = "ph.PageHeaderBand3";
            this.HorizontalLinePrimitive3.Guid = "03061981750f400fae1eab7b80346eda";
            this.HorizontalLinePrimitive3.Name = "HorizontalLinePrimitive3";
            // Both caps use StiCapStyle.None, so the rule ends plainly with no arrowheads or other
            // end shapes.
            this.HorizontalLinePrimitive3.EndCap = new StiCap(10, StiCapStyle.None, 10, true, Color.Black);
            this.HorizontalLinePrimitive3.Interaction = null;
            this.HorizontalLinePrimitive3.StartCap = new StiCap(10, StiCapStyle.None, 10, true, Color.Black);

            #endregion

            this.PageHeaderBand3.Interaction = null;

            #endregion

            #region PageFooterBand1

            this.PageFooterBand1 = new StiPageFooterBand();
            // The footer starts at 25.9 and is 1 tall, so it ends at 26.9. That equals the page's
            // 29.7 height minus the 1.6 top margin and the 1.2 bottom margin, which puts the
            // footer against the bottom margin.
            this.PageFooterBand1.ClientRectangle = new RectangleD(0D, 25.9D, 17.8D, 1D);
            this.PageFooterBand1.ComponentPlacement = "pf.Page4";
            this.PageFooterBand1.Guid = "44d88119bcec4165bf709127b5e43b98";
            this.PageFooterBand1.Name = "PageFooterBand1";
            this.PageFooterBand1.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.PageFooterBand1.Brush = new StiSolidBrush(Color.Transparent);
            #region Label15

            // Footer text on the left, from x 0 to 5.4. Its content comes from Text15__GetValue.
            this.Text15 = new StiText();
            this.Text15.ClientRectangle = new RectangleD(0D, 0.36D, 5.4D, 0.6D);
            this.Text15.ComponentPlacement = "pf.PageFooterBand1";
            this.Text15.ComponentStyle = "PageFooterStyle";
            this.Text15.Guid = "c5566b10ed304f4990c0e0ac57334d88";
            this.Text15.Name = "Text15";
            this.Text15.GetValue += new StiGetValueEventHandler(this.Text15__GetValue);
            this.Text15.Type = StiSystemTextType.Expression;
            this.Text15.VertAlignment = StiVertAlignment.Center;
            this.Text15.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text15.Brush = new StiSolidBrush(Color.Transparent);
            this.Text15.Font = new Font("Microsoft YaHei", 7F);
            this.Text15.Indicator = null;
            this.Text15.Interaction = null;
            this.Text15.TextBrush = new StiSolidBrush(Color.Black);
            this.Text15.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            #region Label16

            this.Text16 = new StiText();
            // The right-hand footer cell runs from 12.9 to 17.7 and is right-aligned. HorAlignment
            // is set on the cell because PageFooterStyle only enables vertical alignment.
            this.Text16.ClientRectangle = new RectangleD(12.9D, 0.36D, 4.8D, 0.6D);
            this.Text16.ComponentPlacement = "pf.PageFooterBand1";
            this.Text16.ComponentStyle = "PageFooterStyle";
            this.Text16.Guid = "98e1025c35f94eb996cacee87f7b0a05";
            this.Text16.HorAlignment = StiTextHorAlignment.Right;
            this.Text16.Name = "Text16";
            // A DataColumn cell with no column or GetValue handler set here. Text16_BeforePrint,
            // wired at the end of this region, is the only hook this method gives it.
            this.Text16.Type = StiSystemTextType.DataColumn;
            this.Text16.VertAlignment = StiVertAlignment.Center;
            this.Text16.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text16.Brush = new StiSolidBrush(Color.Transparent);
            this.Text16.Font = new Font("Microsoft YaHei", 7F);
            this.Text16.Indicator = null;
            this.Text16.Interaction = null;
            this.Text16.TextBrush = new StiSolidBrush(Color.Black);
            this.Text16.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);
            this.Text16.BeforePrint += new EventHandler(this.Text16_BeforePrint);

            #endregion

            #region Label25

            this.Text25 = new StiText();
            // The centre footer cell spans 6.75 to 11.75 with centred text. Like Text16, it has no
            // GetValue handler, only Text25_BeforePrint.
            this.Text25.ClientRectangle = new RectangleD(6.75D, 0.36D, 5D, 0.6D);
            this.Text25.ComponentPlacement = "pf.PageFooterBand1";
            this.Text25.ComponentStyle = "PageFooterStyle";
            this.Text25.Guid = "c56064068cee45398efa3802e8b25881";
            this.Text25.HorAlignment = StiTextHorAlignment.Center;
            this.Text25.Name = "Text25";
            this.Text25.Type = StiSystemTextType.Expression;
            this.Text25.VertAlignment = StiVertAlignment.Center;
            this.Text25.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text25.Brush = new StiSolidBrush(Color.Transparent);
            this.Text25.Font = new Font("Microsoft YaHei", 7F);
            this.Text25.Indicator = null;
            this.Text25.Interaction = null;
            this.Text25.TextBrush = new StiSolidBrush(Color.Black);
            this.Text25.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);
            this.Text25.BeforePrint += new EventHandler(this.Text25_BeforePrint);

            #endregion

            this.PageFooterBand1.Interaction = null;

            #endregion

            #region HeaderBand3

            // The section header sits at y 2.4 with a height of 0.9. HeaderBand3_Conditions runs
            // before it prints, and PrintOnAllPages is false, so it appears where its data starts
            // and is not repeated at the top of later pages.
            this.HeaderBand3 = new StiHeaderBand();
            this.HeaderBand3.ClientRectangle = new RectangleD(0D, 2.4D, 17.8D, 0.9D);
            this.HeaderBand3.ComponentPlacement = "h.Page4";
            this.HeaderBand3.BeforePrint += new EventHandler(this.HeaderBand3_Conditions);
            this.HeaderBand3.Guid = "dab41b79330c41919e7ec3d24499252e";
            this.HeaderBand3.Name = "HeaderBand3";
            this.HeaderBand3.PrintOnAllPages = false;
            this.HeaderBand3.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.HeaderBand3.Brush = new StiSolidBrush(Color.Transparent);
            #region TemplateLabel26

            // The title bar covers y 0.2 to 0.7 inside the 0.9-tall band, leaving 0.2 of space
            // above and below. Its content comes from Text26__GetValue.
            this.Text26 = new StiText();
            this.Text26.ClientRectangle = new RectangleD(0D, 0.2D, 17.8D, 0.5D);
            this.Text26.ComponentPlacement = "h.HeaderBand3";
            this.Text26.ComponentStyle = "GrayHeaderStyle";
            this.Text26.Guid = "ca7c74b48f664e149168a6882ca12ce8";
            this.Text26.Name = "Text26";
            this.Text26.GetValue += new StiGetValueEventHandler(this.Text26__GetValue);
            this.Text26.Type = StiSystemTextType.Expression;
            this.Text26.VertAlignment = StiVertAlignment.Center;
            // An all-sides border in the same 60/70/75 colour as the fill, as GrayHeaderStyle
            // defines. The border merges into the dark bar, and the bold white text stands on it.
            this.Text26.Border = new StiBorder(StiBorderSides.All, Color.FromArgb(0xff, 60, 70, 0x4b), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.Text26.Brush = new StiSolidBrush(Color.FromArgb(0xff, 60, 70, 0x4b));
            this.Text26.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.Text26.Indicator = null;
            this.Text26.Interaction = null;
            // A left inset of 8, twice that of the table cells, so the title text starts further
            // in than the row labels.
            this.Text26.Margins = new StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text26.TextBrush = new StiSolidBrush(Color.White);
            this.Text26.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            this.HeaderBand3.Interaction = null;

            #endregion

            #region DataBand4

            // DataBand4 repeats its 5-tall block for each item of the business object named by
            // BusinessObjectGuid. Everything created inside it below is printed again for each
            // item.
            this.DataBand4 = new StiDataBand();
            this.DataBand4.BusinessObjectGuid = "ccc50fcc7e6f46ab962a710444caa98a";
            this.DataBand4.ClientRectangle = new RectangleD(0D, 4.1D, 17.8D, 5D);
            this.DataBand4.ComponentPlacement = "d.Page4";
            this.DataBand4.Name = "DataBand4";
            this.DataBand4.Sort = new string[0];
            this.DataBand4.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.DataBand4.Brush = new StiSolidBrush(Color.Transparent);
            #region Panel6

            // Panel6 docks to the top of DataBand4 and can grow. When the table inside it gets
            // taller than 4.8, the panel extends instead of clipping its rows.
            this.Panel6 = new StiPanel();
            this.Panel6.CanGrow = true;
            this.Panel6.ClientRectangle = new RectangleD(0D, 0D, 17.8D, 4.8D);
            this.Panel6.ComponentPlacement = "d.DataBand4";
            this.Panel6.DockStyle = StiDockStyle.Top;
            this.Panel6.Guid = "868d5190d66c4465a80e5b2a3844050e";
            this.Panel6.Name = "Panel6";
            this.Panel6.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Panel6.Brush = new StiSolidBrush(Color.Transparent);
            #region Panel2

            // Panel2 holds the table on the left 11 units of Panel6. Image11 below fills the
            // remaining width from 11 to 17.8, so the table and the image sit side by side.
            this.Panel2 = new StiPanel();
            this.Panel2.CanGrow = true;
            this.Panel2.ClientRectangle = new RectangleD(0D, 0D, 11D, 3D);
            this.Panel2.ComponentPlacement = "d.Panel6";
            this.Panel2.Guid = "7e593995933c450b8043fef174f53566";
            this.Panel2.Name = "Panel2";
            this.Panel2.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Panel2.Brush = new StiSolidBrush(Color.Transparent);
            #region HeaderBand8

            // The table header sits at y 0.4 inside Panel2 and is 0.8 tall. Text33 fills its top
            // 0.4 as a full-width caption, and Text28, Text29 and Text30 fill the lower 0.4 as
            // column headings.
            this.HeaderBand8 = new StiHeaderBand();
            this.HeaderBand8.ClientRectangle = new RectangleD(0D, 0.4D, 11D, 0.8D);
            this.HeaderBand8.ComponentPlacement = "d.Panel2";
            this.HeaderBand8.Name = "HeaderBand8";
            this.HeaderBand8.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.HeaderBand8.Brush = new StiSolidBrush(Color.Transparent);
            #region TemplateLabel28

            this.Text28 = new StiText();
            // AllowHtmlTags makes the renderer interpret tags in the value returned by
            // Text28__GetValue as formatting instead of printing them as literal text.
            this.Text28.AllowHtmlTags = true;
            this.Text28.CanGrow = true;
            // The heading columns are 0 to 1.2, 1.2 to 8.6 (width 7.4) and 8.6 to 11 (width 2.4),
            // which adds up to Panel2's 11. The data cells in DataBand3 end at the same 8.6 and 11
            // edges.
            this.Text28.ClientRectangle = new RectangleD(0D, 0.4D, 1.2D, 0.4D);
            this.Text28.ComponentPlacement = "h.ap.HeaderBand8";
            this.Text28.ComponentStyle = "RightCellStyle";
            this.Text28.Guid = "df180d0d9fb4467ba622c9621f80c76d";
            this.Text28.Name = "Text28";
            this.Text28.GetValue += new StiGetValueEventHandler(this.Text28__GetValue);
            this.Text28.TextQuality = StiTextQuality.Wysiwyg;
            this.Text28.Type = StiSystemTextType.Expression;
            this.Text28.VertAlignment = StiVertAlignment.Center;
            this.Text28.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text28.Brush = new StiSolidBrush(Color.Transparent);
            this.Text28.Font = new Font("Microsoft YaHei", 8F);
            this.Text28.Indicator = null;
            this.Text28.Interaction = null;
            this.Text28.Margins = new StiMargins(1.0, 1.0, 0.0, 0.0);
            this.Text28.TextBrush = new StiSolidBrush(Color.Black);
            this.Text28.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            #region TemplateLabel29

            this.Text29 = new StiText();
            this.Text29.AllowHtmlTags = true;
            this.Text29.CanGrow = true;
            this.Text29.ClientRectangle = new RectangleD(1.2D, 0.4D, 7.4D, 0.4D);
            this.Text29.ComponentPlacement = "h.ap.HeaderBand8";
            this.Text29.ComponentStyle = "RightCellStyle";
            this.Text29.Guid = "94819805508a43f5a2a4c1b8ea08b6ef";
            this.Text29.Name = "Text29";
            this.Text29.GetValue += new StiGetValueEventHandler(this.Text29__GetValue);
            this.Text29.TextQuality = StiTextQuality.Wysiwyg;
            this.Text29.Type = StiSystemTextType.Expression;
            this.Text29.VertAlignment = StiVertAlignment.Center;
            this.Text29.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text29.Brush = new StiSolidBrush(Color.Transparent);
            this.Text29.Font = new Font("Microsoft YaHei", 8F);
            this.Text29.Indicator = null;
            this.Text29.Interaction = null;
            this.Text29.Margins = new StiMargins(1.0, 1.0, 0.0, 0.0);
            this.Text29.TextBrush = new StiSolidBrush(Color.Black);
            this.Text29.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            #region TemplateLabel30

            this.Text30 = new StiText();
            this.Text30.AllowHtmlTags = true;
            this.Text30.CanGrow = true;
            this.Text30.ClientRectangle = new RectangleD(8.6D, 0.4D, 2.4D, 0.4D);
            this.Text30.ComponentPlacement = "h.ap.HeaderBand8";
            this.Text30.ComponentStyle = "RightCellStyle";
            this.Text30.Guid = "234677d4490e464fad2b7893f7dee251";
            this.Text30.Name = "Text30";
            this.Text30.GetValue += new StiGetValueEventHandler(this.Text30__GetValue);
            this.Text30.TextQuality = StiTextQuality.Wysiwyg;
            this.Text30.Type = StiSystemTextType.Expression;
            this.Text30.VertAlignment = StiVertAlignment.Center;
            this.Text30.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text30.Brush = new StiSolidBrush(Color.Transparent);
            this.Text30.Font = new Font("Microsoft YaHei", 8F);
            this.Text30.Indicator = null;
            this.Text30.Interaction = null;
            this.Text30.Margins = new StiMargins(1.0, 1.0, 0.0, 0.0);
            this.Text30.TextBrush = new StiSolidBrush(Color.Black);
            this.Text30.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            #region TemplateLabel33

            // The caption row spans the full 11 at y 0, above the three headings. Its text comes
            // from Text33__GetValue.
            this.Text33 = new StiText();
            this.Text33.AllowHtmlTags = true;
            this.Text33.CanGrow = true;
            this.Text33.ClientRectangle = new RectangleD(0D, 0D, 11D, 0.4D);
            this.Text33.ComponentPlacement = "h.ap.HeaderBand8";
            // Names StyleStoneLightHeaderStyle_TableSubHeader_Left. The fill 135/155/170 set below
            // is the same colour as that style's 0x87/0x9b/170, written in decimal.
            this.Text33.ComponentStyle = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.Text33.Guid = "76145340988146d8853bb547d12c190f";
            this.Text33.Name = "Text33";
            this.Text33.GetValue += new StiGetValueEventHandler(this.Text33__GetValue);
            this.Text33.TextQuality = StiTextQuality.Wysiwyg;
            this.Text33.Type = StiSystemTextType.Expression;
            this.Text33.VertAlignment = StiVertAlignment.Center;
            this.Text33.Border = new StiBorder(StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.Text33.Brush = new StiSolidBrush(Color.FromArgb(0xff, 135, 155, 170));
            this.Text33.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.Text33.Indicator = null;
            this.Text33.Interaction = null;
            this.Text33.Margins = new StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text33.TextBrush = new StiSolidBrush(Color.Black);
            this.Text33.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            this.HeaderBand8.Interaction = null;

            #endregion

            #region DataBand3

            // DataBand3 prints one 0.5-tall row for each item of its own business object. It sits
            // at y 2 inside Panel2, below the header, so the rows follow the headings.
            this.DataBand3 = new StiDataBand();
            this.DataBand3.BusinessObjectGuid = "1d0d01ee71a9410180c75ba696d9687c";
            this.DataBand3.ClientRectangle = new RectangleD(0D, 2D, 11D, 0.5D);
            this.DataBand3.ComponentPlacement = "d.Panel2";
            this.DataBand3.Guid = "9eea3108af7a414c871f1ce17f50bdfe";
            this.DataBand3.Name = "DataBand3";
            this.DataBand3.Sort = new string[0];
            this.DataBand3.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.DataBand3.Brush = new StiSolidBrush(Color.Transparent);
            #region Label27

            // The first data cell spans 0 to 1.2, the same as the Text28 heading. It uses
            // LeftCellStyle's shaded fill, while Text32 uses RightCellStyle's transparent fill.
            this.Text27 = new StiText();
            this.Text27.AllowHtmlTags = true;
            this.Text27.CanGrow = true;
            this.Text27.ClientRectangle = new RectangleD(0D, 0D, 1.2D, 0.5D);
            this.Text27.ComponentPlacement = "d.DataBand3";
            this.Text27.ComponentStyle = "LeftCellStyle";
            // Every cell in this row has both CanGrow and GrowToHeight. If one value wraps and
            // grows, its neighbours stretch to the same height and the row stays even.
            this.Text27.GrowToHeight = true;
            this.Text27.Guid = "6ba54472e11b43ba983ae7036d9462dd";
            this.Text27.Name = "Text27";
            this.Text27.GetValue += new StiGetValueEventHandler(this.Text27__GetValue);
            this.Text27.TextQuality = StiTextQuality.Wysiwyg;
            // Typed as DataColumn, but the shown value is supplied by Text27__GetValue, as with
            // the other cells in this row.
            this.Text27.Type = StiSystemTextType.DataColumn;
            this.Text27.VertAlignment = StiVertAlignment.Center;
            this.Text27.Border = new StiBorder(StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.Text27.Brush = new StiSolidBrush(Color.FromArgb(0xff, 215, 225, 229));
            this.Text27.Font = new Font("Microsoft YaHei", 8F);
            this.Text27.Indicator = null;
            this.Text27.Interaction = null;
            this.Text27.Margins = new StiMargins(1.0, 1.0, 0.0, 0.0);
            this.Text27.TextBrush = new StiSolidBrush(Color.Black);
            this.Text27.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            #region Label31

            this.Text31 = new StiText();
            this.Text31.AllowHtmlTags = true;
            this.Text31.CanGrow = true;
            // The middle cell starts at 1.25 and is 7.35 wide, so its right edge is at 1.25 + 7.35
            // = 8.6. That matches Text29's right edge in the header.
            this.Text31.ClientRectangle = new RectangleD(1.25D, 0D, 7.35D, 0.5D);
            this.Text31.ComponentPlacement = "d.DataBand3";
            this.Text31.ComponentStyle = "LeftCellStyle";
            this.Text31.GrowToHeight = true;
            this.Text31.Guid = "d8f76ac3d4934cc9b212af013fc45c59";
            this.Text31.Name = "Text31";
            this.Text31.GetValue += new StiGetValueEventHandler(this.Text31__GetValue);
            this.Text31.TextQuality = StiTextQuality.Wysiwyg;
            this.Text31.Type = StiSystemTextType.DataColumn;
            this.Text31.VertAlignment = StiVertAlignment.Center;
            this.Text31.Border = new StiBorder(StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.Text31.Brush = new StiSolidBrush(Color.FromArgb(0xff, 215, 225, 229));
            this.Text31.Font = new Font("Microsoft YaHei", 8F);
            this.Text31.Indicator = null;
            this.Text31.Interaction = null;
            this.Text31.Margins = new StiMargins(1.0, 1.0, 0.0, 0.0);
            this.Text31.TextBrush = new StiSolidBrush(Color.Black);
            this.Text31.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            #region Label32

            this.Text32 = new StiText();
            this.Text32.AllowHtmlTags = true;
            this.Text32.CanGrow = true;
            // The last column spans 8.6 to 11, matching Text30 above it. RightCellStyle's top and
            // left borders separate it from the shaded cell on its left.
            this.Text32.ClientRectangle = new RectangleD(8.6D, 0D, 2.4D, 0.5D);
            this.Text32.ComponentPlacement = "d.DataBand3";
            this.Text32.ComponentStyle = "RightCellStyle";
            this.Text32.GrowToHeight = true;
            this.Text32.Guid = "845a4499642b49399f210cf6845a72a9";
            this.Text32.Name = "Text32";
            this.Text32.GetValue += new StiGetValueEventHandler(this.Text32__GetValue);
            this.Text32.TextQuality = StiTextQuality.Wysiwyg;
            this.Text32.Type = StiSystemTextType.DataColumn;
            this.Text32.VertAlignment = StiVertAlignment.Center;
            this.Text32.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Text32.Brush = new StiSolidBrush(Color.Transparent);
            this.Text32.Font = new Font("Microsoft YaHei", 8F);
            this.Text32.Indicator = null;
            this.Text32.Interaction = null;
            this.Text32.Margins = new StiMargins(1.0, 1.0, 0.0, 0.0);
            this.Text32.TextBrush = new StiSolidBrush(Color.Black);
            this.Text32.TextOptions = new StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, StringTrimming.None);

            #endregion

            this.DataBand3.DataSourceName = null;
            this.DataBand3.Interaction = null;

            #endregion

            this.Panel2.Interaction = null;

            #endregion

            #region Image11

            // Image11 draws the column MotionProfileDevicePropertiesData.BrakingRampImage to the
            // right of the table. It covers x 11 to 17.8 and y 0.4 to 4.4 inside Panel6.
            this.Image11 = new StiImage();
            // AspectRatio keeps the image's proportions within the 6.8 by 4 box, and
            // MultipleFactor 0.45 scales it. The right and centre alignments below place any
            // leftover space on the left and split it above and below.
            this.Image11.AspectRatio = true;
            this.Image11.ClientRectangle = new RectangleD(11D, 0.4D, 6.8D, 4D);
            this.Image11.ComponentPlacement = "d.Panel6";
            this.Image11.DataColumn = "MotionProfileDevicePropertiesData.BrakingRampImage";
            this.Image11.Guid = "06869118d30c48d98099b1dc99f0281d";
            this.Image11.HorAlignment = StiHorAlignment.Right;
            this.Image11.IconColor = Color.FromArgb(0xff, 0x44, 0x72, 0xc4);
            this.Image11.MultipleFactor = 0.45D;
            this.Image11.Name = "Image11";
            this.Image11.VertAlignment = StiVertAlignment.Center;
            this.Image11.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.Image11.Brush = new StiSolidBrush(Color.Transparent);
            this.Image11.ImageBytes = null;
            this.Image11.Interaction = null;

            #endregion

            this.Panel6.Interaction = null;

            #endregion

            // DataBand4 uses only its business object, because DataSourceName is null. These
            // assignments close its region after all nested content is built.
            this.DataBand4.DataSourceName = null;
            this.DataBand4.Interaction = null;

            #endregion

            this.Page4.Interaction = null;
            // The margins are left 1.6, right 1.6, top 1.6 and bottom 1.2. They give Page4 the
            // 17.8 printable width used by every full-width band, and they put the footer's bottom
            // at 26.9.
            this.Page4.Margins = new StiMargins(1.6D, 1.6D, 1.6D, 1.2D);

            #endregion

            // Registers a report resource named "Image3" of type "Image", read from "Image3.res".
            // Components can then refer to it by that name.
            this.ReportResources.Add(new StiReportResource("Image3.res", "Image3", "Image"));
            // The styles from here on are looked up by their Name. Each ComponentStyle string
            // above must match one of these names exactly, including underscores and case.
            this.StyleTextContentStyle = new StiStyle();
            this.StyleTextContentStyle.Name = "TextContentStyle";
            this.StyleTextContentStyle.Border = new StiBorder(StiBorderSides.None, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleTextContentStyle.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleTextContentStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle.Image = null;
            // NegativeTextBrush gives values that the report treats as negative a red text colour.
            // Every style here sets this same brush.
            this.StyleTextContentStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleTextContentStyle.TextBrush = new StiSolidBrush(Color.Black);
            // The same as TextContentStyle in every setting except the bold font.
            this.StyleTextContentStyleBold = new StiStyle();
            this.StyleTextContentStyleBold.Name = "TextContentStyleBold";
            this.StyleTextContentStyleBold.Border = new StiBorder(StiBorderSides.None, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleTextContentStyleBold.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleTextContentStyleBold.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleTextContentStyleBold.Image = null;
            this.StyleTextContentStyleBold.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleTextContentStyleBold.TextBrush = new StiSolidBrush(Color.Black);
            // HeadlineStyle is the style Text21 names. The AllowUse flags let this style's
            // vertical centring apply to any component that uses it.
            this.StyleHeadlineStyle = new StiStyle();
            this.StyleHeadlineStyle.AllowUseHorAlignment = true;
            this.StyleHeadlineStyle.AllowUseVertAlignment = true;
            this.StyleHeadlineStyle.Description = "HeadlineStyle";
            this.StyleHeadlineStyle.Name = "HeadlineStyle";
            this.StyleHeadlineStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleHeadlineStyle.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleHeadlineStyle.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleHeadlineStyle.Font = new Font("Microsoft YaHei", 9F, FontStyle.Bold);
            this.StyleHeadlineStyle.Image = null;
            this.StyleHeadlineStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleHeadlineStyle.TextBrush = new StiSolidBrush(Color.FromArgb(0xff, 0, 95, 135));
            // GrayHeaderStyle pairs a 60/70/75 fill with a border of the same colour and white
            // bold 8-point text. Text26 names it and also sets the same values on itself.
            this.StyleGrayHeaderStyle = new StiStyle();
            this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
            this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
            this.StyleGrayHeaderStyle.Description = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.Name = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleGrayHeaderStyle.Border = new StiBorder(StiBorderSides.All, Color.FromArgb(0xff, 60, 70, 0x4b), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleGrayHeaderStyle.Brush = new StiSolidBrush(Color.FromArgb(0xff, 60, 70, 0x4b));
            this.StyleGrayHeaderStyle.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleGrayHeaderStyle.Image = null;
            this.StyleGrayHeaderStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleGrayHeaderStyle.TextBrush = new StiSolidBrush(Color.White);
            // A light header variant. Its border and fill are both 0x87/0x9b/170, and its text is
            // regular weight with black lettering.
            this.StyleStoneLightHeaderStyle = new StiStyle();
            this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
            this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
            this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle.Border = new StiBorder(StiBorderSides.All, Color.FromArgb(0xff, 0x87, 0x9b, 170), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleStoneLightHeaderStyle.Brush = new StiSolidBrush(Color.FromArgb(0xff, 0x87, 0x9b, 170));
            this.StyleStoneLightHeaderStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleStoneLightHeaderStyle.Image = null;
            this.StyleStoneLightHeaderStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleStoneLightHeaderStyle.TextBrush = new StiSolidBrush(Color.Black);
            // TopLeftCellStyle has no visible border sides and a transparent fill, so cells that
            // use it show only their text.
            this.StyleTopLeftCellStyle = new StiStyle();
            this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
            this.StyleTopLeftCellStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleTopLeftCellStyle.Border = new StiBorder(StiBorderSides.None, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleTopLeftCellStyle.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleTopLeftCellStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleTopLeftCellStyle.Image = null;
            this.StyleTopLeftCellStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleTopLeftCellStyle.TextBrush = new StiSolidBrush(Color.Black);
            // LeftCellStyle is named by Text84, Text27 and Text31. Changing its fill or its white
            // bottom border here alters those cells' style, but the explicit copies on those cells
            // stay as they are.
            this.StyleLeftCellStyle = new StiStyle();
            this.StyleLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle.Name = "LeftCellStyle";
            this.StyleLeftCellStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleLeftCellStyle.Border = new StiBorder(StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleLeftCellStyle.Brush = new StiSolidBrush(Color.FromArgb(0xff, 215, 225, 229));
            this.StyleLeftCellStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle.Image = null;
            this.StyleLeftCellStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleLeftCellStyle.TextBrush = new StiSolidBrush(Color.Black);
            // RightCellStyle is named by Text85, Text28, Text29, Text30 and Text32. It draws only
            // top and left edges, so a grid of these cells has no doubled lines.
            this.StyleRightCellStyle = new StiStyle();
            this.StyleRightCellStyle.AllowUseHorAlignment = true;
            this.StyleRightCellStyle.AllowUseVertAlignment = true;
            this.StyleRightCellStyle.Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle.Image = null;
            this.StyleRightCellStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle.TextBrush = new StiSolidBrush(Color.Black);
            // PageHeaderStyle bottom-aligns its 11-point text, which keeps Text11's title resting
            // on the baseline of its 0.6-tall box.
            this.StylePageHeaderStyle = new StiStyle();
            this.StylePageHeaderStyle.AllowUseHorAlignment = true;
            this.StylePageHeaderStyle.AllowUseVertAlignment = true;
            this.StylePageHeaderStyle.Description = "PageHeaderStyle";
            this.StylePageHeaderStyle.Name = "PageHeaderStyle";
            this.StylePageHeaderStyle.VertAlignment = StiVertAlignment.Bottom;
            this.StylePageHeaderStyle.Border = new StiBorder(StiBorderSides.None, Color.FromArgb(0xff, 0x4d, 0xb8, 0xd3), 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StylePageHeaderStyle.Brush = new StiSolidBrush(Color.Transparent);
            this.StylePageHeaderStyle.Font = new Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StylePageHeaderStyle.TextBrush = new StiSolidBrush(Color.Black);
            // PageFooterStyle enables only vertical alignment. The right and centre alignment that
            // Text16 and Text25 set for themselves is therefore not replaced by this style.
            this.StylePageFooterStyle = new StiStyle();
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new StiBorder(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StylePageFooterStyle.Brush = new StiSolidBrush(Color.Transparent);
            this.StylePageFooterStyle.Font = new Font("Microsoft YaHei", 7F);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StylePageFooterStyle.TextBrush = new StiSolidBrush(Color.Black);
            // The same as RightCellStyle except for centred horizontal alignment.
            this.StyleRightCellStyle_Center = new StiStyle();
            this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Center.HorAlignment = StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Center.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle_Center.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle_Center.Font = new Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Center.Image = null;
            this.StyleRightCellStyle_Center.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle_Center.TextBrush = new StiSolidBrush(Color.Black);
            // RightCellStyle with a bold font, for heading cells.
            this.StyleRightCellStyle_Th = new StiStyle();
            this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle_Th.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle_Th.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle_Th.TextBrush = new StiSolidBrush(Color.Black);
            // A bold heading variant with only a left border and no top edge.
            this.StyleRightCellStyle_Th_Inner = new StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Inner.Border = new StiBorder(StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle_Th_Inner.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle_Th_Inner.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleRightCellStyle_Th_Inner.Image = null;
            this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle_Th_Inner.TextBrush = new StiSolidBrush(Color.Black);
            // A bold heading variant with centred text and the top and left borders of
            // RightCellStyle.
            this.StyleRightCellStyle_Th_Center = new StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center.HorAlignment = StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle_Th_Center.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new StiSolidBrush(Color.Black);
            // Unlike the other styles, this one uses Arial and sets no AllowUse flags. Its top and
            // bottom borders are 215/225/229 over the 0x87/0x9b/170 fill.
            this.StyleStoneLightHeaderStyle_TableSubHeader = new StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Bottom, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new StiSolidBrush(Color.FromArgb(0xff, 0x87, 0x9b, 170));
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new StiSolidBrush(Color.Black);
            // The shaded left-cell look with white lines on both the left and bottom edges.
            this.StyleLeftCellStyle_Inner = new StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = StiVertAlignment.Center;
            this.StyleLeftCellStyle_Inner.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new StiSolidBrush(Color.FromArgb(0xff, 215, 225, 229));
            this.StyleLeftCellStyle_Inner.Font = new Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new StiSolidBrush(Color.Black);
            // The shaded left-cell look with white lines on the top and bottom edges.
            this.StyleLeftCellStyle_BorderTop = new StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = StiVertAlignment.Center;
            this.StyleLeftCellStyle_BorderTop.Border = new StiBorder(StiBorderSides.Top | StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new StiSolidBrush(Color.FromArgb(0xff, 215, 225, 229));
            this.StyleLeftCellStyle_BorderTop.Font = new Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new StiSolidBrush(Color.Black);
            // Named by Text33. It has a white bottom line under a 0x87/0x9b/170 fill with bold
            // YaHei text, and like the Arial variant above it sets no AllowUse flags.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new StiBorder(StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new StiSolidBrush(Color.FromArgb(0xff, 0x87, 0x9b, 170));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new StiSolidBrush(Color.Black);
            // A bold heading variant whose borders are on the left and bottom edges only.
            this.StyleRightCellStyle_Th_Top = new StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Top.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Bottom, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new StiSolidBrush(Color.Black);
            // Matches TextContentStyle except that the text is gray instead of black.
            this.StyleTextContentStyle2nd = new StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new StiBorder(StiBorderSides.None, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleTextContentStyle2nd.TextBrush = new StiSolidBrush(Color.Gray);
            // The transparent right-cell look with a top border only.
            this.StyleRightCellStyle_Inner = new StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Inner.Border = new StiBorder(StiBorderSides.Top, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new StiSolidBrush(Color.Black);
            // The transparent right-cell look with a left border only.
            this.StyleRightCellStyle_Top = new StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Top.Border = new StiBorder(StiBorderSides.Left, Color.FromArgb(0xff, 215, 225, 229), 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new StiSolidBrush(Color.Black);
            // The shaded LeftCellStyle look with its text centred horizontally.
            this.StyleLeftCellStyle_Center_Text = new StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Center_Text.HorAlignment = StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = StiVertAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Border = new StiBorder(StiBorderSides.Bottom, Color.White, 2, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new StiSolidBrush(Color.FromArgb(0xff, 215, 225, 229));
            this.StyleLeftCellStyle_Center_Text.Font = new Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new StiSolidBrush(Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new StiSolidBrush(Color.Black);
            // Stores a fixed list of data-band expressions on the report. Each entry is kept as a
            // literal string, so an entry must be edited here if a referenced path changes.
            this.DataBandsUsedInPageTotals = new string[] {
                    "CommonOverviewData.AxesInformationData.Rows>0",
                    "CommonOverviewData.AxesInformationData.Rows==0",
                    "MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values==0"};
            // From here each component is given its owning page and its direct parent container.
            // Page is always the top-level page, even for deeply nested items, while Parent is the
            // closest enclosing band or panel.
            this.Page2.Report = this;
            // Page2 takes its watermark from the Page2_Watermark field, so that object must
            // already be built when this line runs.
            this.Page2.Watermark = this.Page2_Watermark;
            this.PageHeaderBand1.Page = this.Page2;
            this.PageHeaderBand1.Parent = this.Page2;
            this.Text12.Page = this.Page2;
            this.Text12.Parent = this.PageHeaderBand1;
            this.Image2.Page = this.Page2;
            this.Image2.Parent = this.PageHeaderBand1;
            this.Text42.Page = this.Page2;
            this.Text42.Parent = this.PageHeaderBand1;
            this.HorizontalLinePrimitive2.Page = this.Page2;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            this.PageFooterBand2.Page = this.Page2;
            this.PageFooterBand2.Parent = this.Page2;
            this.Text13.Page = this.Page2;
            this.Text13.Parent = this.PageFooterBand2;
            this.Text118.Page = this.Page2;
            this.Text118.Parent = this.PageFooterBand2;
            this.Text14.Page = this.Page2;
            this.Text14.Parent = this.PageFooterBand2;
            this.ReportTitleBand2.Page = this.Page2;
            this.ReportTitleBand2.Parent = this.Page2;
            this.Text1.Page = this.Page2;
            this.Text1.Parent = this.ReportTitleBand2;
            this.Image10.Page = this.Page2;
            this.Image10.Parent = this.ReportTitleBand2;
            this.HeaderBand1.Page = this.Page2;
            this.HeaderBand1.Parent = this.Page2;
            this.Text2.Page = this.Page2;
            this.Text2.Parent = this.HeaderBand1;
            // On Page2 the header bands and data bands are direct children of the page. Each
            // header's text and image are parented to that header, and DataBand1's texts are
            // parented to DataBand1.
            this.DataBand1.Page = this.Page2;
            this.DataBand1.Parent = this.Page2;
            this.Text3.Page = this.Page2;
            this.Text3.Parent = this.DataBand1;
            this.Text4.Page = this.Page2;
            this.Text4.Parent = this.DataBand1;
            this.HeaderBand7.Page = this.Page2;
            this.HeaderBand7.Parent = this.Page2;
            this.Text18.Page = this.Page2;
            this.Text18.Parent = this.HeaderBand7;
            this.Image4.Page = this.Page2;
            this.Image4.Parent = this.HeaderBand7;
            this.DataBand7.Page = this.Page2;
            this.DataBand7.Parent = this.Page2;
            this.HeaderBand11.Page = this.Page2;
            this.HeaderBand11.Parent = this.Page2;
            this.Text44.Page = this.Page2;
            this.Text44.Parent = this.HeaderBand11;
            this.Image5.Page = this.Page2;
            this.Image5.Parent = this.HeaderBand11;
            this.DataBand6.Page = this.Page2;
            this.DataBand6.Parent = this.Page2;
            this.HeaderBand4.Page = this.Page2;
            this.HeaderBand4.Parent = this.Page2;
            this.Text6.Page = this.Page2;
            this.Text6.Parent = this.HeaderBand4;
            this.Image6.Page = this.Page2;
            this.Image6.Parent = this.HeaderBand4;
            this.DataBand5.Page = this.Page2;
            this.DataBand5.Parent = this.Page2;
            this.HeaderBand5.Page = this.Page2;
            this.HeaderBand5.Parent = this.Page2;
            this.Text7.Page = this.Page2;
            this.Text7.Parent = this.HeaderBand5;
            this.Image8.Page = this.Page2;
            this.Image8.Parent = this.HeaderBand5;
            this.DataBand9.Page = this.Page2;
            this.DataBand9.Parent = this.Page2;
            this.HeaderBand6.Page = this.Page2;
            this.HeaderBand6.Parent = this.Page2;
            this.Text8.Page = this.Page2;
            this.Text8.Parent = this.HeaderBand6;
            this.Image9.Page = this.Page2;
            this.Image9.Parent = this.HeaderBand6;
            this.DataBand2.Page = this.Page2;
            this.DataBand2.Parent = this.Page2;
            // From here the same linking is done for Page3: the page header and footer first, then
            // HeaderBand2, then the nested table blocks.
            this.Page3.Report = this;
            this.PageHeaderBand2.Page = this.Page3;
            this.PageHeaderBand2.Parent = this.Page3;
            this.Text9.Page = this.Page3;
            this.Text9.Parent = this.PageHeaderBand2;
            this.Image7.Page = this.Page3;
            this.Image7.Parent = this.PageHeaderBand2;
            this.Text20.Page = this.Page3;
            this.Text20.Parent = this.PageHeaderBand2;
            this.HorizontalLinePrimitive1.Page = this.Page3;
            this.HorizontalLinePrimitive1.Parent = this.PageHeaderBand2;
            this.PageFooterBand3.Page = this.Page3;
            this.PageFooterBand3.Parent = this.Page3;
            this.Text17.Page = this.Page3;
            this.Text17.Parent = this.PageFooterBand3;
            this.Text19.Page = this.Page3;
            this.Text19.Parent = this.PageFooterBand3;
            this.Text24.Page = this.Page3;
            this.Text24.Parent = this.PageFooterBand3;
            this.HeaderBand2.Page = this.Page3;
            this.HeaderBand2.Parent = this.Page3;
            this.Text5.Page = this.Page3;
            this.Text5.Parent = this.HeaderBand2;
            this.DataBand8.Page = this.Page3;
            this.DataBand8.Parent = this.Page3;
            // The Page3 table nests as DataBand8, then Panel3, then DataBand12, then Panel4.
            // Panel4 holds HeaderBand13, HeaderBand14, HeaderBand15 and DataBand13, and every one
            // of those items still has Page3 as its Page.
            this.Panel3.Page = this.Page3;
            this.Panel3.Parent = this.DataBand8;
            this.DataBand12.Page = this.Page3;
            this.DataBand12.Parent = this.Panel3;
            this.Panel4.Page = this.Page3;
            this.Panel4.Parent = this.DataBand12;
            this.HeaderBand13.Page = this.Page3;
            this.HeaderBand13.Parent = this.Panel4;
            // HeaderBand13 holds two panels: Panel1 with three texts, and Panel5 with a text and
            // the CrossDataBand10 cross band.
            this.Panel1.Page = this.Page3;
            this.Panel1.Parent = this.HeaderBand13;
            this.Text46.Page = this.Page3;
            this.Text46.Parent = this.Panel1;
            this.Text47.Page = this.Page3;
            this.Text47.Parent = this.Panel1;
            this.Text48.Page = this.Page3;
            this.Text48.Parent = this.Panel1;
            this.Panel5.Page = this.Page3;
            this.Panel5.Parent = this.HeaderBand13;
            this.Text45.Page = this.Page3;
            this.Text45.Parent = this.Panel5;
            this.CrossDataBand10.Page = this.Page3;
            this.CrossDataBand10.Parent = this.Panel5;
            this.HeaderBand14.Page = this.Page3;
            this.HeaderBand14.Parent = this.Panel4;
            this.CrossHeaderBand11.Page = this.Page3;
            this.CrossHeaderBand11.Parent = this.HeaderBand14;
            this.CrossDataBand11.Page = this.Page3;
            this.CrossDataBand11.Parent = this.HeaderBand14;
            this.Text10.Page = this.Page3;
            this.Text10.Parent = this.CrossDataBand11;
            this.HeaderBand15.Page = this.Page3;
            this.HeaderBand15.Parent = this.Panel4;
            this.Panel7.Page = this.Page3;
            this.Panel7.Parent = this.HeaderBand15;
            this.Text22.Page = this.Page3;
            this.Text22.Parent = this.Panel7;
            // Panel7 pairs a cross header band with a cross data band. Text57 and Text49 are both
            // parented to CrossDataBand15, so both repeat with each of its columns.
            this.CrossHeaderBand15.Page = this.Page3;
            this.CrossHeaderBand15.Parent = this.Panel7;
            this.Text56.Page = this.Page3;
            this.Text56.Parent = this.CrossHeaderBand15;
            this.CrossDataBand15.Page = this.Page3;
            this.CrossDataBand15.Parent = this.Panel7;
            this.Text57.Page = this.Page3;
            this.Text57.Parent = this.CrossDataBand15;
            this.Text49.Page = this.Page3;
            this.Text49.Parent = this.CrossDataBand15;
            this.DataBand13.Page = this.Page3;
            this.DataBand13.Parent = this.Panel4;
            // DataBand13 holds one cross header band with three texts and one cross data band with
            // Text61. Each row of DataBand13 therefore shows fixed leading cells followed by
            // repeated columns.
            this.CrossHeaderBand16.Page = this.Page3;
            this.CrossHeaderBand16.Parent = this.DataBand13;
            this.Text58.Page = this.Page3;
            this.Text58.Parent = this.CrossHeaderBand16;
            this.Text59.Page = this.Page3;
            this.Text59.Parent = this.CrossHeaderBand16;
            this.Text60.Page = this.Page3;
            this.Text60.Parent = this.CrossHeaderBand16;
            this.CrossDataBand16.Page = this.Page3;
            this.CrossDataBand16.Parent = this.DataBand13;
            this.Text61.Page = this.Page3;
            this.Text61.Parent = this.CrossDataBand16;
        }
    }
}
