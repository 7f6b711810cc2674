/*
 * Builds the in-memory layout of a single-page Stimulsoft report. It finishes one style that
 * already exists and creates nine more. It then links every band and every text, image, line and
 * table-cell component to the page and to its parent container. Next it fills each band's
 * Components list, the page's list, the report's Pages and Styles, and a business object with two
 * string columns, and it hooks an EndRender handler. Page and Parent are assigned before any
 * collection is filled. Each collection of components, pages and styles is cleared before its
 * AddRange, so a second call replaces that collection's contents rather than extending them.
 */
namespace Reports
{
	public partial class Report : Stimulsoft.Report.StiReport
	{

		/// <summary>
		/// Expects the fields it reads but never assigns to be non-null already:
		/// StyleTextContentStyle, PageCPDReport, every band and component, and
		/// LoadFeederProperties. If any of them is null, the first member access on it throws
		/// NullReferenceException. Of the ten styles registered at the end, nine are constructed
		/// here.
		/// </summary>
		public void InitializeComponent2()
		{
			// StyleTextContentStyle is not constructed in this method, unlike the nine styles
			// below, so only its font, image and brushes are set here.
			this.StyleTextContentStyle.Font = new System.Drawing.Font("Arial", 8F);
			this.StyleTextContentStyle.Image = null;
			this.StyleTextContentStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StyleTextContentStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			// Each style below is set up in the same order: construct it, enable the alignment
			// flags, set Description and Name, then vertical alignment, border, background brush,
			// font, image and the two text brushes.
			this.StyleHeadlineStyle = new Stimulsoft.Report.StiStyle();
			this.StyleHeadlineStyle.AllowUseHorAlignment = true;
			this.StyleHeadlineStyle.AllowUseVertAlignment = true;
			this.StyleHeadlineStyle.Description = "HeadlineStyle";
			this.StyleHeadlineStyle.Name = "HeadlineStyle";
			this.StyleHeadlineStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			// The sides are StiBorderSides.None, so no edge is drawn even though a black colour
			// and a width of 1 are supplied. Those values only take effect if the sides are
			// changed.
			this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), false);
			// A solid Transparent brush leaves the headline background unfilled, so whatever lies
			// beneath the component shows through.
			this.StyleHeadlineStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent));
			this.StyleHeadlineStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.StyleHeadlineStyle.Image = null;
			this.StyleHeadlineStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			// FromArgb with alpha 255 gives a fully opaque colour from red 0, green 95 and blue
			// 135. This is the only style here whose text brush is neither black nor white.
			this.StyleHeadlineStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 0, 95, 135)));
			this.StyleGrayHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
			this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
			this.StyleGrayHeaderStyle.Description = "GrayHeaderStyle";
			this.StyleGrayHeaderStyle.Name = "GrayHeaderStyle";
			this.StyleGrayHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			// The four side flags are OR-ed into one StiBorderSides value, so all four edges are
			// drawn. The border and the fill set next use the same colour (60, 70, 75), so the
			// edge blends into the background, and the white TextBrush below supplies the
			// contrast.
			this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right) 
							| Stimulsoft.Base.Drawing.StiBorderSides.Top) 
							| Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(255, 60, 70, 75), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), true);
			this.StyleGrayHeaderStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 60, 70, 75)));
			this.StyleGrayHeaderStyle.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.StyleGrayHeaderStyle.Image = null;
			this.StyleGrayHeaderStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StyleGrayHeaderStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White));
			// Same pattern as GrayHeaderStyle but lighter. Border and fill share the colour (135,
			// 155, 170), the font is regular instead of bold, and the text is black instead of
			// white.
			this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
			this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
			this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
			this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
			this.StyleStoneLightHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right) 
							| Stimulsoft.Base.Drawing.StiBorderSides.Top) 
							| Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(255, 135, 155, 170), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), true);
			this.StyleStoneLightHeaderStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 135, 155, 170)));
			this.StyleStoneLightHeaderStyle.Font = new System.Drawing.Font("Arial", 8F);
			this.StyleStoneLightHeaderStyle.Image = null;
			this.StyleStoneLightHeaderStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StyleStoneLightHeaderStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			// None of the three cell styles below sets a Description, only a Name.
			// TopLeftCellStyle draws no border sides over a transparent fill, so only its font,
			// alignment and text colours have a visible effect.
			this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
			this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
			this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
			this.StyleTopLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(255, 215, 225, 229), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), false);
			this.StyleTopLeftCellStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent));
			this.StyleTopLeftCellStyle.Font = new System.Drawing.Font("Arial", 8F);
			this.StyleTopLeftCellStyle.Image = null;
			this.StyleTopLeftCellStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StyleTopLeftCellStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			// Enables only vertical alignment. AllowUseHorAlignment is never set, so it keeps the
			// StiStyle default. PageFooterStyle further down does the same.
			this.StyleLeftCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleLeftCellStyle.AllowUseVertAlignment = true;
			this.StyleLeftCellStyle.Name = "LeftCellStyle";
			this.StyleLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			// Only the bottom edge is drawn, in white with width 2, over the (215, 225, 229) fill
			// set on the next line. Cells using this style that sit one above another are
			// therefore separated by a white line.
			this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), true);
			this.StyleLeftCellStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 215, 225, 229)));
			this.StyleLeftCellStyle.Font = new System.Drawing.Font("Arial", 8F);
			this.StyleLeftCellStyle.Image = null;
			this.StyleLeftCellStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StyleLeftCellStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StyleRightCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle.AllowUseHorAlignment = true;
			this.StyleRightCellStyle.AllowUseVertAlignment = true;
			this.StyleRightCellStyle.Name = "RightCellStyle";
			this.StyleRightCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			// Top and Left are OR-ed, so only those two edges are drawn over a transparent
			// background. They use the (215, 225, 229) colour that LeftCellStyle uses for its
			// fill.
			this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(255, 215, 225, 229), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), false);
			this.StyleRightCellStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent));
			this.StyleRightCellStyle.Font = new System.Drawing.Font("Arial", 8F);
			this.StyleRightCellStyle.Image = null;
			this.StyleRightCellStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StyleRightCellStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StylePageHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StylePageHeaderStyle.AllowUseHorAlignment = true;
			this.StylePageHeaderStyle.AllowUseVertAlignment = true;
			this.StylePageHeaderStyle.Description = "PageHeaderStyle";
			this.StylePageHeaderStyle.Name = "PageHeaderStyle";
			// Bottom is the exception: every other style constructed in this method centres its
			// text vertically. With 11 points, this style also has the largest font here.
			this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
			this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(255, 77, 184, 211), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), false);
			this.StylePageHeaderStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent));
			this.StylePageHeaderStyle.Font = new System.Drawing.Font("Arial", 11F);
			this.StylePageHeaderStyle.Image = null;
			this.StylePageHeaderStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StylePageHeaderStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
			this.StylePageFooterStyle.AllowUseVertAlignment = true;
			this.StylePageFooterStyle.Description = "PageFooterStyle";
			this.StylePageFooterStyle.Name = "PageFooterStyle";
			this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), false);
			this.StylePageFooterStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent));
			// At 7 points this is the smallest font among the styles. The others use 8, 9 or 11.
			this.StylePageFooterStyle.Font = new System.Drawing.Font("Arial", 7F);
			this.StylePageFooterStyle.Image = null;
			this.StylePageFooterStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StylePageFooterStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StyleHierarchicalOrderGroupStyle = new Stimulsoft.Report.StiStyle();
			this.StyleHierarchicalOrderGroupStyle.AllowUseHorAlignment = true;
			this.StyleHierarchicalOrderGroupStyle.AllowUseVertAlignment = true;
			this.StyleHierarchicalOrderGroupStyle.Description = "HierarchicalOrderGroupStyle";
			this.StyleHierarchicalOrderGroupStyle.Name = "HierarchicalOrderGroupStyle";
			this.StyleHierarchicalOrderGroupStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			// Top and Bottom are OR-ed, so rules bound each group row above and below while the
			// left and right edges stay open. The rule colour (215, 225, 229) differs from the
			// (135, 155, 170) fill set next.
			this.StyleHierarchicalOrderGroupStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(255, 215, 225, 229), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)), true);
			this.StyleHierarchicalOrderGroupStyle.Brush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 135, 155, 170)));
			this.StyleHierarchicalOrderGroupStyle.Font = new System.Drawing.Font("Arial", 8F);
			this.StyleHierarchicalOrderGroupStyle.Image = null;
			this.StyleHierarchicalOrderGroupStyle.NegativeTextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red));
			this.StyleHierarchicalOrderGroupStyle.TextBrush = (Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			// The tree is linked from here on. The page gets a back reference to this report. Each
			// band then gets Page and Parent set to the single page, and each component inside a
			// band gets Page set to the page and Parent set to that band. Each Parent assignment
			// must match the AddRange call further down that lists the component, or the component
			// would name a container that does not hold it.
			this.PageCPDReport.Report = this;
			this.PageCPDReport.Watermark = this.PageCPDReport_Watermark;
			this.PageHeaderBand1.Page = this.PageCPDReport;
			this.PageHeaderBand1.Parent = this.PageCPDReport;
			this.Text12.Page = this.PageCPDReport;
			this.Text12.Parent = this.PageHeaderBand1;
			this.Image2.Page = this.PageCPDReport;
			this.Image2.Parent = this.PageHeaderBand1;
			this.HorizontalLinePrimitive2.Page = this.PageCPDReport;
			this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
			this.PageFooterBand2.Page = this.PageCPDReport;
			this.PageFooterBand2.Parent = this.PageCPDReport;
			this.Text118.Page = this.PageCPDReport;
			this.Text118.Parent = this.PageFooterBand2;
			this.Text13.Page = this.PageCPDReport;
			this.Text13.Parent = this.PageFooterBand2;
			this.Text14.Page = this.PageCPDReport;
			this.Text14.Parent = this.PageFooterBand2;
			// The three table cells take the page itself as Parent rather than a band. They are
			// added directly to the page's Components list, between the footer band and the title
			// band.
			this.TableCell3.Page = this.PageCPDReport;
			this.TableCell3.Parent = this.PageCPDReport;
			this.TableCell1.Page = this.PageCPDReport;
			this.TableCell1.Parent = this.PageCPDReport;
			this.TableCell5.Page = this.PageCPDReport;
			this.TableCell5.Parent = this.PageCPDReport;
			this.ReportTitleBand2.Page = this.PageCPDReport;
			this.ReportTitleBand2.Parent = this.PageCPDReport;
			this.Text1.Page = this.PageCPDReport;
			this.Text1.Parent = this.ReportTitleBand2;
			// From here the bands come in pairs. A group header band holds one text component, and
			// the data band after it holds an image (DataBand1) or two text components (every
			// other data band).
			this.GroupHeaderBand2.Page = this.PageCPDReport;
			this.GroupHeaderBand2.Parent = this.PageCPDReport;
			this.Text2.Page = this.PageCPDReport;
			this.Text2.Parent = this.GroupHeaderBand2;
			this.DataBand1.Page = this.PageCPDReport;
			this.DataBand1.Parent = this.PageCPDReport;
			this.Image1.Page = this.PageCPDReport;
			this.Image1.Parent = this.DataBand1;
			this.GroupHeaderBand3.Page = this.PageCPDReport;
			this.GroupHeaderBand3.Parent = this.PageCPDReport;
			this.Text4.Page = this.PageCPDReport;
			this.Text4.Parent = this.GroupHeaderBand3;
			this.DataBand3.Page = this.PageCPDReport;
			this.DataBand3.Parent = this.PageCPDReport;
			this.Text10.Page = this.PageCPDReport;
			this.Text10.Parent = this.DataBand3;
			this.Text11.Page = this.PageCPDReport;
			this.Text11.Parent = this.DataBand3;
			this.GroupHeaderBand4.Page = this.PageCPDReport;
			this.GroupHeaderBand4.Parent = this.PageCPDReport;
			this.Text5.Page = this.PageCPDReport;
			this.Text5.Parent = this.GroupHeaderBand4;
			this.DataBand4.Page = this.PageCPDReport;
			this.DataBand4.Parent = this.PageCPDReport;
			this.Text15.Page = this.PageCPDReport;
			this.Text15.Parent = this.DataBand4;
			this.Text16.Page = this.PageCPDReport;
			this.Text16.Parent = this.DataBand4;
			// The numeric suffixes do not line up. GroupHeaderBand1 pairs with DataBand5, and
			// GroupHeaderBand5 pairs with DataBand2, so each pair is defined by position, not by
			// name.
			this.GroupHeaderBand1.Page = this.PageCPDReport;
			this.GroupHeaderBand1.Parent = this.PageCPDReport;
			this.Text3.Page = this.PageCPDReport;
			this.Text3.Parent = this.GroupHeaderBand1;
			this.DataBand5.Page = this.PageCPDReport;
			this.DataBand5.Parent = this.PageCPDReport;
			this.Text17.Page = this.PageCPDReport;
			this.Text17.Parent = this.DataBand5;
			this.Text18.Page = this.PageCPDReport;
			this.Text18.Parent = this.DataBand5;
			this.GroupHeaderBand5.Page = this.PageCPDReport;
			this.GroupHeaderBand5.Parent = this.PageCPDReport;
			this.Text6.Page = this.PageCPDReport;
			this.Text6.Parent = this.GroupHeaderBand5;
			this.DataBand2.Page = this.PageCPDReport;
			this.DataBand2.Parent = this.PageCPDReport;
			this.Text7.Page = this.PageCPDReport;
			this.Text7.Parent = this.DataBand2;
			this.Text8.Page = this.PageCPDReport;
			this.Text8.Parent = this.DataBand2;
			this.GroupHeaderBand6.Page = this.PageCPDReport;
			this.GroupHeaderBand6.Parent = this.PageCPDReport;
			this.Text9.Page = this.PageCPDReport;
			this.Text9.Parent = this.GroupHeaderBand6;
			this.DataBand6.Page = this.PageCPDReport;
			this.DataBand6.Parent = this.PageCPDReport;
			this.Text19.Page = this.PageCPDReport;
			this.Text19.Parent = this.DataBand6;
			this.Text20.Page = this.PageCPDReport;
			this.Text20.Parent = this.DataBand6;
			this.GroupHeaderBand7.Page = this.PageCPDReport;
			this.GroupHeaderBand7.Parent = this.PageCPDReport;
			this.Text21.Page = this.PageCPDReport;
			this.Text21.Parent = this.GroupHeaderBand7;
			this.DataBand7.Page = this.PageCPDReport;
			this.DataBand7.Parent = this.PageCPDReport;
			this.Text22.Page = this.PageCPDReport;
			this.Text22.Parent = this.DataBand7;
			this.Text23.Page = this.PageCPDReport;
			this.Text23.Parent = this.DataBand7;
			// GroupHeaderBand9 and DataBand9 come before GroupHeaderBand8 and DataBand8, both here
			// and in the page's Components list.
			this.GroupHeaderBand9.Page = this.PageCPDReport;
			this.GroupHeaderBand9.Parent = this.PageCPDReport;
			this.Text27.Page = this.PageCPDReport;
			this.Text27.Parent = this.GroupHeaderBand9;
			this.DataBand9.Page = this.PageCPDReport;
			this.DataBand9.Parent = this.PageCPDReport;
			this.Text28.Page = this.PageCPDReport;
			this.Text28.Parent = this.DataBand9;
			this.Text29.Page = this.PageCPDReport;
			this.Text29.Parent = this.DataBand9;
			this.GroupHeaderBand8.Page = this.PageCPDReport;
			this.GroupHeaderBand8.Parent = this.PageCPDReport;
			this.Text24.Page = this.PageCPDReport;
			this.Text24.Parent = this.GroupHeaderBand8;
			this.DataBand8.Page = this.PageCPDReport;
			this.DataBand8.Parent = this.PageCPDReport;
			this.Text25.Page = this.PageCPDReport;
			this.Text25.Parent = this.DataBand8;
			this.Text26.Page = this.PageCPDReport;
			this.Text26.Parent = this.DataBand8;
			// The handler is subscribed with +=, so each call to this method adds another
			// subscription. After two calls, CheckEndRenderRuntimes__EndRender would run twice
			// when EndRender fires.
			this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
			// Calling Clear before AddRange makes each band's Components exactly the listed
			// children, so running the method again does not duplicate them. The order within each
			// array is the order in which the children are stored.
			this.PageHeaderBand1.Components.Clear();
			this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text12,
						this.Image2,
						this.HorizontalLinePrimitive2});
			this.PageFooterBand2.Components.Clear();
			this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text118,
						this.Text13,
						this.Text14});
			this.ReportTitleBand2.Components.Clear();
			this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text1});
			this.GroupHeaderBand2.Components.Clear();
			this.GroupHeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text2});
			this.DataBand1.Components.Clear();
			this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Image1});
			this.GroupHeaderBand3.Components.Clear();
			this.GroupHeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text4});
			this.DataBand3.Components.Clear();
			this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text10,
						this.Text11});
			this.GroupHeaderBand4.Components.Clear();
			this.GroupHeaderBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text5});
			this.DataBand4.Components.Clear();
			this.DataBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text15,
						this.Text16});
			this.GroupHeaderBand1.Components.Clear();
			this.GroupHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text3});
			this.DataBand5.Components.Clear();
			this.DataBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text17,
						this.Text18});
			this.GroupHeaderBand5.Components.Clear();
			this.GroupHeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text6});
			this.DataBand2.Components.Clear();
			this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text7,
						this.Text8});
			this.GroupHeaderBand6.Components.Clear();
			this.GroupHeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text9});
			this.DataBand6.Components.Clear();
			this.DataBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text19,
						this.Text20});
			this.GroupHeaderBand7.Components.Clear();
			this.GroupHeaderBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text21});
			this.DataBand7.Components.Clear();
			this.DataBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text22,
						this.Text23});
			this.GroupHeaderBand9.Components.Clear();
			this.GroupHeaderBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text27});
			this.DataBand9.Components.Clear();
			this.DataBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text28,
						this.Text29});
			this.GroupHeaderBand8.Components.Clear();
			this.GroupHeaderBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text24});
			this.DataBand8.Components.Clear();
			this.DataBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.Text25,
						this.Text26});
			// The page holds 24 entries in this order: the header and footer bands, the three
			// table cells, the title band, then the nine group-header/data-band pairs, with each
			// header directly before its data band. For example, GroupHeaderBand1 is entry 13 and
			// DataBand5 is entry 14. Keep each pair adjacent when reordering.
			this.PageCPDReport.Components.Clear();
			this.PageCPDReport.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
						this.PageHeaderBand1,
						this.PageFooterBand2,
						this.TableCell3,
						this.TableCell1,
						this.TableCell5,
						this.ReportTitleBand2,
						this.GroupHeaderBand2,
						this.DataBand1,
						this.GroupHeaderBand3,
						this.DataBand3,
						this.GroupHeaderBand4,
						this.DataBand4,
						this.GroupHeaderBand1,
						this.DataBand5,
						this.GroupHeaderBand5,
						this.DataBand2,
						this.GroupHeaderBand6,
						this.DataBand6,
						this.GroupHeaderBand7,
						this.DataBand7,
						this.GroupHeaderBand9,
						this.DataBand9,
						this.GroupHeaderBand8,
						this.DataBand8});
			// Because Pages is cleared first, the report ends up with exactly one page.
			this.Pages.Clear();
			this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
						this.PageCPDReport});
			// Clearing drops any style registered earlier. The ten styles are then added in the
			// order they were configured above, with StyleTextContentStyle first.
			this.Styles.Clear();
			this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
						this.StyleTextContentStyle,
						this.StyleHeadlineStyle,
						this.StyleGrayHeaderStyle,
						this.StyleStoneLightHeaderStyle,
						this.StyleTopLeftCellStyle,
						this.StyleLeftCellStyle,
						this.StyleRightCellStyle,
						this.StylePageHeaderStyle,
						this.StylePageFooterStyle,
						this.StyleHierarchicalOrderGroupStyle});
			// The columns are added without clearing the collection first, unlike the component,
			// page and style lists above. Both columns are string-typed, pass the same text in all
			// three name positions, and pass null as the last argument.
			this.LoadFeederProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
						new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
						new Stimulsoft.Report.Dictionary.StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string), null)});
			// Registers the same LoadFeederProperties instance that just received the Name and
			// Bookmark columns, so the dictionary's business object carries both columns.
			this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
		}
	}
}
