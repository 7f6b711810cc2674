/*
 * Builds part of a report layout in code by creating Stimulsoft bands, panels, text and image
 * components and setting their geometry, styling, data bindings and value handlers.
 * InitializeComponent2 first finishes components that already exist on this class, then adds a
 * gearbox attribute table, a two-column details-and-options list grouped by a handler-supplied
 * key, and a dimensioning block holding a chart image, an operation-points table and motor,
 * gearbox and brake utilization tables. Most text cells get their content from GetValue handlers
 * on this class, and image cells read their pictures from business-object column paths when the
 * report renders. Cell x positions are chosen so that each row exactly spans its band or panel
 * width, and y positions set the top-to-bottom order of bands inside each container.
 */
namespace Reports
{
  public partial class Report : Stimulsoft.Report.StiReport
  {
    /// <summary>
    /// Sets properties on OperatingConditionsAttributeName_Text,
    /// CatalogDataOperatingConditions_DataBand, CaalogDataRightColumn_Panel and
    /// CatalogDataContainer_DataBand without creating them and without null checks. Those fields
    /// must therefore already hold instances when this method is called, or the first access to
    /// each throws a NullReferenceException. Every other component touched below is created here
    /// with new before its first property is set, so moving a property line above its matching
    /// constructor line would fail in the same way.
    /// </summary>
    public void InitializeComponent2() {
      //Operating Conditions
      this.OperatingConditionsAttributeName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      // StiTextOptions takes right-to-left, line-limit, word-wrap, angle, hotkey-prefix and
      // trimming in that order. Here only word wrap is on, the angle is 0 so text is not rotated,
      // and no trimming is applied. Long values therefore wrap onto new lines instead of being cut
      // off, which only works well together with CanGrow on the same component. Nearly every text
      // cell in this method repeats this exact option set, so changing it in one place leaves that
      // cell out of step with the rest.
      this.OperatingConditionsAttributeName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      // A null DataSourceName means the band is not tied to a named data source. The data bands
      // created later in this method take their rows from BusinessObjectGuid instead, and each of
      // them ends with this same null assignment once its child cells have been configured.
      this.CatalogDataOperatingConditions_DataBand.DataSourceName = null;
      // Interaction is null on nearly every band, panel, text and image here. With no interaction
      // object, the component gets no drill-down, bookmark or interactive sorting behaviour in the
      // viewer.
      this.CatalogDataOperatingConditions_DataBand.Interaction = null;
      
      //Gearbox
      this.CatalogDataGearBox_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      // The header band starts at y 3 and is 0.6 high and 7.6 wide. The width of 7.6 matches the
      // three gearbox cells below exactly: 4 + 1.2 + 2.4 = 7.6. If the header is widened or
      // narrowed, the data-band cells should change with it so the table edges still line up.
      this.CatalogDataGearBox_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 3D, 7.6, 0.6);
      // Guid and Name identify the component inside the report. Name repeats the field name
      // exactly, so when a field is renamed the string should change with it, because a mismatch
      // makes designer names and code names disagree.
      this.CatalogDataGearBox_HeaderBand.Guid = "6d9a8762d624426fb27833c3a9465275";
      this.CatalogDataGearBox_HeaderBand.Name = "CatalogDataGearBox_HeaderBand";
      // With PrintOnAllPages false the header prints only once, above the first gearbox row. It is
      // not repeated at the top of each page when the gearbox rows run onto another page.
      this.CatalogDataGearBox_HeaderBand.PrintOnAllPages = false;
      // StiBorder takes sides, color, width, pen style, drop-shadow flag, shadow size, shadow
      // brush and a final flag, in that order. Because the sides are None and the shadow flag is
      // false, this border draws nothing at all. The color, width 1, shadow size 4 and black
      // shadow brush have no visible effect on the page.
      this.CatalogDataGearBox_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      // A transparent brush leaves the band background unpainted, so only the header text's own
      // fill shows through.
      this.CatalogDataGearBox_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.CatalogDataGearboxHeader_Text = new Stimulsoft.Report.Components.StiText();
      // CanGrow lets the text grow taller when wrapped content needs more than its 0.4 design
      // height. GrowToHeight stretches it down to the bottom of its band, so the filled header
      // stays one solid block even if the band grows for some other reason.
      this.CatalogDataGearboxHeader_Text.CanGrow = true;
      // The text sits at y 0.2 inside the 0.6-high band and is 0.4 high, so 0.2 + 0.4 = 0.6 ends
      // exactly at the band bottom. This leaves a 0.2 strip of empty space above every section
      // header.
      this.CatalogDataGearboxHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 7.6, 0.4);
      // Refers to a report style by name. The border, brush, font and text colour set below on
      // this component repeat the header look explicitly, and the same style name is used for the
      // other light section headers created later in this method.
      this.CatalogDataGearboxHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
      this.CatalogDataGearboxHeader_Text.GrowToHeight = true;
      this.CatalogDataGearboxHeader_Text.Guid = "efedee6f6596427db258132773a9a0e0";
      this.CatalogDataGearboxHeader_Text.Name = "CatalogDataGearboxHeader_Text";
      // The caption is not stored in the component; it is produced at render time by
      // CatalogDataGearboxHeader_Text__GetValue. The Formula type set on the next line goes with
      // these handler-driven cells, and most text cells in this method follow the same pattern.
      this.CatalogDataGearboxHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.CatalogDataGearboxHeader_Text__GetValue);
      this.CatalogDataGearboxHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.CatalogDataGearboxHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      // The border colour and the fill colour on the next line are the same opaque ARGB value, so
      // the 2-wide outline merges into the fill instead of showing as a separate frame. The final
      // true flag on this border is used only by header and name cells; value cells pass false.
      this.CatalogDataGearboxHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.CatalogDataGearboxHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
      this.CatalogDataGearboxHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.CatalogDataGearboxHeader_Text.Indicator = null;
      this.CatalogDataGearboxHeader_Text.Interaction = null;
      // StiMargins takes left, right, top and bottom in that order, so this gives 2 units of left
      // padding and none elsewhere. The header text therefore does not touch the left edge of its
      // coloured block.
      this.CatalogDataGearboxHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.CatalogDataGearboxHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.CatalogDataGearboxHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      // The band's Interaction is cleared only after its child text is fully configured. This
      // container-last ordering is repeated for every band and panel in the method.
      this.CatalogDataGearBox_HeaderBand.Interaction = null;
      this.CatalogDataGearBox_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      // BusinessObjectGuid binds this band to a business object, and the band prints one row per
      // item. The Guid value is an opaque key that must match a business object registered in the
      // report's dictionary.
      this.CatalogDataGearBox_DataBand.BusinessObjectGuid = "174cde0d7e6b4fa4bf4e393c34a66caf";
      // Placed at y 4.4, below the header that spans 3 to 3.6, so the header always comes before
      // the rows. Each row has a design height of 0.4, but the cells inside can make it taller.
      this.CatalogDataGearBox_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 4.4D, 7.6, 0.4);
      this.CatalogDataGearBox_DataBand.Guid = "76711f8208fe4198b03ad287aa3e8981";
      this.CatalogDataGearBox_DataBand.Name = "CatalogDataGearBox_DataBand";
      // An empty Sort array means no sorting is applied, so rows come out in the order the
      // business object supplies them.
      this.CatalogDataGearBox_DataBand.Sort = new string[0];
      this.CatalogDataGearBox_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.CatalogDataGearBox_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.GearBoxAttributeName_Text = new Stimulsoft.Report.Components.StiText();
      // AllowHtmlTags makes the renderer interpret markup tags in the handler's result instead of
      // printing them as literal text. Only name and symbol cells turn this on; a value cell
      // handler that returned tags would show them as plain characters.
      this.GearBoxAttributeName_Text.AllowHtmlTags = true;
      this.GearBoxAttributeName_Text.CanGrow = true;
      // The attribute name takes the first 4 units of the 7.6-wide row, from 0 to 4, which leaves
      // 3.6 for the symbol and value cells.
      this.GearBoxAttributeName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 4D, 0.4);
      this.GearBoxAttributeName_Text.ComponentStyle = "LeftCellStyle";
      this.GearBoxAttributeName_Text.GrowToHeight = true;
      this.GearBoxAttributeName_Text.Guid = "9b664b906b4b4ad79d90478c5d5007ba";
      this.GearBoxAttributeName_Text.Name = "GearBoxAttributeName_Text";
      this.GearBoxAttributeName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.GearBoxAttributeName_Text__GetValue);
      // Wysiwyg text quality is set on the cells that allow HTML tags, so that formatted runs are
      // measured and drawn the same way on screen and in print.
      this.GearBoxAttributeName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
      this.GearBoxAttributeName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.GearBoxAttributeName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      // Only the bottom side is drawn, in white and 2 wide. Stacked rows of name cells are
      // therefore separated by white lines cut into their shared tinted fill.
      this.GearBoxAttributeName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      // The name cells are filled with an opaque light tint. This same ARGB value is reused as the
      // top and left border colour of the value cells, so the tinted column and the value grid
      // read as one table.
      this.GearBoxAttributeName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
      this.GearBoxAttributeName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.GearBoxAttributeName_Text.Indicator = null;
      this.GearBoxAttributeName_Text.Interaction = null;
      this.GearBoxAttributeName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.GearBoxAttributeName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.GearBoxAttributeName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.GearBoxAttributeSymbol_Text = new Stimulsoft.Report.Components.StiText();
      this.GearBoxAttributeSymbol_Text.AllowHtmlTags = true;
      this.GearBoxAttributeSymbol_Text.CanGrow = true;
      // Starts at x 4, where the name cell ends, and is 1.2 wide, ending at 5.2. It reuses the
      // name cell's style and tinted fill, so name and symbol look like one shaded column.
      this.GearBoxAttributeSymbol_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4D, 0D, 1.2, 0.4);
      this.GearBoxAttributeSymbol_Text.ComponentStyle = "LeftCellStyle";
      this.GearBoxAttributeSymbol_Text.GrowToHeight = true;
      this.GearBoxAttributeSymbol_Text.Guid = "ed8728217c344839b96cede60e3ee6e0";
      this.GearBoxAttributeSymbol_Text.Name = "GearBoxAttributeSymbol_Text";
      // Symbol content comes from its own handler. Because AllowHtmlTags is on, that handler may
      // return tagged text such as subscripts or superscripts, and they will be rendered as
      // formatting.
      this.GearBoxAttributeSymbol_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.GearBoxAttributeSymbol_Text__GetValue);
      this.GearBoxAttributeSymbol_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
      this.GearBoxAttributeSymbol_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.GearBoxAttributeSymbol_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.GearBoxAttributeSymbol_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.GearBoxAttributeSymbol_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
      this.GearBoxAttributeSymbol_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.GearBoxAttributeSymbol_Text.Indicator = null;
      this.GearBoxAttributeSymbol_Text.Interaction = null;
      // No margins are set on the symbol cell, unlike the name and value cells that get 2 units of
      // left padding, so its text starts flush at x 4.
      this.GearBoxAttributeSymbol_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.GearBoxAttributeSymbol_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.GearBoxAttributeValue_Text = new Stimulsoft.Report.Components.StiText();
      this.GearBoxAttributeValue_Text.CanGrow = true;
      // The value cell spans from 5.2 to 7.6. The row is tiled with no gaps: 0 to 4 for the name,
      // 4 to 5.2 for the symbol, and 5.2 to 7.6 for the value.
      this.GearBoxAttributeValue_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(5.2, 0D, 2.4, 0.4);
      // RightCellStyle, a transparent fill and no HTML marks value cells as plain data, set
      // against the tinted label column on the left.
      this.GearBoxAttributeValue_Text.ComponentStyle = "RightCellStyle";
      this.GearBoxAttributeValue_Text.GrowToHeight = true;
      this.GearBoxAttributeValue_Text.Guid = "4cc789c341b24fecaf92f1ebefefa577";
      this.GearBoxAttributeValue_Text.Name = "GearBoxAttributeValue_Text";
      this.GearBoxAttributeValue_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.GearBoxAttributeValue_Text__GetValue);
      this.GearBoxAttributeValue_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.GearBoxAttributeValue_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      // Only the top and left sides are drawn, in the label tint. Each value row thus gets a line
      // above it, and a divider on its left against the label column.
      this.GearBoxAttributeValue_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.GearBoxAttributeValue_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.GearBoxAttributeValue_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.GearBoxAttributeValue_Text.Indicator = null;
      this.GearBoxAttributeValue_Text.Interaction = null;
      this.GearBoxAttributeValue_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.GearBoxAttributeValue_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.GearBoxAttributeValue_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      // This ends the gearbox data band's setup. It is bound only through BusinessObjectGuid, with
      // no named data source.
      this.CatalogDataGearBox_DataBand.DataSourceName = null;
      this.CatalogDataGearBox_DataBand.Interaction = null;
      // The field name is spelled with the letters it has here and must be used exactly as
      // written. This statement and the next only clear Interaction on containers that already
      // exist, and they are not created in this method.
      this.CaalogDataRightColumn_Panel.Interaction = null;
      this.CatalogDataContainer_DataBand.Interaction = null;
      
      // This outer container band repeats once per item of its bound business object. Each item
      // produces its own details-and-options block with a header, groups and two-column rows.
      this.DetailsAndOptionsContainer_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      this.DetailsAndOptionsContainer_DataBand.BusinessObjectGuid = "0e4b0f46bce54a0aa2292274f1f4d53c";
      // CanBreak lets one container instance split across a page boundary. Without it, a long
      // option list would have to move whole onto the next page, or be clipped if even a full page
      // could not hold it.
      this.DetailsAndOptionsContainer_DataBand.CanBreak = true;
      // CanShrink lets the band lose height when its contents need less than the 3.8 design
      // height, for example when an item has few options.
      this.DetailsAndOptionsContainer_DataBand.CanShrink = true;
      // Placed at y 23.7 and 17.8 wide, which is the full content width used by every full-width
      // band in this method. It ends at 23.7 + 3.8 = 27.5, leaving a gap of 0.8 before the
      // dimensioning header at 28.3.
      this.DetailsAndOptionsContainer_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 23.7D, 17.8, 3.8);
      this.DetailsAndOptionsContainer_DataBand.Name = "DetailsAndOptionsContainer_DataBand";
      this.DetailsAndOptionsContainer_DataBand.Sort = new string[0];
      this.DetailsAndOptionsContainer_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.DetailsAndOptionsContainer_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.DetailsAndOptions_Panel = new Stimulsoft.Report.Components.StiPanel();
      this.DetailsAndOptions_Panel.CanBreak = true;
      this.DetailsAndOptions_Panel.CanGrow = true;
      this.DetailsAndOptions_Panel.CanShrink = true;
      this.DetailsAndOptions_Panel.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 17.8, 3.8);
      // Fill docking makes the panel take the whole client area of its parent, so its 17.8 by 3.8
      // rectangle is only a design-time starting size. CanGrow, CanShrink and CanBreak on the
      // panel mirror the band, so the panel can resize and split together with it.
      this.DetailsAndOptions_Panel.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Fill;
      this.DetailsAndOptions_Panel.GrowToHeight = true;
      this.DetailsAndOptions_Panel.Name = "DetailsAndOptions_Panel";
      this.DetailsAndOptions_Panel.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.DetailsAndOptions_Panel.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.DetailsAndOptions_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      // Inside the panel the header sits at y 0.4 and the group header at 1.8, so the section
      // title always comes above the first group.
      this.DetailsAndOptions_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 17.8, 0.6);
      this.DetailsAndOptions_HeaderBand.Guid = "d9109bc33b5448ddb1956dbc5afdae61";
      this.DetailsAndOptions_HeaderBand.Name = "DetailsAndOptions_HeaderBand";
      // OnlyFirstPage restricts printing to the first page. Together with PrintOnAllPages false,
      // the dark section title appears once and is not repeated when the options continue onto
      // later pages.
      this.DetailsAndOptions_HeaderBand.PrintOn = Stimulsoft.Report.Components.StiPrintOnType.OnlyFirstPage;
      this.DetailsAndOptions_HeaderBand.PrintOnAllPages = false;
      this.DetailsAndOptions_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.DetailsAndOptions_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.DetailsAndOptionsHeader_Text = new Stimulsoft.Report.Components.StiText();
      this.DetailsAndOptionsHeader_Text.CanGrow = true;
      this.DetailsAndOptionsHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 17.8, 0.4);
      // GrayHeaderStyle, bold white text and a dark fill mark this as a top-level section title,
      // one level above the light headers used for sub-tables in this method.
      this.DetailsAndOptionsHeader_Text.ComponentStyle = "GrayHeaderStyle";
      this.DetailsAndOptionsHeader_Text.GrowToHeight = true;
      this.DetailsAndOptionsHeader_Text.Guid = "d9473a6db9ad4a1891b11d36a113c977";
      this.DetailsAndOptionsHeader_Text.Name = "DetailsAndOptionsHeader_Text";
      this.DetailsAndOptionsHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.DetailsAndOptionsHeader_Text__GetValue);
      this.DetailsAndOptionsHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.DetailsAndOptionsHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      // As with the light headers, the border and fill use the same opaque ARGB value, so the
      // 2-wide outline merges into the fill.
      this.DetailsAndOptionsHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.DetailsAndOptionsHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))));
      this.DetailsAndOptionsHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
      this.DetailsAndOptionsHeader_Text.Indicator = null;
      this.DetailsAndOptionsHeader_Text.Interaction = null;
      this.DetailsAndOptionsHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.DetailsAndOptionsHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
      this.DetailsAndOptionsHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.DetailsAndOptions_HeaderBand.Interaction = null;
      // A group header band starts a new group whenever the value supplied by its handler changes
      // between consecutive rows, and prints its own caption once at the start of each group.
      this.DetailsAndOptionsGroup_HeaderBand = new Stimulsoft.Report.Components.StiGroupHeaderBand();
      // CanShrink lets a group header give up its 0.6 height when its caption needs less space.
      this.DetailsAndOptionsGroup_HeaderBand.CanShrink = true;
      this.DetailsAndOptionsGroup_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 1.8D, 17.8, 0.6);
      // This handler uses StiValueEventHandler rather than the StiGetValueEventHandler used by
      // text cells. It returns the group key for each row, which decides which rows belong
      // together.
      this.DetailsAndOptionsGroup_HeaderBand.GetValue += new Stimulsoft.Report.Events.StiValueEventHandler(this.DetailsAndOptionsGroup_HeaderBand__GetValue);
      this.DetailsAndOptionsGroup_HeaderBand.Guid = "34ba5232a226445e8eebe1a513f57a2c";
      // KeepGroupTogether tries to keep a group's header and its rows on one page, pushing the
      // whole group to the next page rather than leaving a header alone at a page bottom.
      this.DetailsAndOptionsGroup_HeaderBand.KeepGroupTogether = true;
      this.DetailsAndOptionsGroup_HeaderBand.Name = "DetailsAndOptionsGroup_HeaderBand";
      // Groups print in descending order of the key returned by the handler, not in the order the
      // business object supplies the rows.
      this.DetailsAndOptionsGroup_HeaderBand.SortDirection = Stimulsoft.Report.Components.StiGroupSortDirection.Descending;
      this.DetailsAndOptionsGroup_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.DetailsAndOptionsGroup_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.DetailsAndOptionsGroupHeader_Text = new Stimulsoft.Report.Components.StiText();
      this.DetailsAndOptionsGroupHeader_Text.CanGrow = true;
      // The caption starts at y 0.05 and is 0.5 high, ending at 0.55 inside the 0.6 band. This
      // leaves thinner margins than the 0.2 top gap of the section headers.
      this.DetailsAndOptionsGroupHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.05, 17.8, 0.5);
      this.DetailsAndOptionsGroupHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
      this.DetailsAndOptionsGroupHeader_Text.GrowToHeight = true;
      this.DetailsAndOptionsGroupHeader_Text.Guid = "e1cd046b7f5d44f3aaa6a4d48c4e4dd5";
      this.DetailsAndOptionsGroupHeader_Text.Name = "DetailsAndOptionsGroupHeader_Text";
      this.DetailsAndOptionsGroupHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.DetailsAndOptionsGroupHeader_Text__GetValue);
      // This caption uses the Expression text type, while most handler-driven cells in this method
      // use Formula. The same mix appears on the available-torque cell of the operation-points
      // table.
      this.DetailsAndOptionsGroupHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
      this.DetailsAndOptionsGroupHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.DetailsAndOptionsGroupHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.DetailsAndOptionsGroupHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
      this.DetailsAndOptionsGroupHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.DetailsAndOptionsGroupHeader_Text.Indicator = null;
      this.DetailsAndOptionsGroupHeader_Text.Interaction = null;
      this.DetailsAndOptionsGroupHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.DetailsAndOptionsGroupHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.DetailsAndOptionsGroupHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.DetailsAndOptionsGroup_HeaderBand.Interaction = null;
      this.DetailsAndOptions_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      this.DetailsAndOptions_DataBand.BusinessObjectGuid = "61555e7ad30f417790d40113ffbcd863";
      this.DetailsAndOptions_DataBand.CanShrink = true;
      // Placed at y 3.2, below the group header at 1.8 to 2.4, so each group's rows follow its
      // caption. MinHeight 0.4 keeps a row from collapsing below one line even though CanShrink is
      // on.
      this.DetailsAndOptions_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 3.2D, 17.8, 0.4);
      // DownThenAcross fills the left column to the bottom before starting the right one, so items
      // read top to bottom and then continue in the second column.
      this.DetailsAndOptions_DataBand.ColumnDirection = Stimulsoft.Report.Components.StiColumnDirection.DownThenAcross;
      this.DetailsAndOptions_DataBand.ColumnGaps = 0.8D;
      this.DetailsAndOptions_DataBand.Columns = 2;
      // Two columns 8.5 wide with a 0.8 gap give 8.5 + 0.8 + 8.5 = 17.8, exactly the container
      // width. Changing any of these three values without the others makes the columns overflow or
      // leave an uneven right margin.
      this.DetailsAndOptions_DataBand.ColumnWidth = 8.5D;
      this.DetailsAndOptions_DataBand.Guid = "376fbe68335343ce89b2118f3461d6a3";
      this.DetailsAndOptions_DataBand.MinHeight = 0.4D;
      this.DetailsAndOptions_DataBand.Name = "DetailsAndOptions_DataBand";
      this.DetailsAndOptions_DataBand.Sort = new string[0];
      this.DetailsAndOptions_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.DetailsAndOptions_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.DriveSystemMotorOptionNameText = new Stimulsoft.Report.Components.StiText();
      this.DriveSystemMotorOptionNameText.CanGrow = true;
      // The name cell spans 0 to 4.2 within one 8.5-wide column. Positions here are relative to
      // the column, not to the full band.
      this.DriveSystemMotorOptionNameText.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 4.2, 0.4);
      this.DriveSystemMotorOptionNameText.ComponentStyle = "LeftCellStyle";
      this.DriveSystemMotorOptionNameText.GrowToHeight = true;
      this.DriveSystemMotorOptionNameText.Guid = "7346441070b74afabb9d5b6ef8d4558e";
      this.DriveSystemMotorOptionNameText.Name = "DriveSystemMotorOptionNameText";
      this.DriveSystemMotorOptionNameText.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.DriveSystemMotorOptionNameText__GetValue);
      // These two cells use Typographic text quality, while the HTML-enabled cells in this method
      // use Wysiwyg. Neither of these two allows HTML tags.
      this.DriveSystemMotorOptionNameText.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Typographic;
      this.DriveSystemMotorOptionNameText.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.DriveSystemMotorOptionNameText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.DriveSystemMotorOptionNameText.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.DriveSystemMotorOptionNameText.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
      this.DriveSystemMotorOptionNameText.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.DriveSystemMotorOptionNameText.Indicator = null;
      this.DriveSystemMotorOptionNameText.Interaction = null;
      // Margins are 2 left, 4 right, 2 top and 2 bottom. This is more padding than the single left
      // margin used by other cells, which gives wrapped option text some room on all sides.
      this.DriveSystemMotorOptionNameText.Margins = new Stimulsoft.Report.Components.StiMargins(2, 4, 2, 2);
      this.DriveSystemMotorOptionNameText.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.DriveSystemMotorOptionNameText.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.DriveSystemMotorOptionValueText = new Stimulsoft.Report.Components.StiText();
      this.DriveSystemMotorOptionValueText.CanGrow = true;
      // Spans 4.2 to 8.5, because 4.2 + 4.3 = 8.5. Name and value together fill exactly one column
      // width, so widening either cell pushes the pair into the column gap.
      this.DriveSystemMotorOptionValueText.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.2, 0D, 4.3, 0.4);
      this.DriveSystemMotorOptionValueText.ComponentStyle = "RightCellStyle";
      this.DriveSystemMotorOptionValueText.GrowToHeight = true;
      this.DriveSystemMotorOptionValueText.Guid = "21eb7a89d5d3407b98c80a537053b6da";
      this.DriveSystemMotorOptionValueText.Name = "DriveSystemMotorOptionValueText";
      this.DriveSystemMotorOptionValueText.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.DriveSystemMotorOptionValueText__GetValue);
      this.DriveSystemMotorOptionValueText.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Typographic;
      this.DriveSystemMotorOptionValueText.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.DriveSystemMotorOptionValueText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      // Same top and left tinted border as the other value cells. In a two-column layout the left
      // border also marks the split between label and value inside each column.
      this.DriveSystemMotorOptionValueText.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.DriveSystemMotorOptionValueText.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.DriveSystemMotorOptionValueText.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.DriveSystemMotorOptionValueText.Indicator = null;
      this.DriveSystemMotorOptionValueText.Interaction = null;
      this.DriveSystemMotorOptionValueText.Margins = new Stimulsoft.Report.Components.StiMargins(2, 4, 2, 2);
      this.DriveSystemMotorOptionValueText.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.DriveSystemMotorOptionValueText.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      // This ends the inner options band, then its panel, then the outer container band, in
      // inside-out order.
      this.DetailsAndOptions_DataBand.DataSourceName = null;
      this.DetailsAndOptions_DataBand.Interaction = null;
      this.DetailsAndOptions_Panel.Interaction = null;
      this.DetailsAndOptionsContainer_DataBand.DataSourceName = null;
      this.DetailsAndOptionsContainer_DataBand.Interaction = null;
      this.DimensioningBlock_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      this.DimensioningBlock_HeaderBand.CanShrink = true;
      // Starts at y 28.3, a 0.8 gap after the details container ends at 27.5. CanShrink lets the
      // band give up its space if the title text shrinks.
      this.DimensioningBlock_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 28.3D, 17.8, 0.6);
      this.DimensioningBlock_HeaderBand.Name = "DimensioningBlock_HeaderBand";
      this.DimensioningBlock_HeaderBand.PrintOnAllPages = false;
      this.DimensioningBlock_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.DimensioningBlock_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.DimensioningBlockHeader_Text = new Stimulsoft.Report.Components.StiText();
      // CanBreak, CanGrow and CanShrink together let this title change height or split, instead of
      // keeping the fixed 0.4 design size.
      this.DimensioningBlockHeader_Text.CanBreak = true;
      this.DimensioningBlockHeader_Text.CanGrow = true;
      this.DimensioningBlockHeader_Text.CanShrink = true;
      this.DimensioningBlockHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 17.8, 0.4);
      this.DimensioningBlockHeader_Text.ComponentStyle = "GrayHeaderStyle";
      // Bottom docking pins the title to the lower edge of its 0.6 band. Its 0.2 y offset is a
      // design-time value, and the docking decides the final placement.
      this.DimensioningBlockHeader_Text.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Bottom;
      this.DimensioningBlockHeader_Text.GrowToHeight = true;
      this.DimensioningBlockHeader_Text.Guid = "ca1df7b1c233435286c526a64a41a85e";
      this.DimensioningBlockHeader_Text.Name = "DimensioningBlockHeader_Text";
      this.DimensioningBlockHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.DimensioningBlockHeader_Text__GetValue);
      this.DimensioningBlockHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.DimensioningBlockHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.DimensioningBlockHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.DimensioningBlockHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))));
      this.DimensioningBlockHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
      this.DimensioningBlockHeader_Text.Indicator = null;
      this.DimensioningBlockHeader_Text.Interaction = null;
      this.DimensioningBlockHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.DimensioningBlockHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
      this.DimensioningBlockHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.DimensioningBlock_HeaderBand.Interaction = null;
      // Chart, operation points and utilization tables all sit in one data band, so each item of
      // the bound business object gets a full dimensioning block. At y 29.7, it starts 0.8 below
      // the dimensioning header, which ends at 28.9.
      this.ChartMotorAndGearBox_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      this.ChartMotorAndGearBox_DataBand.BusinessObjectGuid = "c8eb6ff22b00444dacbb68cf1bf4270b";
      this.ChartMotorAndGearBox_DataBand.CanBreak = true;
      this.ChartMotorAndGearBox_DataBand.CanShrink = true;
      // The design height of 21 is only a starting size. CanBreak and CanShrink let the block
      // split across pages or shrink when a section such as the chart is empty.
      this.ChartMotorAndGearBox_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 29.7D, 17.8, 21D);
      this.ChartMotorAndGearBox_DataBand.Name = "ChartMotorAndGearBox_DataBand";
      this.ChartMotorAndGearBox_DataBand.Sort = new string[0];
      this.ChartMotorAndGearBox_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.ChartMotorAndGearBox_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.ChartMotorAndGearBox_Panel = new Stimulsoft.Report.Components.StiPanel();
      this.ChartMotorAndGearBox_Panel.CanBreak = true;
      this.ChartMotorAndGearBox_Panel.CanGrow = true;
      this.ChartMotorAndGearBox_Panel.CanShrink = true;
      this.ChartMotorAndGearBox_Panel.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 17.8, 21D);
      // Fill docking makes the panel match the data band. The sub-bands created below use
      // coordinates relative to this panel.
      this.ChartMotorAndGearBox_Panel.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Fill;
      this.ChartMotorAndGearBox_Panel.Name = "ChartMotorAndGearBox_Panel";
      this.ChartMotorAndGearBox_Panel.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.ChartMotorAndGearBox_Panel.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.ChartData_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      this.ChartData_HeaderBand.CanBreak = true;
      this.ChartData_HeaderBand.CanShrink = true;
      // A 9-high band at y 0.4 gives the chart image most of the block's first part. It ends at
      // 9.4, leaving 0.8 before the operation-points header at 10.2.
      this.ChartData_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 17.8, 9D);
      // ChartData_HeaderBand_Conditions is subscribed to BeforePrint, so it runs each time just
      // before this band is printed, while its properties can still be changed for that print
      // pass.
      this.ChartData_HeaderBand.BeforePrint += new System.EventHandler(this.ChartData_HeaderBand_Conditions);
      // KeepHeaderTogether false lets this large header print without being tied to the next band
      // on the same page.
      this.ChartData_HeaderBand.KeepHeaderTogether = false;
      this.ChartData_HeaderBand.Name = "ChartData_HeaderBand";
      this.ChartData_HeaderBand.PrintOnAllPages = false;
      this.ChartData_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.ChartData_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.ChartData_Image = new Stimulsoft.Report.Components.StiImage();
      // With AspectRatio and Stretch both on, the picture is scaled to fit the component while
      // keeping its proportions, instead of being drawn at its own pixel size or distorted.
      this.ChartData_Image.AspectRatio = true;
      this.ChartData_Image.CanShrink = true;
      // Starts at y 0.2 and is 8.8 high, so 0.2 + 8.8 = 9 ends exactly at the bottom of the 9-high
      // band. Bottom docking keeps it against the band's lower edge.
      this.ChartData_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 17.8, 8.8);
      // The picture is read from this column path on the bound business object when the report
      // renders. If a property on the path is renamed, the image comes out blank instead of
      // causing an error here.
      this.ChartData_Image.DataColumn = "MotorOrDriveSystemDevicePropertiesData.ChartData.Chart";
      this.ChartData_Image.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Bottom;
      this.ChartData_Image.Guid = "6efe5cae04994ea4b243d02db414ad55";
      // Right alignment pushes a narrower scaled image against the right edge of the 17.8-wide
      // area, leaving any spare width on the left.
      this.ChartData_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
      this.ChartData_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
      this.ChartData_Image.Name = "ChartData_Image";
      this.ChartData_Image.Stretch = true;
      this.ChartData_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.ChartData_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      // No image is embedded, so the chart is always taken from the bound column and never from
      // stored bytes.
      this.ChartData_Image.ImageBytes = null;
      this.ChartData_Image.Interaction = null;
      this.ChartData_HeaderBand.Interaction = null;
      this.OperationPoints_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      this.OperationPoints_HeaderBand.CanBreak = true;
      // At y 10.2 and 0.6 high, this header ends at 10.8. Its data band starts at 11.6, after a
      // further 0.8 gap.
      this.OperationPoints_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 10.2D, 17.8, 0.6);
      this.OperationPoints_HeaderBand.Guid = "fd265376e6f44e9487d782266f8031d5";
      this.OperationPoints_HeaderBand.KeepHeaderTogether = false;
      // The light caption text follows the same pattern as the other sub-table headers, including
      // the 0.2 top gap and a handler-supplied caption.
      this.OperationPoints_HeaderBand.Name = "OperationPoints_HeaderBand";
      this.OperationPoints_HeaderBand.PrintOnAllPages = false;
      this.OperationPoints_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.OperationPoints_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.OperationPointsHeader_Text = new Stimulsoft.Report.Components.StiText();
      this.OperationPointsHeader_Text.CanGrow = true;
      this.OperationPointsHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 17.8, 0.4);
      this.OperationPointsHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
      this.OperationPointsHeader_Text.GrowToHeight = true;
      this.OperationPointsHeader_Text.Name = "OperationPointsHeader_Text";
      this.OperationPointsHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.OperationPointsHeader_Text__GetValue);
      this.OperationPointsHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.OperationPointsHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.OperationPointsHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.OperationPointsHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
      this.OperationPointsHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.OperationPointsHeader_Text.Indicator = null;
      this.OperationPointsHeader_Text.Interaction = null;
      this.OperationPointsHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.OperationPointsHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.OperationPointsHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.OperationPoints_HeaderBand.Interaction = null;
      this.OperationPoints_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      // Rows come from the business object identified by this Guid. The cell image paths below
      // point into a DataRows collection under MotorOperationPoints, so each printed row is one
      // operation point.
      this.OperationPoints_DataBand.BusinessObjectGuid = "b04557afa36e40afbd5a278457c63c47";
      this.OperationPoints_DataBand.CanBreak = true;
      this.OperationPoints_DataBand.CanShrink = true;
      // One 0.4-high row per operation point at y 11.6, ending at 12.0. That leaves 0.8 before the
      // motor and gearbox band at 12.8.
      this.OperationPoints_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 11.6D, 17.8, 0.4);
      this.OperationPoints_DataBand.Guid = "afedfff124474c59a7ff9d3d8849fd0e";
      this.OperationPoints_DataBand.Name = "OperationPoints_DataBand";
      this.OperationPoints_DataBand.Sort = new string[0];
      this.OperationPoints_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.OperationPoints_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.OperationPointLegendSysmbol_Image = new Stimulsoft.Report.Components.StiImage();
      // A 0.4 square at the start of each row for the point's legend symbol. The cells to its
      // right start at x 0.4.
      this.OperationPointLegendSysmbol_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 0.4, 0.4);
      // Reads the symbol picture from the LegendSymbol field of each operation-point row,
      // presumably so rows can be matched to markers in the chart above.
      this.OperationPointLegendSysmbol_Image.DataColumn = "MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.DataRows.LegendSymbol";
      this.OperationPointLegendSysmbol_Image.GrowToHeight = true;
      this.OperationPointLegendSysmbol_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
      this.OperationPointLegendSysmbol_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
      // MultipleFactor scales the drawn image. At 0.7 the legend symbol is drawn larger than the
      // status icons, which use 0.45.
      this.OperationPointLegendSysmbol_Image.MultipleFactor = 0.7D;
      this.OperationPointLegendSysmbol_Image.Name = "OperationPointLegendSysmbol_Image";
      this.OperationPointLegendSysmbol_Image.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.OperationPointLegendSysmbol_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.OperationPointLegendSysmbol_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.OperationPointLegendSysmbol_Image.ImageBytes = null;
      this.OperationPointLegendSysmbol_Image.Interaction = null;
      // Margins of 2 on every side keep the picture off the tinted cell borders.
      this.OperationPointLegendSysmbol_Image.Margins = new Stimulsoft.Report.Components.StiMargins(2, 2, 2, 2);
      this.OperationPointName_Text = new Stimulsoft.Report.Components.StiText();
      this.OperationPointName_Text.AllowHtmlTags = true;
      this.OperationPointName_Text.CanGrow = true;
      // Spans 0.4 to 4.6 because 0.4 + 4.2 = 4.6, ending where the status image begins.
      this.OperationPointName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0.4, 0D, 4.2, 0.4);
      this.OperationPointName_Text.ComponentStyle = "LeftCellStyle";
      this.OperationPointName_Text.GrowToHeight = true;
      this.OperationPointName_Text.Guid = "8fc4331c0a764b0f8d32a9e5b3c0dfdc";
      this.OperationPointName_Text.Name = "OperationPointName_Text";
      this.OperationPointName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.OperationPointName_Text__GetValue);
      this.OperationPointName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
      this.OperationPointName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.OperationPointName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.OperationPointName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.OperationPointName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
      this.OperationPointName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.OperationPointName_Text.Indicator = null;
      this.OperationPointName_Text.Interaction = null;
      this.OperationPointName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.OperationPointName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.OperationPointName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      // Columns are placed by x position, not by the order they are created here. Across the row
      // they run: legend 0 to 0.4, name to 4.6, status to 5, utilization to 7.4, speed to 9.8,
      // required torque to 13.8, and available torque to 17.8.
      this.OperationPointSpeed_Text = new Stimulsoft.Report.Components.StiText();
      this.OperationPointSpeed_Text.CanGrow = true;
      // 7.4 + 2.4 = 9.8, where the required-torque cell begins.
      this.OperationPointSpeed_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(7.4, 0D, 2.4, 0.4);
      this.OperationPointSpeed_Text.ComponentStyle = "RightCellStyle";
      this.OperationPointSpeed_Text.GrowToHeight = true;
      this.OperationPointSpeed_Text.Guid = "d225c168d8b145308058079ae804a567";
      this.OperationPointSpeed_Text.Name = "OperationPointSpeed_Text";
      this.OperationPointSpeed_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.OperationPointSpeed_Text__GetValue);
      this.OperationPointSpeed_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.OperationPointSpeed_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.OperationPointSpeed_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.OperationPointSpeed_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.OperationPointSpeed_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.OperationPointSpeed_Text.Indicator = null;
      this.OperationPointSpeed_Text.Interaction = null;
      this.OperationPointSpeed_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.OperationPointSpeed_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.OperationPointSpeed_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.OperationPointRequiredTorque_Text = new Stimulsoft.Report.Components.StiText();
      this.OperationPointRequiredTorque_Text.CanGrow = true;
      // Spans 9.8 to 13.8 with width 4, matching the available-torque cell next to it.
      this.OperationPointRequiredTorque_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(9.8, 0D, 4, 0.4);
      this.OperationPointRequiredTorque_Text.ComponentStyle = "RightCellStyle";
      this.OperationPointRequiredTorque_Text.GrowToHeight = true;
      this.OperationPointRequiredTorque_Text.Guid = "daf9ab8207444bff8459ba0fbf80d166";
      this.OperationPointRequiredTorque_Text.Name = "OperationPointRequiredTorque_Text";
      this.OperationPointRequiredTorque_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.OperationPointRequiredTorque_Text__GetValue);
      this.OperationPointRequiredTorque_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.OperationPointRequiredTorque_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.OperationPointRequiredTorque_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.OperationPointRequiredTorque_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.OperationPointRequiredTorque_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.OperationPointRequiredTorque_Text.Indicator = null;
      this.OperationPointRequiredTorque_Text.Interaction = null;
      this.OperationPointRequiredTorque_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.OperationPointRequiredTorque_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.OperationPointRequiredTorque_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.OperationPointUtilization_Text = new Stimulsoft.Report.Components.StiText();
      // This is the only value-style cell in the row that allows HTML tags, so its handler may
      // return formatted text, for example emphasis on a percentage.
      this.OperationPointUtilization_Text.AllowHtmlTags = true;
      this.OperationPointUtilization_Text.CanGrow = true;
      // Placed at x 5, directly after the status image at 4.6 to 5.0, even though it is created
      // after the torque cells. It is 2.4 wide, ending at 7.4.
      this.OperationPointUtilization_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(5D, 0D, 2.4, 0.4);
      this.OperationPointUtilization_Text.ComponentStyle = "RightCellStyle";
      this.OperationPointUtilization_Text.GrowToHeight = true;
      this.OperationPointUtilization_Text.Guid = "27e4d13c1d9e4a9cb59e0545aef40a8c";
      this.OperationPointUtilization_Text.Name = "OperationPointUtilization_Text";
      this.OperationPointUtilization_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.OperationPointUtilization_Text__GetValue);
      this.OperationPointUtilization_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
      this.OperationPointUtilization_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.OperationPointUtilization_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.OperationPointUtilization_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.OperationPointUtilization_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.OperationPointUtilization_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.OperationPointUtilization_Text.Indicator = null;
      this.OperationPointUtilization_Text.Interaction = null;
      this.OperationPointUtilization_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.OperationPointUtilization_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.OperationPointUtilization_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.OperationPointStatus_Image = new Stimulsoft.Report.Components.StiImage();
      this.OperationPointStatus_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0D, 0.4, 0.4);
      // Each row's status picture comes from its State field, so the image shows whatever bitmap
      // the data provides for that point.
      this.OperationPointStatus_Image.DataColumn = "MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.DataRows.State";
      this.OperationPointStatus_Image.GrowToHeight = true;
      this.OperationPointStatus_Image.Guid = "d65ceeca161144b69d67be48bb6fd3bb";
      this.OperationPointStatus_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
      this.OperationPointStatus_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
      // 0.45 scales the status icon down to fit the 0.4 cell alongside the 2-unit margins. The
      // motor, gearbox and brake status icons use the same factor.
      this.OperationPointStatus_Image.MultipleFactor = 0.45D;
      this.OperationPointStatus_Image.Name = "OperationPointStatus_Image";
      this.OperationPointStatus_Image.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.OperationPointStatus_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.OperationPointStatus_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.OperationPointStatus_Image.ImageBytes = null;
      this.OperationPointStatus_Image.Interaction = null;
      this.OperationPointStatus_Image.Margins = new Stimulsoft.Report.Components.StiMargins(2, 2, 2, 2);
      this.TextOperationPointAvailable_Torque = new Stimulsoft.Report.Components.StiText();
      this.TextOperationPointAvailable_Torque.CanGrow = true;
      // 13.8 + 4 = 17.8, so this last cell ends exactly at the row's right edge.
      this.TextOperationPointAvailable_Torque.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(13.8, 0D, 4, 0.4);
      this.TextOperationPointAvailable_Torque.ComponentStyle = "RightCellStyle";
      this.TextOperationPointAvailable_Torque.GrowToHeight = true;
      this.TextOperationPointAvailable_Torque.Guid = "f88f43b6b9be475e91d9124f0db0874f";
      this.TextOperationPointAvailable_Torque.Name = "TextOperationPointAvailable_Torque";
      this.TextOperationPointAvailable_Torque.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TextOperationPointAvailable_Torque__GetValue);
      // Expression type, unlike the Formula type on its neighbours in this row, while its content
      // still comes from a GetValue handler.
      this.TextOperationPointAvailable_Torque.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
      this.TextOperationPointAvailable_Torque.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.TextOperationPointAvailable_Torque.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.TextOperationPointAvailable_Torque.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.TextOperationPointAvailable_Torque.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.TextOperationPointAvailable_Torque.Indicator = null;
      this.TextOperationPointAvailable_Torque.Interaction = null;
      this.TextOperationPointAvailable_Torque.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.TextOperationPointAvailable_Torque.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.TextOperationPointAvailable_Torque.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      // DataRelationName is cleared too, so the rows are not filtered through a master-detail
      // relation; they come straight from the business object binding.
      this.OperationPoints_DataBand.DataRelationName = null;
      this.OperationPoints_DataBand.DataSourceName = null;
      this.OperationPoints_DataBand.Interaction = null;
      this.MotorAndGearBox_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      this.MotorAndGearBox_DataBand.CanBreak = true;
      this.MotorAndGearBox_DataBand.CanShrink = true;
      // At y 12.8 this band holds two side-by-side panels, each 7.8 high.
      this.MotorAndGearBox_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 12.8D, 17.8, 7.8);
      // This band has no BusinessObjectGuid. CountData 1 makes it print exactly once per
      // dimensioning block, serving as a single-pass container for the two columns.
      this.MotorAndGearBox_DataBand.CountData = 1;
      this.MotorAndGearBox_DataBand.Name = "MotorAndGearBox_DataBand";
      this.MotorAndGearBox_DataBand.Sort = new string[0];
      this.MotorAndGearBox_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorAndGearBox_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorAndGearBoxLeftColumn_Panel = new Stimulsoft.Report.Components.StiPanel();
      this.MotorAndGearBoxLeftColumn_Panel.CanBreak = true;
      this.MotorAndGearBoxLeftColumn_Panel.CanGrow = true;
      this.MotorAndGearBoxLeftColumn_Panel.CanShrink = true;
      // The left column spans 0 to 9.8 and the right panel starts at 10.2, leaving a 0.4 gutter
      // between the columns.
      this.MotorAndGearBoxLeftColumn_Panel.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 9.8, 7.8);
      // GrowToHeight stretches the left column to the band height, so when the right column grows
      // taller both columns still end at the same line.
      this.MotorAndGearBoxLeftColumn_Panel.GrowToHeight = true;
      this.MotorAndGearBoxLeftColumn_Panel.Guid = "ac9048555b3f4267a993485e04ab2461";
      this.MotorAndGearBoxLeftColumn_Panel.Name = "MotorAndGearBoxLeftColumn_Panel";
      this.MotorAndGearBoxLeftColumn_Panel.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorAndGearBoxLeftColumn_Panel.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorUtilization_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      // Bands in this panel sit at y 0.4, 1.8, 3, 4.4, 5.6 and 7. That gives, in order, motor
      // header and rows, gearbox header and rows, and then brake header and rows.
      this.MotorUtilization_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 9.8, 0.6);
      this.MotorUtilization_HeaderBand.Guid = "7cef2992fb6a42fdb426e235907f67ce";
      this.MotorUtilization_HeaderBand.Name = "MotorUtilization_HeaderBand";
      this.MotorUtilization_HeaderBand.PrintOnAllPages = false;
      this.MotorUtilization_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorUtilization_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorUtilizationHeader_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorUtilizationHeader_Text.CanGrow = true;
      this.MotorUtilizationHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 9.8, 0.4);
      this.MotorUtilizationHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
      this.MotorUtilizationHeader_Text.GrowToHeight = true;
      this.MotorUtilizationHeader_Text.Guid = "3066e78d0d6447aaa348412c852802b9";
      this.MotorUtilizationHeader_Text.Name = "MotorUtilizationHeader_Text";
      this.MotorUtilizationHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorUtilizationHeader_Text__GetValue);
      this.MotorUtilizationHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorUtilizationHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorUtilizationHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.MotorUtilizationHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
      this.MotorUtilizationHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorUtilizationHeader_Text.Indicator = null;
      this.MotorUtilizationHeader_Text.Interaction = null;
      this.MotorUtilizationHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorUtilizationHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorUtilizationHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorUtilization_HeaderBand.Interaction = null;
      this.MotorUtilization_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      // Bound to its own business object. Its rows come from a MotorUtilization DataRows
      // collection, judging by the image column path below.
      this.MotorUtilization_DataBand.BusinessObjectGuid = "5b4b3306e3744ac49a624a02f4aaa297";
      this.MotorUtilization_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 1.8D, 9.8, 0.4);
      this.MotorUtilization_DataBand.Guid = "627e380b55a74e4990314deb6e2cb110";
      this.MotorUtilization_DataBand.Name = "MotorUtilization_DataBand";
      this.MotorUtilization_DataBand.Sort = new string[0];
      this.MotorUtilization_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorUtilization_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorUtilizationName_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorUtilizationName_Text.AllowHtmlTags = true;
      this.MotorUtilizationName_Text.CanGrow = true;
      // The name cell spans 0 to 4.6. In every utilization row the status icon occupies 4.6 to
      // 5.0.
      this.MotorUtilizationName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 4.6, 0.4);
      this.MotorUtilizationName_Text.ComponentStyle = "LeftCellStyle";
      this.MotorUtilizationName_Text.GrowToHeight = true;
      this.MotorUtilizationName_Text.Guid = "d9ff229c355f405c95c0427785d32a72";
      this.MotorUtilizationName_Text.Name = "MotorUtilizationName_Text";
      this.MotorUtilizationName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorUtilizationName_Text__GetValue);
      this.MotorUtilizationName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
      this.MotorUtilizationName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorUtilizationName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorUtilizationName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.MotorUtilizationName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
      this.MotorUtilizationName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorUtilizationName_Text.Indicator = null;
      this.MotorUtilizationName_Text.Interaction = null;
      this.MotorUtilizationName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorUtilizationName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorUtilizationName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorUtilizationRequired_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorUtilizationRequired_Text.CanGrow = true;
      // The required value spans 5 to 7.6 because 5 + 2.6 = 7.6, right where the available value
      // starts.
      this.MotorUtilizationRequired_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(5D, 0D, 2.6, 0.4);
      this.MotorUtilizationRequired_Text.ComponentStyle = "RightCellStyle";
      this.MotorUtilizationRequired_Text.GrowToHeight = true;
      this.MotorUtilizationRequired_Text.Guid = "4e99f012b1d54903a483927e452a33a6";
      this.MotorUtilizationRequired_Text.Name = "MotorUtilizationRequired_Text";
      this.MotorUtilizationRequired_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorUtilizationRequired_Text__GetValue);
      this.MotorUtilizationRequired_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorUtilizationRequired_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorUtilizationRequired_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorUtilizationRequired_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorUtilizationRequired_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorUtilizationRequired_Text.Indicator = null;
      this.MotorUtilizationRequired_Text.Interaction = null;
      this.MotorUtilizationRequired_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorUtilizationRequired_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorUtilizationRequired_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorUtilizationAvailable_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorUtilizationAvailable_Text.CanGrow = true;
      // 7.6 + 2.2 = 9.8, so the available column closes the row at the panel's right edge.
      this.MotorUtilizationAvailable_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(7.6, 0D, 2.2, 0.4);
      this.MotorUtilizationAvailable_Text.ComponentStyle = "RightCellStyle";
      this.MotorUtilizationAvailable_Text.GrowToHeight = true;
      this.MotorUtilizationAvailable_Text.Guid = "1bbba8bfe10941a5b9db62206b7c4f0a";
      this.MotorUtilizationAvailable_Text.Name = "MotorUtilizationAvailable_Text";
      this.MotorUtilizationAvailable_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorUtilizationAvailable_Text__GetValue);
      this.MotorUtilizationAvailable_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorUtilizationAvailable_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorUtilizationAvailable_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorUtilizationAvailable_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorUtilizationAvailable_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorUtilizationAvailable_Text.Indicator = null;
      this.MotorUtilizationAvailable_Text.Interaction = null;
      this.MotorUtilizationAvailable_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorUtilizationAvailable_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorUtilizationAvailable_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorUtilizationStatus_Image = new Stimulsoft.Report.Components.StiImage();
      this.MotorUtilizationStatus_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0D, 0.4, 0.4);
      // Each motor utilization row takes its status picture from the StatusIcon field.
      this.MotorUtilizationStatus_Image.DataColumn = "MotorOrDriveSystemDevicePropertiesData.MotorUtilization.DataRows.StatusIcon";
      this.MotorUtilizationStatus_Image.GrowToHeight = true;
      this.MotorUtilizationStatus_Image.Guid = "154f362c84a044b98767557c24cfee01";
      this.MotorUtilizationStatus_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
      this.MotorUtilizationStatus_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
      this.MotorUtilizationStatus_Image.MultipleFactor = 0.45D;
      this.MotorUtilizationStatus_Image.Name = "MotorUtilizationStatus_Image";
      this.MotorUtilizationStatus_Image.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorUtilizationStatus_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorUtilizationStatus_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorUtilizationStatus_Image.ImageBytes = null;
      this.MotorUtilizationStatus_Image.Interaction = null;
      this.MotorUtilizationStatus_Image.Margins = new Stimulsoft.Report.Components.StiMargins(2, 2, 2, 2);
      // Both relation and source names are null, so these rows are bound only through
      // BusinessObjectGuid.
      this.MotorUtilization_DataBand.DataRelationName = null;
      this.MotorUtilization_DataBand.DataSourceName = null;
      this.MotorUtilization_DataBand.Interaction = null;
      this.GearBoxUtilization_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      // At y 3, 0.8 below the motor rows that end at 2.2, the gearbox table follows the same
      // header-plus-rows pattern.
      this.GearBoxUtilization_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 3D, 9.8, 0.6);
      this.GearBoxUtilization_HeaderBand.Guid = "16d28cbf0d2b4bdaa750ee67d06a70f5";
      this.GearBoxUtilization_HeaderBand.Name = "GearBoxUtilization_HeaderBand";
      this.GearBoxUtilization_HeaderBand.PrintOnAllPages = false;
      this.GearBoxUtilization_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.GearBoxUtilization_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.GearBoxUtilizationHeader_Text = new Stimulsoft.Report.Components.StiText();
      this.GearBoxUtilizationHeader_Text.CanGrow = true;
      this.GearBoxUtilizationHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 9.8, 0.4);
      this.GearBoxUtilizationHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
      this.GearBoxUtilizationHeader_Text.GrowToHeight = true;
      this.GearBoxUtilizationHeader_Text.Guid = "45fbfd3529c744bab6151bb4d2c03c54";
      this.GearBoxUtilizationHeader_Text.Name = "GearBoxUtilizationHeader_Text";
      this.GearBoxUtilizationHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.GearBoxUtilizationHeader_Text__GetValue);
      this.GearBoxUtilizationHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.GearBoxUtilizationHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.GearBoxUtilizationHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.GearBoxUtilizationHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
      this.GearBoxUtilizationHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.GearBoxUtilizationHeader_Text.Indicator = null;
      this.GearBoxUtilizationHeader_Text.Interaction = null;
      this.GearBoxUtilizationHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.GearBoxUtilizationHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.GearBoxUtilizationHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.GearBoxUtilization_HeaderBand.Interaction = null;
      this.GearBoxUtilization_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      this.GearBoxUtilization_DataBand.BusinessObjectGuid = "17fa8a0b2b97473a9f5e2763056b118c";
      // Rows at y 4.4, 0.8 below the header that ends at 3.6.
      this.GearBoxUtilization_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 4.4D, 9.8, 0.4);
      this.GearBoxUtilization_DataBand.Guid = "fab31dcf5ef047db9faf3a31f4b74b28";
      this.GearBoxUtilization_DataBand.Name = "GearBoxUtilization_DataBand";
      this.GearBoxUtilization_DataBand.Sort = new string[0];
      this.GearBoxUtilization_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.GearBoxUtilization_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.GearBoxUtilizationName_Text = new Stimulsoft.Report.Components.StiText();
      this.GearBoxUtilizationName_Text.AllowHtmlTags = true;
      this.GearBoxUtilizationName_Text.CanGrow = true;
      // The gearbox utilization row reuses the motor row's column split: 0 to 4.6, 4.6 to 5, 5 to
      // 7.6 and 7.6 to 9.8.
      this.GearBoxUtilizationName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 4.6, 0.4);
      this.GearBoxUtilizationName_Text.ComponentStyle = "LeftCellStyle";
      this.GearBoxUtilizationName_Text.GrowToHeight = true;
      this.GearBoxUtilizationName_Text.Guid = "d6459481bff048d1937a575ccc0c6061";
      this.GearBoxUtilizationName_Text.Name = "GearBoxUtilizationName_Text";
      this.GearBoxUtilizationName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.GearBoxUtilizationName_Text__GetValue);
      this.GearBoxUtilizationName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
      this.GearBoxUtilizationName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.GearBoxUtilizationName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.GearBoxUtilizationName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.GearBoxUtilizationName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
      this.GearBoxUtilizationName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.GearBoxUtilizationName_Text.Indicator = null;
      this.GearBoxUtilizationName_Text.Interaction = null;
      this.GearBoxUtilizationName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.GearBoxUtilizationName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.GearBoxUtilizationName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.GearBoxUtilizationRequired_Text = new Stimulsoft.Report.Components.StiText();
      this.GearBoxUtilizationRequired_Text.CanGrow = true;
      this.GearBoxUtilizationRequired_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(5D, 0D, 2.6, 0.4);
      this.GearBoxUtilizationRequired_Text.ComponentStyle = "RightCellStyle";
      this.GearBoxUtilizationRequired_Text.GrowToHeight = true;
      this.GearBoxUtilizationRequired_Text.Guid = "2ab4e1d8d8b145f88d53c92c01dfce00";
      this.GearBoxUtilizationRequired_Text.Name = "GearBoxUtilizationRequired_Text";
      this.GearBoxUtilizationRequired_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.GearBoxUtilizationRequired_Text__GetValue);
      this.GearBoxUtilizationRequired_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.GearBoxUtilizationRequired_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.GearBoxUtilizationRequired_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.GearBoxUtilizationRequired_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.GearBoxUtilizationRequired_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.GearBoxUtilizationRequired_Text.Indicator = null;
      this.GearBoxUtilizationRequired_Text.Interaction = null;
      this.GearBoxUtilizationRequired_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.GearBoxUtilizationRequired_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.GearBoxUtilizationRequired_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.GearBoxUtilizationAvailable_Text = new Stimulsoft.Report.Components.StiText();
      this.GearBoxUtilizationAvailable_Text.CanGrow = true;
      this.GearBoxUtilizationAvailable_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(7.6, 0D, 2.2, 0.4);
      this.GearBoxUtilizationAvailable_Text.ComponentStyle = "RightCellStyle";
      this.GearBoxUtilizationAvailable_Text.GrowToHeight = true;
      this.GearBoxUtilizationAvailable_Text.Guid = "d341ed5e1d51491facda9c163cf978cf";
      this.GearBoxUtilizationAvailable_Text.Name = "GearBoxUtilizationAvailable_Text";
      this.GearBoxUtilizationAvailable_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.GearBoxUtilizationAvailable_Text__GetValue);
      this.GearBoxUtilizationAvailable_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.GearBoxUtilizationAvailable_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.GearBoxUtilizationAvailable_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.GearBoxUtilizationAvailable_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.GearBoxUtilizationAvailable_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.GearBoxUtilizationAvailable_Text.Indicator = null;
      this.GearBoxUtilizationAvailable_Text.Interaction = null;
      this.GearBoxUtilizationAvailable_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.GearBoxUtilizationAvailable_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.GearBoxUtilizationAvailable_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.GearBoxUtilizationStatus_Image = new Stimulsoft.Report.Components.StiImage();
      this.GearBoxUtilizationStatus_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0D, 0.4, 0.4);
      // Same field name as the motor table, but read from the GearBoxUtilization collection.
      this.GearBoxUtilizationStatus_Image.DataColumn = "MotorOrDriveSystemDevicePropertiesData.GearBoxUtilization.DataRows.StatusIcon";
      this.GearBoxUtilizationStatus_Image.GrowToHeight = true;
      this.GearBoxUtilizationStatus_Image.Guid = "ced2e00d20bd4c0c8e96ac816343f93b";
      this.GearBoxUtilizationStatus_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
      this.GearBoxUtilizationStatus_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
      this.GearBoxUtilizationStatus_Image.MultipleFactor = 0.45D;
      this.GearBoxUtilizationStatus_Image.Name = "GearBoxUtilizationStatus_Image";
      // ShiftMode None stops this image from moving down when components above it grow or shrink.
      // It is the only image in this method with this setting; the others keep the default.
      this.GearBoxUtilizationStatus_Image.ShiftMode = Stimulsoft.Report.Components.StiShiftMode.None;
      this.GearBoxUtilizationStatus_Image.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.GearBoxUtilizationStatus_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.GearBoxUtilizationStatus_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.GearBoxUtilizationStatus_Image.ImageBytes = null;
      this.GearBoxUtilizationStatus_Image.Interaction = null;
      this.GearBoxUtilizationStatus_Image.Margins = new Stimulsoft.Report.Components.StiMargins(2, 2, 2, 2);
      this.GearBoxUtilization_DataBand.DataRelationName = null;
      this.GearBoxUtilization_DataBand.DataSourceName = null;
      this.GearBoxUtilization_DataBand.Interaction = null;
      this.MotorBrakeUtilization_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      // At y 5.6, 0.8 below the gearbox rows that end at 4.8.
      this.MotorBrakeUtilization_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 5.6D, 9.8, 0.6);
      this.MotorBrakeUtilization_HeaderBand.Guid = "26a39e15ea414d9e95dc84eed9b8e51b";
      this.MotorBrakeUtilization_HeaderBand.Name = "MotorBrakeUtilization_HeaderBand";
      this.MotorBrakeUtilization_HeaderBand.PrintOnAllPages = false;
      this.MotorBrakeUtilization_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorBrakeUtilization_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorBrakeUtilizationHeader_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorBrakeUtilizationHeader_Text.CanGrow = true;
      this.MotorBrakeUtilizationHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 9.8, 0.4);
      this.MotorBrakeUtilizationHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
      this.MotorBrakeUtilizationHeader_Text.GrowToHeight = true;
      this.MotorBrakeUtilizationHeader_Text.Guid = "b8dbea253ce7417fa2a23e7ddaf781e8";
      this.MotorBrakeUtilizationHeader_Text.Name = "MotorBrakeUtilizationHeader_Text";
      this.MotorBrakeUtilizationHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorBrakeUtilizationHeader_Text__GetValue);
      this.MotorBrakeUtilizationHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorBrakeUtilizationHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorBrakeUtilizationHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.MotorBrakeUtilizationHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
      this.MotorBrakeUtilizationHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorBrakeUtilizationHeader_Text.Indicator = null;
      this.MotorBrakeUtilizationHeader_Text.Interaction = null;
      this.MotorBrakeUtilizationHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorBrakeUtilizationHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorBrakeUtilizationHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorBrakeUtilization_HeaderBand.Interaction = null;
      this.MotorBrakeUtilization_DataBand = new Stimulsoft.Report.Components.StiDataBand();
      this.MotorBrakeUtilization_DataBand.BusinessObjectGuid = "4ba1006a72f54156bec4dbf0a6dc88a2";
      // Rows at y 7 and 0.4 high end at 7.4, inside the 7.8-high left column.
      this.MotorBrakeUtilization_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 7D, 9.8, 0.4);
      this.MotorBrakeUtilization_DataBand.Guid = "8ede87db55f34340aa9fb02a61bfe5a3";
      this.MotorBrakeUtilization_DataBand.Name = "MotorBrakeUtilization_DataBand";
      this.MotorBrakeUtilization_DataBand.Sort = new string[0];
      this.MotorBrakeUtilization_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorBrakeUtilization_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorBrakeUtilizationName_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorBrakeUtilizationName_Text.AllowHtmlTags = true;
      this.MotorBrakeUtilizationName_Text.CanGrow = true;
      this.MotorBrakeUtilizationName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 4.6, 0.4);
      this.MotorBrakeUtilizationName_Text.ComponentStyle = "LeftCellStyle";
      this.MotorBrakeUtilizationName_Text.GrowToHeight = true;
      this.MotorBrakeUtilizationName_Text.Guid = "39aa29c63f0f480fb27a31d0e541e0a9";
      this.MotorBrakeUtilizationName_Text.Name = "MotorBrakeUtilizationName_Text";
      this.MotorBrakeUtilizationName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorBrakeUtilizationName_Text__GetValue);
      this.MotorBrakeUtilizationName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
      this.MotorBrakeUtilizationName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorBrakeUtilizationName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorBrakeUtilizationName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
      this.MotorBrakeUtilizationName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
      this.MotorBrakeUtilizationName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorBrakeUtilizationName_Text.Indicator = null;
      this.MotorBrakeUtilizationName_Text.Interaction = null;
      this.MotorBrakeUtilizationName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorBrakeUtilizationName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorBrakeUtilizationName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorBrakeUtilizationRequired_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorBrakeUtilizationRequired_Text.CanGrow = true;
      this.MotorBrakeUtilizationRequired_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(5D, 0D, 2.6, 0.4);
      this.MotorBrakeUtilizationRequired_Text.ComponentStyle = "RightCellStyle";
      this.MotorBrakeUtilizationRequired_Text.GrowToHeight = true;
      this.MotorBrakeUtilizationRequired_Text.Guid = "324ccb183dcb42d79dfccd0f0400fe89";
      this.MotorBrakeUtilizationRequired_Text.Name = "MotorBrakeUtilizationRequired_Text";
      this.MotorBrakeUtilizationRequired_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorBrakeUtilizationRequired_Text__GetValue);
      this.MotorBrakeUtilizationRequired_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorBrakeUtilizationRequired_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorBrakeUtilizationRequired_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorBrakeUtilizationRequired_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorBrakeUtilizationRequired_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorBrakeUtilizationRequired_Text.Indicator = null;
      this.MotorBrakeUtilizationRequired_Text.Interaction = null;
      this.MotorBrakeUtilizationRequired_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorBrakeUtilizationRequired_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorBrakeUtilizationRequired_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorBrakeUtilizationAvailable_Text = new Stimulsoft.Report.Components.StiText();
      this.MotorBrakeUtilizationAvailable_Text.CanGrow = true;
      this.MotorBrakeUtilizationAvailable_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(7.6, 0D, 2.2, 0.4);
      this.MotorBrakeUtilizationAvailable_Text.ComponentStyle = "RightCellStyle";
      this.MotorBrakeUtilizationAvailable_Text.GrowToHeight = true;
      this.MotorBrakeUtilizationAvailable_Text.Guid = "8c34074cb2f34447997d48b5cc3969b4";
      this.MotorBrakeUtilizationAvailable_Text.Name = "MotorBrakeUtilizationAvailable_Text";
      this.MotorBrakeUtilizationAvailable_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorBrakeUtilizationAvailable_Text__GetValue);
      this.MotorBrakeUtilizationAvailable_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Formula;
      this.MotorBrakeUtilizationAvailable_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorBrakeUtilizationAvailable_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorBrakeUtilizationAvailable_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorBrakeUtilizationAvailable_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
      this.MotorBrakeUtilizationAvailable_Text.Indicator = null;
      this.MotorBrakeUtilizationAvailable_Text.Interaction = null;
      this.MotorBrakeUtilizationAvailable_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
      this.MotorBrakeUtilizationAvailable_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
      this.MotorBrakeUtilizationAvailable_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
      this.MotorBrakeUtilizationStatus_Image = new Stimulsoft.Report.Components.StiImage();
      this.MotorBrakeUtilizationStatus_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0D, 0.4, 0.4);
      // Brake status pictures come from the MechanicalBrakeUtilization collection, which differs
      // from the brake naming used for the bands and cells.
      this.MotorBrakeUtilizationStatus_Image.DataColumn = "MotorOrDriveSystemDevicePropertiesData.MechanicalBrakeUtilization.DataRows.StatusIcon";
      this.MotorBrakeUtilizationStatus_Image.GrowToHeight = true;
      this.MotorBrakeUtilizationStatus_Image.Guid = "f81912f3814d41719fdaf8eda90fd11d";
      this.MotorBrakeUtilizationStatus_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
      this.MotorBrakeUtilizationStatus_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
      this.MotorBrakeUtilizationStatus_Image.MultipleFactor = 0.45D;
      this.MotorBrakeUtilizationStatus_Image.Name = "MotorBrakeUtilizationStatus_Image";
      this.MotorBrakeUtilizationStatus_Image.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
      this.MotorBrakeUtilizationStatus_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorBrakeUtilizationStatus_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorBrakeUtilizationStatus_Image.ImageBytes = null;
      this.MotorBrakeUtilizationStatus_Image.Interaction = null;
      this.MotorBrakeUtilizationStatus_Image.Margins = new Stimulsoft.Report.Components.StiMargins(2, 2, 2, 2);
      // This finishes the brake band. The left column panel is closed on the next line.
      this.MotorBrakeUtilization_DataBand.DataRelationName = null;
      this.MotorBrakeUtilization_DataBand.DataSourceName = null;
      this.MotorBrakeUtilization_DataBand.Interaction = null;
      this.MotorAndGearBoxLeftColumn_Panel.Interaction = null;
      this.MotorAndGearBoxRightColumn_Panel = new Stimulsoft.Report.Components.StiPanel();
      this.MotorAndGearBoxRightColumn_Panel.CanBreak = true;
      this.MotorAndGearBoxRightColumn_Panel.CanGrow = true;
      this.MotorAndGearBoxRightColumn_Panel.CanShrink = true;
      // Starts at x 10.2 and is 7.6 wide, so 10.2 + 7.6 = 17.8 and the column ends at the right
      // edge.
      this.MotorAndGearBoxRightColumn_Panel.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(10.2, 0D, 7.6, 7.8);
      // Right docking keeps this column against the right edge of the band whatever its design x,
      // and GrowToHeight lets it match the left column's final height.
      this.MotorAndGearBoxRightColumn_Panel.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Right;
      this.MotorAndGearBoxRightColumn_Panel.GrowToHeight = true;
      this.MotorAndGearBoxRightColumn_Panel.Guid = "a2812f7fa4824f6c85f947f31734729f";
      this.MotorAndGearBoxRightColumn_Panel.Name = "MotorAndGearBoxRightColumn_Panel";
      this.MotorAndGearBoxRightColumn_Panel.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorAndGearBoxRightColumn_Panel.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      this.MotorCurrents_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
      // This first band in the right column is at y 0.4 and 7.6 wide, the column's full width.
      this.MotorCurrents_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 7.6, 0.6);
      this.MotorCurrents_HeaderBand.Name = "MotorCurrents_HeaderBand";
      this.MotorCurrents_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
      this.MotorCurrents_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
      // At this point only the object exists. Any code that reads or positions
      // MotorCurrentsHeader_Text has to run after InitializeComponent2 returns.
      this.MotorCurrentsHeader_Text = new Stimulsoft.Report.Components.StiText();
    }
  }
}
