/*
 * Builds the rest of the report's object model in a fixed sequence. It creates and configures
 * thirteen StiStyle objects, then points every component at its page and its container. It
 * subscribes the end-of-render handler and fills each container's Components collection from the
 * innermost tables outward. It then registers the two pages and the full style list, and declares
 * the columns of four business objects in the report dictionary. Every report field it touches
 * must already hold an object when it runs, because the Page, Parent, Components and Columns calls
 * dereference them.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
     /// <summary>
     /// Takes no input and returns nothing; all of its work is on fields of this report. Each style
     /// is fully configured before the Styles list is rebuilt near the end. Each component gets
     /// Page and Parent before it is placed in a Components collection.
     /// </summary>
     public void InitializeComponent2()
     {
          // Each style block follows one pattern: construct the style, set the alignment flags and
          // Name, then set border, background brush, font, image and the two text brushes. A new
          // style needs the same steps plus an entry in the Styles.AddRange call further down, or
          // it is never placed in the report's style list.
          StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
          // AllowUseHorAlignment is true, yet this style never sets HorAlignment, so components
          // using it get the property's default horizontal value. Compare RightCellStyle_Th_Center
          // below, which sets Center explicitly.
          this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
          this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
          this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
          this.StyleRightCellStyle_Th_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          // Only the left edge is drawn, 2.0 wide, in the opaque colour (215,225,229). The
          // trailing arguments (Solid pen, false, 4, black brush) are identical in every border in
          // this method; only the sides, colour, width and final boolean vary. The final boolean
          // is true for the TableSubHeader styles and the LeftCellStyle variants, and false for
          // all the others.
          this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229)))
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          // The transparent background lets whatever lies beneath the cell show through. The
          // LeftCellStyle variants instead fill with (215,225,229), the same colour this style
          // uses for its border line.
          this.StyleRightCellStyle_Th_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
          // If "Microsoft YaHei" is not installed where the report renders, System.Drawing.Font
          // substitutes another family, so text metrics can differ from those seen at design time.
          this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
          this.StyleRightCellStyle_Th_Inner.Image = null;
          // Red negative-text and black text brushes recur in every style created here. The one
          // exception is TextContentStyle2nd, whose normal text brush is gray.
          this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleRightCellStyle_Th_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // Differs from RightCellStyle_Th_Inner in two ways: it sets HorAlignment to Center, and
          // it draws the top edge as well as the left.
          StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
          this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
          this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
          this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
          this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
          this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          // StiBorderSides is a flags enum, so Top | Left gives a single border drawn on exactly
          // those two edges, with one shared colour and width.
          this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229)))
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
          this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
          this.StyleRightCellStyle_Th_Center.Image = null;
          this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // This style sets no AllowUse flags. Whether its VertAlignment reaches components
          // therefore depends on those flags' default values, not on anything set here.
          StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
          this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
          this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
          this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          // Draws top and bottom edges only, and this is one of the borders whose final boolean is
          // true.
          this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229)))
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
          // The fill (135,155,170) is close to, but not equal to, the DQ_Conn_Header fill
          // (135,154,171), so a search for one colour triple will not find the other.
          this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))));
          this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8f, System.Drawing.FontStyle.Bold);
          this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
          this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // The LeftCellStyle variants invert the RightCellStyle scheme. The background is filled
          // with (215,225,229) and the border lines use Color.White instead of the grey-blue.
          StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
          this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
          this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
          this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
          this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
          this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
          // The font has no FontStyle argument, so it is regular weight, unlike the bold Th and
          // subheader styles.
          this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
          this.StyleLeftCellStyle_Inner.Image = null;
          this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // Matches LeftCellStyle_Inner in every property set here except the border sides: Top
          // and Bottom instead of Left and Bottom.
          StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
          this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
          this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
          this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
          this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
          this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
          this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
          this.StyleLeftCellStyle_BorderTop.Image = null;
          this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // Uses the same fill as StoneLightHeaderStyle_TableSubHeader but differs in two ways. It
          // has a white bottom edge only, and it uses Microsoft YaHei bold instead of Arial bold.
          StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))));
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // Draws Left | Bottom in grey-blue. It differs from RightCellStyle_Th_Inner, which draws
          // Left only, by the added bottom edge.
          StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
          this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
          this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
          this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
          this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229)))
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
          this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8f, System.Drawing.FontStyle.Bold);
          this.StyleRightCellStyle_Th_Top.Image = null;
          this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // This style sets no alignment values or AllowUse flags.
          StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
          this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
          // StiBorderSides.None means no edge is drawn, so the colour and 2.0 width passed here
          // have no visible effect while the sides stay None.
          this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229)))
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
          this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
          this.StyleTextContentStyle2nd.Image = null;
          this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          // Gray is the only TextBrush among the styles created here that is not black.
          this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
          // Draws the top edge only, with a regular-weight font and transparent fill.
          StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
          this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
          this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
          this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
          this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229)))
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
          this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
          this.StyleRightCellStyle_Inner.Image = null;
          this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // Matches RightCellStyle_Th_Inner in every property set here except font weight: left
          // edge only, transparent fill, regular instead of bold.
          StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
          this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
          this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
          this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
          this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229)))
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
          this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
          this.StyleRightCellStyle_Top.Image = null;
          this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // Draws the bottom edge only. It is the only LeftCellStyle variant here that centres
          // text horizontally.
          StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
          this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
          this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
          this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
          this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
          this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White
          , 2.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
          this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
          this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8f);
          this.StyleLeftCellStyle_Center_Text.Image = null;
          this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // Draws all four sides at width 1.0 instead of 2.0. The ARGB (255,255,255,255) is opaque
          // white, the same colour other styles write as Color.White. Unlike DQ_Conn_Row, it sets
          // no VertAlignment.
          StyleDQ_Conn_Header = new Stimulsoft.Report.StiStyle();
          this.StyleDQ_Conn_Header.Name = "DQ_Conn_Header";
          this.StyleDQ_Conn_Header.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))
          , 1.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          this.StyleDQ_Conn_Header.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(154)), ((System.Byte)(171))));
          this.StyleDQ_Conn_Header.Font = new System.Drawing.Font("Arial", 8f, System.Drawing.FontStyle.Bold);
          this.StyleDQ_Conn_Header.Image = null;
          this.StyleDQ_Conn_Header.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleDQ_Conn_Header.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          StyleDQ_Conn_Row = new Stimulsoft.Report.StiStyle();
          this.StyleDQ_Conn_Row.Name = "DQ_Conn_Row";
          this.StyleDQ_Conn_Row.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
          // The row border colour (214,225,230) differs from (215,225,229) by one unit in two
          // channels, so it is a distinct colour value.
          this.StyleDQ_Conn_Row.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(225)), ((System.Byte)(230)))
          , 1.0
          , Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
          this.StyleDQ_Conn_Row.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
          this.StyleDQ_Conn_Row.Font = new System.Drawing.Font("Arial", 8f);
          this.StyleDQ_Conn_Row.Image = null;
          this.StyleDQ_Conn_Row.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
          this.StyleDQ_Conn_Row.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
          // The two strings test the same Rows value with complementary conditions, >0 and ==0, so
          // for any non-negative count exactly one holds. For example, Rows = 3 satisfies only the
          // first string and Rows = 0 only the second.
          this.DataBandsUsedInPageTotals = new System.String[]
    {
    "CommonOverviewData.AxesInformationData.Rows>0"
    ,     "CommonOverviewData.AxesInformationData.Rows==0"};
          // From here to the EndRender line, each component gets Page (the page it belongs to) and
          // Parent (the container holding it). These assignments are kept in step with the
          // Components lists built below. For example, TableCell3 has Parent Table1, Table1 has
          // Parent Panel1, and Panel1 has Parent Page2, and each later appears in exactly that
          // container's Components.
          this.Page1.Report = this;
          this.PageHeaderBand1.Page = Page1;
          this.PageHeaderBand1.Parent = this.Page1;
          this.Text1.Page = Page1;
          this.Text1.Parent = this.PageHeaderBand1;
          this.HorizontalLinePrimitive1.Page = Page1;
          this.HorizontalLinePrimitive1.Parent = this.PageHeaderBand1;
          this.PageFooterBand3.Page = Page1;
          this.PageFooterBand3.Parent = this.Page1;
          this.Text8.Page = Page1;
          this.Text8.Parent = this.PageFooterBand3;
          this.Text10.Page = Page1;
          this.Text10.Parent = this.PageFooterBand3;
          this.Text11.Page = Page1;
          this.Text11.Parent = this.PageFooterBand3;
          // Image1 and Text2 have Page1 itself as Parent, outside both bands, and are later added
          // straight to Page1's Components.
          this.Image1.Page = Page1;
          this.Image1.Parent = this.Page1;
          this.Text2.Page = Page1;
          this.Text2.Parent = this.Page1;
          this.Page2.Report = this;
          this.PageHeaderBand2.Page = Page2;
          this.PageHeaderBand2.Parent = this.Page2;
          this.Text3.Page = Page2;
          this.Text3.Parent = this.PageHeaderBand2;
          this.HorizontalLinePrimitive2.Page = Page2;
          this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand2;
          this.PageFooterBand1.Page = Page2;
          this.PageFooterBand1.Parent = this.Page2;
          this.Text5.Page = Page2;
          this.Text5.Parent = this.PageFooterBand1;
          this.Text6.Page = Page2;
          this.Text6.Parent = this.PageFooterBand1;
          this.Text7.Page = Page2;
          this.Text7.Parent = this.PageFooterBand1;
          // Panel1 is the only intermediate container in this tree. Both Table4 and Table1 have it
          // as Parent rather than Page2.
          this.Panel1.Page = Page2;
          this.Panel1.Parent = this.Page2;
          this.Table4.Page = Page2;
          this.Table4.Parent = this.Panel1;
          this.Table4_Cell1.Page = Page2;
          this.Table4_Cell1.Parent = this.Table4;
          this.Table4_Cell2.Page = Page2;
          this.Table4_Cell2.Parent = this.Table4;
          this.Table4_Cell3.Page = Page2;
          this.Table4_Cell3.Parent = this.Table4;
          this.Table4_Cell4.Page = Page2;
          this.Table4_Cell4.Parent = this.Table4;
          this.Table4_Cell5.Page = Page2;
          this.Table4_Cell5.Parent = this.Table4;
          this.Table4_Cell6.Page = Page2;
          this.Table4_Cell6.Parent = this.Table4;
          this.Table4_Cell7.Page = Page2;
          this.Table4_Cell7.Parent = this.Table4;
          this.Table4_Cell8.Page = Page2;
          this.Table4_Cell8.Parent = this.Table4;
          this.Table4_Cell9.Page = Page2;
          this.Table4_Cell9.Parent = this.Table4;
          this.Table1.Page = Page2;
          this.Table1.Parent = this.Panel1;
          this.TableCell1.Page = Page2;
          this.TableCell1.Parent = this.Table1;
          this.TableCell2.Page = Page2;
          this.TableCell2.Parent = this.Table1;
          this.TableCell3.Page = Page2;
          this.TableCell3.Parent = this.Table1;
          this.TableCell4.Page = Page2;
          this.TableCell4.Parent = this.Table1;
          this.TableCell5.Page = Page2;
          this.TableCell5.Parent = this.Table1;
          this.TableCell6.Page = Page2;
          this.TableCell6.Parent = this.Table1;
          this.TableCell7.Page = Page2;
          this.TableCell7.Parent = this.Table1;
          this.TableCell8.Page = Page2;
          this.TableCell8.Parent = this.Table1;
          // Table1 holds eight TableCell entries plus TableCellImage1, nine in all, the same count
          // as Table4's nine cells.
          this.TableCellImage1.Page = Page2;
          this.TableCellImage1.Parent = this.Table1;
          // Text4 sits directly on Page2, alongside the bands and Panel1.
          this.Text4.Page = Page2;
          this.Text4.Parent = this.Page2;
          // Each time this method runs, += adds another subscription, so a second call on the same
          // instance would make CheckEndRenderRuntimes__EndRender run twice per render.
          this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
          // Each Components collection is cleared before AddRange, so it ends up holding exactly
          // the listed children in the listed order, whatever it held before. The bands are filled
          // before Page1, so Page1's list receives bands that already contain their children.
          this.PageHeaderBand1.Components.Clear();
          this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                                    this.Text1,
                                                    this.HorizontalLinePrimitive1});
          this.PageFooterBand3.Components.Clear();
          this.PageFooterBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                                    this.Text8,
                                                    this.Text10,
                                                    this.Text11});
          this.Page1.Components.Clear();
          this.Page1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                          this.PageHeaderBand1,
                                          this.PageFooterBand3,
                                          this.Image1,
                                          this.Text2});
          this.PageHeaderBand2.Components.Clear();
          this.PageHeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                                    this.Text3,
                                                    this.HorizontalLinePrimitive2});
          this.PageFooterBand1.Components.Clear();
          this.PageFooterBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                                    this.Text5,
                                                    this.Text6,
                                                    this.Text7});
          // Tables are filled before Panel1, and Panel1 before Page2, building the tree from the
          // leaves up. Each array's order becomes the order within that collection.
          this.Table4.Components.Clear();
          this.Table4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                           this.Table4_Cell1,
                                           this.Table4_Cell2,
                                           this.Table4_Cell3,
                                           this.Table4_Cell4,
                                           this.Table4_Cell5,
                                           this.Table4_Cell6,
                                           this.Table4_Cell7,
                                           this.Table4_Cell8,
                                           this.Table4_Cell9});
          this.Table1.Components.Clear();
          this.Table1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                           this.TableCell1,
                                           this.TableCell2,
                                           this.TableCell3,
                                           this.TableCell4,
                                           this.TableCell5,
                                           this.TableCell6,
                                           this.TableCell7,
                                           this.TableCell8,
                                           this.TableCellImage1});
          this.Panel1.Components.Clear();
          this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                           this.Table4,
                                           this.Table1});
          this.Page2.Components.Clear();
          this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                                          this.PageHeaderBand2,
                                          this.PageFooterBand1,
                                          this.Panel1,
                                          this.Text4});
          // Listing Page1 before Page2 sets their order in the Pages collection.
          this.Pages.Clear();
          this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
                               this.Page1,
                               this.Page2});
          // The Styles list is rebuilt with 26 entries. The first 13 are fields this method does
          // not assign, so they carry whatever values those fields hold when this line runs. The
          // last 13 are the styles configured above, in the order they were created. A style that
          // is configured but left out of this array is not in the report's style list.
          this.Styles.Clear();
          this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
                                this.StyleTextContentStyle,
                                this.StyleRightCellStyle_Th_TopCopy1,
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
                                this.StyleLeftCellStyle_Center_Text,
                                this.StyleDQ_Conn_Header,
                                this.StyleDQ_Conn_Row});
          // Columns are appended without a Clear, unlike the component collections, and the same
          // holds for BusinessObjects.Add. Each call therefore adds these definitions again to
          // whatever the objects already hold. In every StiDataColumn here the three name strings
          // are identical, so their parameter order makes no difference; the Type argument sets
          // the column's data type.
          this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
          new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(System.Byte[]), null),
          new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(System.String), null)});
          // DevicePropertiesData must be non-null here. It joins the dictionary only after its two
          // columns have been defined.
          this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
          // LogoData declares a single Byte[] column, Logo, and holds no text column.
          this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
          new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(System.Byte[]), null)});
          this.Dictionary.BusinessObjects.Add(this.LogoData);
          // TopologyData and ControlUnitData share Title, Image and IsFilled with the same types.
          // ControlUnitData adds IsImageFilled, so a change to a shared column has to be made in
          // both blocks.
          this.TopologyData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
          new Stimulsoft.Report.Dictionary.StiDataColumn("Title", "Title", "Title", typeof(System.String), null),
          new Stimulsoft.Report.Dictionary.StiDataColumn("Image", "Image", "Image", typeof(System.Byte[]), null),
          new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(System.Boolean), null)});
          this.Dictionary.BusinessObjects.Add(this.TopologyData);
          this.ControlUnitData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[]{
          new Stimulsoft.Report.Dictionary.StiDataColumn("Title", "Title", "Title", typeof(System.String), null),
          new Stimulsoft.Report.Dictionary.StiDataColumn("Image", "Image", "Image", typeof(System.Byte[]), null),
          new Stimulsoft.Report.Dictionary.StiDataColumn("IsImageFilled", "IsImageFilled", "IsImageFilled", typeof(System.Boolean), null),
          new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(System.Boolean), null)});
          // ControlUnitData is the last business object registered, after its four columns are in
          // place.
          this.Dictionary.BusinessObjects.Add(this.ControlUnitData);
     }
    }
}
