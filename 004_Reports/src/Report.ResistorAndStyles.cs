/*
 * Configures, in code, the Page2 tables for motor currents, speed, inertia and the braking
 * resistor, then defines the report's named styles and links components to their page and
 * containers. Each table follows one pattern: a header band holds a header text, and a data band
 * bound to a business object by GUID holds name, symbol and value cells. Those cells get their
 * text from GetValue handlers at render time. Cells sit in columns by X coordinate, and the widths
 * must add up to the band or panel width. Each cell copies the border, brush and font of a style
 * whose Name matches its ComponentStyle string. The closing section sets Page and Parent for each
 * component, and the Parent is what places it in the layout tree.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
namespace Reports
{
    /// <summary>
    /// Отчет.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Создание компонентов отчета.
        /// </summary>
        public void InitializeComponent3()
        {
            
            
            //
            // MotorCurrentsHeader_Text
            // 
            this.MotorCurrentsHeader_Text.CanGrow = true;
            // The header text starts 0.2 below the band top and is 0.4 tall, so it ends at 0.6,
            // the full height of a header band. This leaves a 0.2 gap above each table header.
            // Keep both numbers in step if the band height changes.
            this.MotorCurrentsHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.2, 7.6, 0.4);
            // The border, brush and font set below are the same values as the
            // StoneLightHeaderStyle definition further down. Change them together so that the
            // component and the named style agree.
            this.MotorCurrentsHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
            // GrowToHeight stretches the header text down to the bottom of its band. If the band
            // ends up taller than 0.6, the filled header still reaches the band's lower edge
            // instead of leaving a strip of empty band below it.
            this.MotorCurrentsHeader_Text.GrowToHeight = true;
            // The Name string repeats the field name, so code that finds the component by name
            // sees the same identifier as code that uses the field. If the component is renamed,
            // rename both together.
            this.MotorCurrentsHeader_Text.Name = "MotorCurrentsHeader_Text";
            // The text is supplied by this handler at render time. The Expression type below is
            // what makes the engine call it rather than print static text.
            this.MotorCurrentsHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorCurrentsHeader_Text__GetValue);
            this.MotorCurrentsHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            // Centring the text vertically in the 0.4-high box keeps single-line headers visually
            // centred. StoneLightHeaderStyle also centres vertically and allows its alignment to
            // be used, so the style and this setting agree.
            this.MotorCurrentsHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The border is drawn in the same colour as the fill. On a filled header it shows as a
            // 2-wide rim of the same tone, not as a contrasting line.
            this.MotorCurrentsHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The fill uses the same colour as the 2-wide border. Together they make the header
            // read as one solid block with no visible outline.
            this.MotorCurrentsHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // The header uses the same 8-point regular font as the cells below it. Headers differ
            // from cells by their fill colour, not by text weight or size.
            this.MotorCurrentsHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            // Setting Indicator to null means no conditional indicator icon is drawn inside the
            // header text. The cell shows only the text that its GetValue handler supplies.
            this.MotorCurrentsHeader_Text.Indicator = null;
            // A null Interaction leaves the header without interactive settings such as drill-down
            // or bookmarks, so it is a static label in the rendered output.
            this.MotorCurrentsHeader_Text.Interaction = null;
            // The 2-unit left margin keeps the text off the left edge of the cell. Every text cell
            // in these tables uses the same inset, so the columns line up.
            this.MotorCurrentsHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            // Black text on the header tint. This matches the TextBrush of StoneLightHeaderStyle,
            // so the component and the style do not disagree if the style is reapplied.
            this.MotorCurrentsHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            // The arguments turn right-to-left and line limiting off, word wrap on, the angle to
            // 0, the hotkey prefix off and trimming off. With wrap on and CanGrow on, a header too
            // long for 7.6 wraps onto a second line and the box grows, rather than cutting the
            // text.
            this.MotorCurrentsHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // MotorCurrents_HeaderBand
            // 
            this.MotorCurrents_HeaderBand.Interaction = null;
            //
            // MotorCurrents_DataBand
            // 
            this.MotorCurrents_DataBand = new Stimulsoft.Report.Components.StiDataBand();
            // The band is bound through this business object. The DataSourceName is set to null
            // further down, so this GUID is the only binding; changing it rebinds the rows.
            this.MotorCurrents_DataBand.BusinessObjectGuid = "fd37beba2cfd4dee9ef9c2bbf8a53984";
            // The band is 7.6 wide and 0.4 high, which is exactly the combined footprint of its
            // name and value cells. Rows with no wrapped text print 0.4 high.
            this.MotorCurrents_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1.8, 7.6, 0.4);
            this.MotorCurrents_DataBand.Name = "MotorCurrents_DataBand";
            // An empty sort list means rows print in the order the business object supplies them.
            this.MotorCurrents_DataBand.Sort = new string[0];
            // The band draws no border on any side. The width of 1 and the black colour are unused
            // while the sides are None. All row lines come from the cell borders.
            this.MotorCurrents_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // The band is transparent, so the only visible backgrounds are the tinted name cells.
            // The value cells are transparent too.
            this.MotorCurrents_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // MotorCurrentsName_Text
            // 
            this.MotorCurrentsName_Text = new Stimulsoft.Report.Components.StiText();
            // CanGrow lets the name cell grow taller than 0.4 when its text wraps. Word wrap is
            // switched on in the TextOptions below.
            this.MotorCurrentsName_Text.CanGrow = true;
            // The name cell is 4.6 wide and the value cell starts at 4.6 and is 3 wide. Together
            // they make 7.6, the full band width; keep the sum at 7.6 when resizing either one.
            this.MotorCurrentsName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 4.6, 0.4);
            // LeftCellStyle is the name of the style defined further down with the same border,
            // tint and font. Changing that style without changing these explicit values leaves the
            // two out of step.
            this.MotorCurrentsName_Text.ComponentStyle = "LeftCellStyle";
            // GrowToHeight makes the name cell follow the tallest cell in the row. For example, if
            // the value wraps to 0.8 high, the name cell also becomes 0.8, so the tint fills the
            // whole row instead of stopping at 0.4.
            this.MotorCurrentsName_Text.GrowToHeight = true;
            // The Guid is a fixed identifier for this component. It is not derived from anything
            // else in this method and is left unchanged when other properties are edited.
            this.MotorCurrentsName_Text.Guid = "5c19a094a9f644f69b7a6f13fba9849f";
            this.MotorCurrentsName_Text.Name = "MotorCurrentsName_Text";
            // The handler supplies the name text for each row the band prints. It runs once per
            // row while the band iterates its business object.
            this.MotorCurrentsName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorCurrentsName_Text__GetValue);
            this.MotorCurrentsName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.MotorCurrentsName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Name cells have only a white bottom border over a tinted fill. When rows are stacked
            // this draws a thin white line between them.
            this.MotorCurrentsName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The name cell tint is the same colour that the value cells use for their top and
            // left borders. This is why the row lines and the name column read as one colour.
            this.MotorCurrentsName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.MotorCurrentsName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.MotorCurrentsName_Text.Indicator = null;
            this.MotorCurrentsName_Text.Interaction = null;
            // A 2-unit left inset with no right, top or bottom inset. The cell is centred
            // vertically, so only the left edge needs the extra space.
            this.MotorCurrentsName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.MotorCurrentsName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.MotorCurrentsName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // MotorCurrentsValue_Text
            // 
            this.MotorCurrentsValue_Text = new Stimulsoft.Report.Components.StiText();
            // The value cell can also grow. If it wraps, GrowToHeight on the name cell makes both
            // cells match in height.
            this.MotorCurrentsValue_Text.CanGrow = true;
            // The value cell starts where the name cell ends: 0 + 4.6 = 4.6, and 4.6 + 3 = 7.6,
            // the band's right edge. There is no gap or overlap between the two cells.
            this.MotorCurrentsValue_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0, 3, 0.4);
            // RightCellStyle holds the same top-and-left tint borders and transparent fill set
            // explicitly below.
            this.MotorCurrentsValue_Text.ComponentStyle = "RightCellStyle";
            this.MotorCurrentsValue_Text.GrowToHeight = true;
            this.MotorCurrentsValue_Text.Guid = "2f458fda90c44affb6484a79b4a83e44";
            this.MotorCurrentsValue_Text.Name = "MotorCurrentsValue_Text";
            // This handler supplies the value text for the same row the name handler fills, so
            // each printed row pairs one name with one value.
            this.MotorCurrentsValue_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.MotorCurrentsValue_Text__GetValue);
            this.MotorCurrentsValue_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.MotorCurrentsValue_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Value cells draw top and left borders in the name-cell tint on a transparent fill.
            // The left edge separates the value from the name, and the top edges form the row
            // lines.
            this.MotorCurrentsValue_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // The value cell has a transparent fill. The page background shows through, and only
            // the tinted top and left lines mark its edges.
            this.MotorCurrentsValue_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.MotorCurrentsValue_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.MotorCurrentsValue_Text.Indicator = null;
            this.MotorCurrentsValue_Text.Interaction = null;
            this.MotorCurrentsValue_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.MotorCurrentsValue_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.MotorCurrentsValue_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // MotorCurrents_DataBand
            // 
            this.MotorCurrents_DataBand.DataSourceName = null;
            // After the data source fields are cleared, the band's interaction is also cleared.
            // This is the last setting applied to this band in this method.
            this.MotorCurrents_DataBand.Interaction = null;
            //
            // Speed_HeaderBand
            // 
            this.Speed_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
            // The header band is 0.6 tall: 0.2 of spacing plus the 0.4 header text it holds.
            this.Speed_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 3, 7.6, 0.6);
            // The header band has its own fixed Guid, separate from the Guid of the text it
            // contains.
            this.Speed_HeaderBand.Guid = "327019cf537c48dbb9eff310d1142bf3";
            this.Speed_HeaderBand.Name = "Speed_HeaderBand";
            // With PrintOnAllPages off, this header prints only where the table starts and does
            // not repeat when rows continue on a new page.
            this.Speed_HeaderBand.PrintOnAllPages = false;
            // The band has no border sides, so the line width and colour here do not show. The
            // header look comes entirely from the header text's fill.
            this.Speed_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // A transparent band fill leaves the 0.2 strip above the header text empty. This is
            // the visible gap between tables.
            this.Speed_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // SpeedHeader_Text
            // 
            this.SpeedHeader_Text = new Stimulsoft.Report.Components.StiText();
            this.SpeedHeader_Text.CanGrow = true;
            this.SpeedHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.2, 7.6, 0.4);
            this.SpeedHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
            this.SpeedHeader_Text.GrowToHeight = true;
            this.SpeedHeader_Text.Guid = "6bb0f8f968774d65ae2a2186cbca46c5";
            this.SpeedHeader_Text.Name = "SpeedHeader_Text";
            // The speed header text comes from its own handler, so each table can show a different
            // title while sharing every layout value.
            this.SpeedHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.SpeedHeader_Text__GetValue);
            this.SpeedHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.SpeedHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The final true argument marks this border as topmost, so it is drawn over
            // neighbouring components. The drop-shadow flag is false, so the shadow size of 4 and
            // the black shadow brush have no effect.
            this.SpeedHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.SpeedHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.SpeedHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.SpeedHeader_Text.Indicator = null;
            this.SpeedHeader_Text.Interaction = null;
            this.SpeedHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.SpeedHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.SpeedHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // Speed_HeaderBand
            // 
            this.Speed_HeaderBand.Interaction = null;
            //
            // Speed_DataBand
            // 
            this.Speed_DataBand = new Stimulsoft.Report.Components.StiDataBand();
            // The speed rows come from a different business object than the motor currents. Each
            // table's GUID points to its own row set.
            this.Speed_DataBand.BusinessObjectGuid = "852c9f1c122b4bbebc4053ebbca344ea";
            // The band coordinates only order the bands in the designer. At render time each band
            // is placed after the previous one, so these absolute Y values do not fix page
            // positions.
            this.Speed_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 4.4, 7.6, 0.4);
            this.Speed_DataBand.Guid = "e3a761fa23f344aaaddae3da5a96c2a1";
            this.Speed_DataBand.Name = "Speed_DataBand";
            // The empty sort list keeps the speed rows in the order the business object supplies
            // them, as with the other tables.
            this.Speed_DataBand.Sort = new string[0];
            this.Speed_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Speed_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // SpeedValue_Text
            // 
            this.SpeedValue_Text = new Stimulsoft.Report.Components.StiText();
            this.SpeedValue_Text.CanGrow = true;
            // The value cell is declared before the name cell here. The X coordinates, not the
            // declaration order, decide where each cell sits: name at 0 to 4.6, value at 4.6 to
            // 7.6.
            this.SpeedValue_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0, 3, 0.4);
            // The value cell uses RightCellStyle, the same as the motor-currents value cell. Both
            // tables therefore share identical value columns.
            this.SpeedValue_Text.ComponentStyle = "RightCellStyle";
            this.SpeedValue_Text.GrowToHeight = true;
            this.SpeedValue_Text.Guid = "e815b44c1b714595aae8dd34908c8102";
            this.SpeedValue_Text.Name = "SpeedValue_Text";
            // The speed value handler fills the right column for each speed row.
            this.SpeedValue_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.SpeedValue_Text__GetValue);
            this.SpeedValue_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.SpeedValue_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.SpeedValue_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.SpeedValue_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.SpeedValue_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.SpeedValue_Text.Indicator = null;
            this.SpeedValue_Text.Interaction = null;
            this.SpeedValue_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.SpeedValue_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.SpeedValue_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // SpeedName_Text
            // 
            this.SpeedName_Text = new Stimulsoft.Report.Components.StiText();
            this.SpeedName_Text.CanGrow = true;
            this.SpeedName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 4.6, 0.4);
            this.SpeedName_Text.ComponentStyle = "LeftCellStyle";
            this.SpeedName_Text.GrowToHeight = true;
            this.SpeedName_Text.Guid = "cca914d1e8dd4e459eee861e64fd5eae";
            this.SpeedName_Text.Name = "SpeedName_Text";
            // The speed name handler fills the left column for the same row as SpeedValue_Text.
            this.SpeedName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.SpeedName_Text__GetValue);
            this.SpeedName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.SpeedName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The white bottom border is topmost, so it stays visible over the tint of the row
            // below. Without that flag the next row's fill could cover the divider.
            this.SpeedName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.SpeedName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.SpeedName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.SpeedName_Text.Indicator = null;
            this.SpeedName_Text.Interaction = null;
            this.SpeedName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.SpeedName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.SpeedName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // Speed_DataBand
            // 
            this.Speed_DataBand.DataRelationName = null;
            // The data source name is cleared, so this band's rows come only through its
            // business-object GUID.
            this.Speed_DataBand.DataSourceName = null;
            this.Speed_DataBand.Interaction = null;
            //
            // Inertia_HeaderBand
            // 
            this.Inertia_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
            this.Inertia_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 5.6, 7.6, 0.6);
            this.Inertia_HeaderBand.Guid = "395692c6e70e4b51b438ec7d36d1a8a4";
            this.Inertia_HeaderBand.Name = "Inertia_HeaderBand";
            // As with the speed table, the inertia header prints once at the start of the table
            // and is not repeated on following pages.
            this.Inertia_HeaderBand.PrintOnAllPages = false;
            this.Inertia_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Inertia_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // InertiaHeader_Text
            // 
            this.InertiaHeader_Text = new Stimulsoft.Report.Components.StiText();
            this.InertiaHeader_Text.CanGrow = true;
            this.InertiaHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.2, 7.6, 0.4);
            this.InertiaHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
            this.InertiaHeader_Text.GrowToHeight = true;
            this.InertiaHeader_Text.Guid = "2743925252bb46678c07b169fab78e3b";
            this.InertiaHeader_Text.Name = "InertiaHeader_Text";
            // A dedicated handler supplies the inertia table title.
            this.InertiaHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.InertiaHeader_Text__GetValue);
            this.InertiaHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.InertiaHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.InertiaHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.InertiaHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.InertiaHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.InertiaHeader_Text.Indicator = null;
            this.InertiaHeader_Text.Interaction = null;
            this.InertiaHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.InertiaHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.InertiaHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // Inertia_HeaderBand
            // 
            this.Inertia_HeaderBand.Interaction = null;
            //
            // Inertia_DataBand
            // 
            this.Inertia_DataBand = new Stimulsoft.Report.Components.StiDataBand();
            // The inertia rows are bound through their own business-object GUID, separate from the
            // speed and motor-currents rows.
            this.Inertia_DataBand.BusinessObjectGuid = "ef42cf1222f045a5b71a54473264158f";
            this.Inertia_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 7, 7.6, 0.4);
            this.Inertia_DataBand.Guid = "b2798476637b4ddcaf20144530479976";
            this.Inertia_DataBand.Name = "Inertia_DataBand";
            this.Inertia_DataBand.Sort = new string[0];
            this.Inertia_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Inertia_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // InertiaName_Text
            // 
            this.InertiaName_Text = new Stimulsoft.Report.Components.StiText();
            // AllowHtmlTags makes the engine read markup in the value, for example sub- or
            // superscripts in quantity names. Plain text containing angle brackets would be read
            // as tags.
            this.InertiaName_Text.AllowHtmlTags = true;
            // Because the name cell can grow and wraps its text, long quantity names push the row
            // taller rather than being clipped.
            this.InertiaName_Text.CanGrow = true;
            // The inertia rows have three columns: name 3.4, symbol 1.2 starting at 3.4, and value
            // 3 starting at 4.6. 3.4 + 1.2 + 3 = 7.6 matches the band width.
            this.InertiaName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 3.4, 0.4);
            this.InertiaName_Text.ComponentStyle = "LeftCellStyle";
            this.InertiaName_Text.GrowToHeight = true;
            this.InertiaName_Text.Guid = "6ce6613d3cfe4c7082d386a4879d120f";
            this.InertiaName_Text.Name = "InertiaName_Text";
            // The name handler runs per inertia row. Because AllowHtmlTags is on, any markup it
            // returns is rendered rather than printed as text.
            this.InertiaName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.InertiaName_Text__GetValue);
            // Wysiwyg text quality is set on the HTML-enabled cells so that the measured layout
            // matches the printed output. Cells without HTML keep the default.
            this.InertiaName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
            this.InertiaName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.InertiaName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // Name and symbol cells both carry the topmost white bottom line, so the divider runs
            // unbroken across the 0 to 4.6 tinted block.
            this.InertiaName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.InertiaName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.InertiaName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.InertiaName_Text.Indicator = null;
            this.InertiaName_Text.Interaction = null;
            this.InertiaName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.InertiaName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.InertiaName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // InertiaValue_Text
            // 
            this.InertiaValue_Text = new Stimulsoft.Report.Components.StiText();
            this.InertiaValue_Text.CanGrow = true;
            this.InertiaValue_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0, 3, 0.4);
            this.InertiaValue_Text.ComponentStyle = "RightCellStyle";
            this.InertiaValue_Text.GrowToHeight = true;
            this.InertiaValue_Text.Guid = "e779a5d307754ab9a6b165d1db1160e9";
            this.InertiaValue_Text.Name = "InertiaValue_Text";
            // The value handler fills the right-hand column of each inertia row.
            this.InertiaValue_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.InertiaValue_Text__GetValue);
            this.InertiaValue_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.InertiaValue_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The top and left tint borders mark this cell's edges. The left edge at 4.6 is the
            // line between the symbol and value columns.
            this.InertiaValue_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.InertiaValue_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.InertiaValue_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.InertiaValue_Text.Indicator = null;
            this.InertiaValue_Text.Interaction = null;
            this.InertiaValue_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.InertiaValue_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.InertiaValue_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // InertiaSymbol_Text
            // 
            this.InertiaSymbol_Text = new Stimulsoft.Report.Components.StiText();
            // The symbol cell allows markup in the same way as the name cell, so its handler can
            // return formatted symbols.
            this.InertiaSymbol_Text.AllowHtmlTags = true;
            this.InertiaSymbol_Text.CanGrow = true;
            // The symbol cell uses LeftCellStyle like the name cell, so name and symbol read as
            // one tinted block next to the transparent value cell.
            this.InertiaSymbol_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(3.4, 0, 1.2, 0.4);
            this.InertiaSymbol_Text.ComponentStyle = "LeftCellStyle";
            this.InertiaSymbol_Text.GrowToHeight = true;
            this.InertiaSymbol_Text.Guid = "022bdc6d6e0b4185bcc14daff7003951";
            this.InertiaSymbol_Text.Name = "InertiaSymbol_Text";
            // The symbol handler supplies the symbol text for each inertia row, alongside the name
            // and value handlers for the same row.
            this.InertiaSymbol_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.InertiaSymbol_Text__GetValue);
            // The symbol cell also uses Wysiwyg text quality, matching the name cell, because both
            // render markup.
            this.InertiaSymbol_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
            this.InertiaSymbol_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.InertiaSymbol_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.InertiaSymbol_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.InertiaSymbol_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.InertiaSymbol_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.InertiaSymbol_Text.Indicator = null;
            this.InertiaSymbol_Text.Interaction = null;
            this.InertiaSymbol_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.InertiaSymbol_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.InertiaSymbol_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // Inertia_DataBand
            // 
            this.Inertia_DataBand.DataRelationName = null;
            this.Inertia_DataBand.DataSourceName = null;
            // Clearing interaction closes the inertia data band's setup.
            this.Inertia_DataBand.Interaction = null;
            //
            // MotorAndGearBoxRightColumn_Panel
            // 
            this.MotorAndGearBoxRightColumn_Panel.Interaction = null;
            //
            // MotorAndGearBox_DataBand
            // 
            this.MotorAndGearBox_DataBand.DataRelationName = null;
            this.MotorAndGearBox_DataBand.Interaction = null;
            //
            // ChartMotorAndGearBox_Panel
            // 
            this.ChartMotorAndGearBox_Panel.Interaction = null;
            //
            // ChartMotorAndGearBox_DataBand
            // 
            this.ChartMotorAndGearBox_DataBand.DataRelationName = null;
            // The chart band has neither a relation nor a data source name set here.
            this.ChartMotorAndGearBox_DataBand.DataSourceName = null;
            this.ChartMotorAndGearBox_DataBand.Interaction = null;
            //
            // BrakingResistor_DataBand
            // 
            this.BrakingResistor_DataBand = new Stimulsoft.Report.Components.StiDataBand();
            // CanBreak lets this container band split across a page boundary instead of moving
            // whole to the next page. It is 6.6 tall, which is large enough that forcing it to
            // stay whole could leave a large empty area.
            this.BrakingResistor_DataBand.CanBreak = true;
            // CanShrink lets the band lose height when its panels render shorter than 6.6, for
            // example when a table has few rows.
            this.BrakingResistor_DataBand.CanShrink = true;
            // The braking resistor block is 17.8 wide: a 9.8 left column, a 0.4 gap from 9.8 to
            // 10.2, and a 7.6 right column ending at 17.8.
            this.BrakingResistor_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 51.5, 17.8, 6.6);
            // The band's Name is what identifies it in the report. Its two child panels are docked
            // to its left and right edges.
            this.BrakingResistor_DataBand.Name = "BrakingResistor_DataBand";
            // The empty sort keeps the container's rows in supplied order. The content of the two
            // columns comes from the nested data bands.
            this.BrakingResistor_DataBand.Sort = new string[0];
            // The container draws no border, so the two columns appear as separate blocks with the
            // 0.4 gap between them.
            this.BrakingResistor_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistor_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorLeftColumn_Panel
            // 
            this.BrakingResistorLeftColumn_Panel = new Stimulsoft.Report.Components.StiPanel();
            // The column panel must also allow breaking, growing and shrinking. If it did not, the
            // band's CanBreak and CanShrink could not take effect on its content.
            this.BrakingResistorLeftColumn_Panel.CanBreak = true;
            // CanGrow lets the panel become taller than 6.6 when the utilization rows need more
            // space.
            this.BrakingResistorLeftColumn_Panel.CanGrow = true;
            // CanShrink lets the panel collapse below 6.6 when its content is shorter. Without it,
            // a short table would still reserve the full height.
            this.BrakingResistorLeftColumn_Panel.CanShrink = true;
            // The panel is 9.8 wide and the full 6.6 high. The utilization row cells must add up
            // to this 9.8 width.
            this.BrakingResistorLeftColumn_Panel.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 9.8, 6.6);
            // The left panel is docked left and the right panel is docked right. Because of this,
            // the 0.4 gap between them stays at the centre only while the band width equals the
            // sum of the two widths plus the gap.
            this.BrakingResistorLeftColumn_Panel.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Left;
            // The panel's Name is the identifier used when its children are parented to it.
            this.BrakingResistorLeftColumn_Panel.Name = "BrakingResistorLeftColumn_Panel";
            this.BrakingResistorLeftColumn_Panel.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorLeftColumn_Panel.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorUtilization_HeaderBand
            // 
            this.BrakingResistorUtilization_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
            // CanBreak lets the header band split at a page boundary along with the panel and
            // container that hold it.
            this.BrakingResistorUtilization_HeaderBand.CanBreak = true;
            // This header sits 0.4 down in the panel, and the right column's header uses the same
            // offset. This keeps the two table tops level.
            this.BrakingResistorUtilization_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 9.8, 0.6);
            this.BrakingResistorUtilization_HeaderBand.Name = "BrakingResistorUtilization_HeaderBand";
            // The utilization header prints only at the start of its table. Continuation pages
            // show rows without a repeated header.
            this.BrakingResistorUtilization_HeaderBand.PrintOnAllPages = false;
            this.BrakingResistorUtilization_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorUtilization_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorUtilisationHeader_Text
            // 
            this.BrakingResistorUtilisationHeader_Text = new Stimulsoft.Report.Components.StiText();
            // CanGrow lets a long utilization title wrap and push the header taller.
            this.BrakingResistorUtilisationHeader_Text.CanGrow = true;
            // The rectangle places the text 0.2 down and 0.4 high. Docking to the bottom keeps it
            // at that position even if the band height changes.
            this.BrakingResistorUtilisationHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.2, 9.8, 0.4);
            // Docking the header text to the bottom pins it to the lower edge of the 0.6 band,
            // giving the same 0.2 gap above as the undocked headers get from their Y of 0.2.
            this.BrakingResistorUtilisationHeader_Text.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Bottom;
            // GrowToHeight makes the text fill the band height available below its docked
            // position.
            this.BrakingResistorUtilisationHeader_Text.GrowToHeight = true;
            this.BrakingResistorUtilisationHeader_Text.Name = "BrakingResistorUtilisationHeader_Text";
            // A dedicated handler supplies the utilization table title.
            this.BrakingResistorUtilisationHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorUtilisationHeader_Text__GetValue);
            this.BrakingResistorUtilisationHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorUtilisationHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The pen style here is None, so no border line is drawn even though the width is 2
            // and a colour is set. The other section headers use a Solid pen.
            this.BrakingResistorUtilisationHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.None, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // The fill is still painted even though the border is not drawn, so the header shows
            // as a plain tinted bar with no 2-wide rim.
            this.BrakingResistorUtilisationHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // Same 8-point regular font as the other headers. Only the border treatment of this
            // header differs.
            this.BrakingResistorUtilisationHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorUtilisationHeader_Text.Indicator = null;
            this.BrakingResistorUtilisationHeader_Text.Interaction = null;
            // The same 2-unit left inset as every other cell, so the title starts in line with the
            // row names below it.
            this.BrakingResistorUtilisationHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorUtilisationHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorUtilisationHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorUtilization_HeaderBand
            // 
            this.BrakingResistorUtilization_HeaderBand.Interaction = null;
            //
            // BrakingResistorUtilization_DataBand
            // 
            this.BrakingResistorUtilization_DataBand = new Stimulsoft.Report.Components.StiDataBand();
            // The utilization rows are bound to their business object in the same way as the other
            // tables. The status icon column further down reads from this same row set.
            this.BrakingResistorUtilization_DataBand.BusinessObjectGuid = "dc6bb2a428fb40bc824a7fc3f7842953";
            // CanBreak on the data band lets a row split across a page boundary instead of moving
            // whole to the next page.
            this.BrakingResistorUtilization_DataBand.CanBreak = true;
            // CanShrink lets a row band lose height when its cells render shorter than 0.4.
            this.BrakingResistorUtilization_DataBand.CanShrink = true;
            // The row band is 9.8 wide, the full left panel width, at Y 1.8 inside the panel.
            this.BrakingResistorUtilization_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1.8, 9.8, 0.4);
            this.BrakingResistorUtilization_DataBand.Name = "BrakingResistorUtilization_DataBand";
            this.BrakingResistorUtilization_DataBand.Sort = new string[0];
            this.BrakingResistorUtilization_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorUtilization_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorUtilizationName_Text
            // 
            this.BrakingResistorUtilizationName_Text = new Stimulsoft.Report.Components.StiText();
            // Markup is allowed so that the name handler can return formatted quantity names, in
            // the same way as the inertia name cells.
            this.BrakingResistorUtilizationName_Text.AllowHtmlTags = true;
            this.BrakingResistorUtilizationName_Text.CanGrow = true;
            // The utilization row has four cells: name 0 to 4.6, icon 4.6 to 5.0, actual value 5.0
            // to 7.6, and limit 7.6 to 9.8. The widths add to 9.8, the left panel width.
            this.BrakingResistorUtilizationName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 4.6, 0.4);
            this.BrakingResistorUtilizationName_Text.ComponentStyle = "LeftCellStyle";
            this.BrakingResistorUtilizationName_Text.GrowToHeight = true;
            this.BrakingResistorUtilizationName_Text.Guid = "73fc9e07484d4079bb0e650292308057";
            this.BrakingResistorUtilizationName_Text.Name = "BrakingResistorUtilizationName_Text";
            // The name handler supplies the row label for each utilization row.
            this.BrakingResistorUtilizationName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorUtilizationName_Text__GetValue);
            // Wysiwyg text quality is paired with the markup setting, as on the other HTML-enabled
            // cells.
            this.BrakingResistorUtilizationName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
            this.BrakingResistorUtilizationName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorUtilizationName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The white topmost bottom border is the divider between consecutive utilization rows
            // in the name column.
            this.BrakingResistorUtilizationName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.BrakingResistorUtilizationName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.BrakingResistorUtilizationName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorUtilizationName_Text.Indicator = null;
            this.BrakingResistorUtilizationName_Text.Interaction = null;
            this.BrakingResistorUtilizationName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorUtilizationName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorUtilizationName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorUtilizationSymbol_Image
            // 
            this.BrakingResistorUtilizationSymbol_Image = new Stimulsoft.Report.Components.StiImage();
            // The icon occupies a 0.4 by 0.4 square from 4.6 to 5.0, the same height as one row.
            this.BrakingResistorUtilizationSymbol_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0, 0.4, 0.4);
            // The image path is one string split across two lines by concatenation. It must stay a
            // single valid column path once joined.
            this.BrakingResistorUtilizationSymbol_Image.DataColumn = "MotorOrDriveSystemDevicePropertiesData.BrakingResistorUtilization.DataRows.Statu" +
                "sIcon";
            // GrowToHeight stretches the icon cell to the row height. If the name wraps to 0.8,
            // the icon's borders still reach the bottom of the row.
            this.BrakingResistorUtilizationSymbol_Image.GrowToHeight = true;
            // The image component has its own fixed Guid, independent of the column path it reads.
            this.BrakingResistorUtilizationSymbol_Image.Guid = "79f7cecfc29146c2bcd01d14cd667409";
            // The icon is right-aligned, which pushes it against the actual-value cell next to it.
            this.BrakingResistorUtilizationSymbol_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
            this.BrakingResistorUtilizationSymbol_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            // MultipleFactor 0.45 scales the source image to 45% of its native size inside the
            // 0.4-wide cell.
            this.BrakingResistorUtilizationSymbol_Image.MultipleFactor = 0.45;
            // The image Name is its component identifier. Unlike the chart image, it has no report
            // resource tied to it.
            this.BrakingResistorUtilizationSymbol_Image.Name = "BrakingResistorUtilizationSymbol_Image";
            // The icon is centred vertically, so it stays in the middle of a row that has grown
            // taller.
            this.BrakingResistorUtilizationSymbol_Image.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // No ComponentStyle is set on the image, so these explicit top and left tint borders
            // are its only source of row and column lines. They match RightCellStyle.
            this.BrakingResistorUtilizationSymbol_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // A transparent fill keeps the icon cell the same colour as the value cells beside it.
            this.BrakingResistorUtilizationSymbol_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // ImageBytes is null because the picture for each row comes from the data column, not
            // from an embedded image.
            this.BrakingResistorUtilizationSymbol_Image.ImageBytes = null;
            // Interaction is cleared, so the icon has no interactive settings.
            this.BrakingResistorUtilizationSymbol_Image.Interaction = null;
            // The 2-unit margin on all sides keeps the icon clear of the top and left border lines
            // it shares with the value cells.
            this.BrakingResistorUtilizationSymbol_Image.Margins = new Stimulsoft.Report.Components.StiMargins(2, 2, 2, 2);
            //
            // BrakingResistorUtilizationActual_Text
            // 
            this.BrakingResistorUtilizationActual_Text = new Stimulsoft.Report.Components.StiText();
            this.BrakingResistorUtilizationActual_Text.CanGrow = true;
            // X 5 is the right edge of the icon: 4.6 + 0.4 = 5.0. Then 5.0 + 2.6 = 7.6, where the
            // limit column begins.
            this.BrakingResistorUtilizationActual_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(5, 0, 2.6, 0.4);
            // RightCellStyle gives this cell the tint top and left lines. Its left line is the
            // divider between the icon and the value.
            this.BrakingResistorUtilizationActual_Text.ComponentStyle = "RightCellStyle";
            this.BrakingResistorUtilizationActual_Text.GrowToHeight = true;
            this.BrakingResistorUtilizationActual_Text.Guid = "d28e72550a4d4d0c93a6f2f8bceb5a34";
            this.BrakingResistorUtilizationActual_Text.Name = "BrakingResistorUtilizationActual_Text";
            // The actual-value handler fills the actual utilization for each row.
            this.BrakingResistorUtilizationActual_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorUtilizationActual_Text__GetValue);
            this.BrakingResistorUtilizationActual_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorUtilizationActual_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.BrakingResistorUtilizationActual_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorUtilizationActual_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.BrakingResistorUtilizationActual_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorUtilizationActual_Text.Indicator = null;
            this.BrakingResistorUtilizationActual_Text.Interaction = null;
            this.BrakingResistorUtilizationActual_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorUtilizationActual_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorUtilizationActual_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorUtilizationLimit_Text
            // 
            this.BrakingResistorUtilizationLimit_Text = new Stimulsoft.Report.Components.StiText();
            this.BrakingResistorUtilizationLimit_Text.CanGrow = true;
            // The limit column is 2.2 wide, narrower than the 2.6 actual column. Its right edge at
            // 9.8 is the outer edge of the left panel.
            this.BrakingResistorUtilizationLimit_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(7.6, 0, 2.2, 0.4);
            this.BrakingResistorUtilizationLimit_Text.ComponentStyle = "RightCellStyle";
            this.BrakingResistorUtilizationLimit_Text.GrowToHeight = true;
            this.BrakingResistorUtilizationLimit_Text.Guid = "9e94b29dfd4a4dcea37f59c7ca106d8c";
            this.BrakingResistorUtilizationLimit_Text.Name = "BrakingResistorUtilizationLimit_Text";
            // The limit handler supplies the limit value for the same row as the actual value, so
            // each row pairs actual and limit.
            this.BrakingResistorUtilizationLimit_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorUtilizationLimit_Text__GetValue);
            this.BrakingResistorUtilizationLimit_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorUtilizationLimit_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The same top and left tint borders as the other value cells. The left line separates
            // the limit from the actual value.
            this.BrakingResistorUtilizationLimit_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorUtilizationLimit_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.BrakingResistorUtilizationLimit_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorUtilizationLimit_Text.Indicator = null;
            this.BrakingResistorUtilizationLimit_Text.Interaction = null;
            this.BrakingResistorUtilizationLimit_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorUtilizationLimit_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorUtilizationLimit_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorUtilization_DataBand
            // 
            this.BrakingResistorUtilization_DataBand.DataSourceName = null;
            // Interaction is cleared to finish the utilization data band.
            this.BrakingResistorUtilization_DataBand.Interaction = null;
            //
            // BrakingResistorLeftColumn_Panel
            // 
            this.BrakingResistorLeftColumn_Panel.Interaction = null;
            //
            // BrakingResistorRightColumn_Panel
            // 
            this.BrakingResistorRightColumn_Panel = new Stimulsoft.Report.Components.StiPanel();
            // The right panel allows breaking, growing and shrinking on the same terms as the left
            // panel, so both columns respond to page breaks in the same way.
            this.BrakingResistorRightColumn_Panel.CanBreak = true;
            this.BrakingResistorRightColumn_Panel.CanGrow = true;
            this.BrakingResistorRightColumn_Panel.CanShrink = true;
            // The right panel starts at 10.2, the left panel width of 9.8 plus the 0.4 gap, and
            // its width of 7.6 ends it at the band's 17.8 edge.
            this.BrakingResistorRightColumn_Panel.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(10.2, 0, 7.6, 6.6);
            // Docking right keeps the panel against the container's right edge. This mirrors the
            // left panel's left dock.
            this.BrakingResistorRightColumn_Panel.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Right;
            // The Name identifies the right panel as the parent of its header, data and footer
            // bands.
            this.BrakingResistorRightColumn_Panel.Name = "BrakingResistorRightColumn_Panel";
            this.BrakingResistorRightColumn_Panel.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorRightColumn_Panel.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorData_HeaderBand
            // 
            this.BrakingResistorData_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
            // CanBreak lets the right column's header split at a page boundary, matching the left
            // column.
            this.BrakingResistorData_HeaderBand.CanBreak = true;
            // At 7.6 wide, this header band spans the full right panel width.
            this.BrakingResistorData_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 7.6, 0.6);
            this.BrakingResistorData_HeaderBand.Name = "BrakingResistorData_HeaderBand";
            // The header prints once at the start of the table and does not repeat on later pages.
            this.BrakingResistorData_HeaderBand.PrintOnAllPages = false;
            this.BrakingResistorData_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorData_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorDataHeader_Text
            // 
            this.BrakingResistorDataHeader_Text = new Stimulsoft.Report.Components.StiText();
            this.BrakingResistorDataHeader_Text.CanGrow = true;
            this.BrakingResistorDataHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.2, 7.6, 0.4);
            // Bottom docking pins the text to the lower edge of the 0.6 band, leaving 0.2 free
            // above it, as in the utilization header.
            this.BrakingResistorDataHeader_Text.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Bottom;
            this.BrakingResistorDataHeader_Text.GrowToHeight = true;
            this.BrakingResistorDataHeader_Text.Name = "BrakingResistorDataHeader_Text";
            // A dedicated handler supplies the title of the braking-resistor data table.
            this.BrakingResistorDataHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorDataHeader_Text__GetValue);
            this.BrakingResistorDataHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorDataHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // This uses a None pen, the same as the utilization header, so the two headers in this
            // block match each other rather than the single-column tables above.
            this.BrakingResistorDataHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.None, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // The tinted fill is painted although the None pen hides the border.
            this.BrakingResistorDataHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.BrakingResistorDataHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorDataHeader_Text.Indicator = null;
            this.BrakingResistorDataHeader_Text.Interaction = null;
            this.BrakingResistorDataHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorDataHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorDataHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorData_HeaderBand
            // 
            this.BrakingResistorData_HeaderBand.Interaction = null;
            //
            // BrakingResistorData_DataBand
            // 
            this.BrakingResistorData_DataBand = new Stimulsoft.Report.Components.StiDataBand();
            // This GUID selects the business object whose rows this table prints. It is separate
            // from the utilization table's row set.
            this.BrakingResistorData_DataBand.BusinessObjectGuid = "2172a79bd550451cb1d6d9ed332dd03b";
            // Rows of this table may split across pages, in line with the panel and container
            // settings.
            this.BrakingResistorData_DataBand.CanBreak = true;
            // CanShrink lets a row lose height when its cells render shorter than 0.4.
            this.BrakingResistorData_DataBand.CanShrink = true;
            // The data band is at Y 1.8 inside the right panel, the same Y as the utilization data
            // band in the left panel, so the two tables start their rows level.
            this.BrakingResistorData_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1.8, 7.6, 0.4);
            this.BrakingResistorData_DataBand.Name = "BrakingResistorData_DataBand";
            this.BrakingResistorData_DataBand.Sort = new string[0];
            this.BrakingResistorData_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorData_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorDataValue_Text
            // 
            this.BrakingResistorDataValue_Text = new Stimulsoft.Report.Components.StiText();
            this.BrakingResistorDataValue_Text.CanGrow = true;
            this.BrakingResistorDataValue_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6, 0, 3, 0.4);
            this.BrakingResistorDataValue_Text.ComponentStyle = "RightCellStyle";
            this.BrakingResistorDataValue_Text.GrowToHeight = true;
            this.BrakingResistorDataValue_Text.Guid = "dec9c17363be41b7a799e44ef23c308a";
            this.BrakingResistorDataValue_Text.Name = "BrakingResistorDataValue_Text";
            // The value handler fills the value column of each braking-resistor row.
            this.BrakingResistorDataValue_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorDataValue_Text__GetValue);
            this.BrakingResistorDataValue_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorDataValue_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.BrakingResistorDataValue_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorDataValue_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.BrakingResistorDataValue_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorDataValue_Text.Indicator = null;
            this.BrakingResistorDataValue_Text.Interaction = null;
            this.BrakingResistorDataValue_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorDataValue_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorDataValue_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorDataSymbol_Text
            // 
            this.BrakingResistorDataSymbol_Text = new Stimulsoft.Report.Components.StiText();
            // Markup is allowed so that the symbol handler can return formatted symbols.
            this.BrakingResistorDataSymbol_Text.AllowHtmlTags = true;
            this.BrakingResistorDataSymbol_Text.CanGrow = true;
            // The symbol and name cells are declared after the value cell. Their X values, 3.4 and
            // 0, place them left of the value cell, which starts at 4.6.
            this.BrakingResistorDataSymbol_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(3.4, 0, 1.2, 0.4);
            this.BrakingResistorDataSymbol_Text.ComponentStyle = "LeftCellStyle";
            this.BrakingResistorDataSymbol_Text.GrowToHeight = true;
            this.BrakingResistorDataSymbol_Text.Guid = "6fa19fa92bda451287955880a7f63660";
            this.BrakingResistorDataSymbol_Text.Name = "BrakingResistorDataSymbol_Text";
            // The symbol handler supplies the symbol for each row.
            this.BrakingResistorDataSymbol_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorDataSymbol_Text__GetValue);
            this.BrakingResistorDataSymbol_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
            this.BrakingResistorDataSymbol_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorDataSymbol_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The white topmost bottom line continues the name column's row divider across the
            // symbol cell.
            this.BrakingResistorDataSymbol_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.BrakingResistorDataSymbol_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.BrakingResistorDataSymbol_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorDataSymbol_Text.Indicator = null;
            this.BrakingResistorDataSymbol_Text.Interaction = null;
            this.BrakingResistorDataSymbol_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorDataSymbol_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorDataSymbol_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorDataName_Text
            // 
            this.BrakingResistorDataName_Text = new Stimulsoft.Report.Components.StiText();
            // Markup in names is allowed here, as on the inertia name cell.
            this.BrakingResistorDataName_Text.AllowHtmlTags = true;
            this.BrakingResistorDataName_Text.CanGrow = true;
            this.BrakingResistorDataName_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 3.4, 0.4);
            this.BrakingResistorDataName_Text.ComponentStyle = "LeftCellStyle";
            this.BrakingResistorDataName_Text.GrowToHeight = true;
            this.BrakingResistorDataName_Text.Guid = "794257ab88f648128c180872231a4911";
            this.BrakingResistorDataName_Text.Name = "BrakingResistorDataName_Text";
            // The name handler supplies the row label for each braking-resistor row.
            this.BrakingResistorDataName_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.BrakingResistorDataName_Text__GetValue);
            // Wysiwyg quality is kept on this markup-enabled cell, as on the other HTML-enabled
            // cells.
            this.BrakingResistorDataName_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
            this.BrakingResistorDataName_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.BrakingResistorDataName_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.BrakingResistorDataName_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.BrakingResistorDataName_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.BrakingResistorDataName_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.BrakingResistorDataName_Text.Indicator = null;
            this.BrakingResistorDataName_Text.Interaction = null;
            this.BrakingResistorDataName_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
            this.BrakingResistorDataName_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.BrakingResistorDataName_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            //
            // BrakingResistorData_DataBand
            // 
            this.BrakingResistorData_DataBand.DataRelationName = null;
            // The data source name is cleared, so the band binds only through its GUID.
            this.BrakingResistorData_DataBand.DataSourceName = null;
            this.BrakingResistorData_DataBand.Interaction = null;
            //
            // BrakingResistorDataChart_FooterBand
            // 
            this.BrakingResistorDataChart_FooterBand = new Stimulsoft.Report.Components.StiFooterBand();
            // The chart footer starts at 3 and is 3.4 tall, ending at 6.4. This is inside the 6.6
            // height of the right panel.
            this.BrakingResistorDataChart_FooterBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 3, 7.6, 3.4);
            // The footer band's Name identifies it as the parent of the chart image.
            this.BrakingResistorDataChart_FooterBand.Name = "BrakingResistorDataChart_FooterBand";
            // The footer has no border, so only the chart picture shows in this area.
            this.BrakingResistorDataChart_FooterBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // The transparent fill leaves any area the scaled chart does not cover blank.
            this.BrakingResistorDataChart_FooterBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            //
            // BrakingResistorDataChart_Image
            // 
            this.BrakingResistorDataChart_Image = new Stimulsoft.Report.Components.StiImage();
            // AspectRatio together with Stretch scales the chart to fit the 7.6 by 3.4 area
            // without distorting it. Any space left over on one axis stays empty.
            this.BrakingResistorDataChart_Image.AspectRatio = true;
            // The image first occupies the whole footer, 7.6 by 3.4. Stretch and AspectRatio then
            // decide how the picture fills that box.
            this.BrakingResistorDataChart_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 7.6, 3.4);
            // The chart is docked to the bottom of the footer and right-aligned, so when it is
            // scaled down it sits in the lower right corner.
            this.BrakingResistorDataChart_Image.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Bottom;
            // The chart image has its own fixed Guid. Its link to the picture is through the
            // report resource, not the Guid.
            this.BrakingResistorDataChart_Image.Guid = "3276cd00f4c34772976c4c31e2f96f0d";
            this.BrakingResistorDataChart_Image.HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
            this.BrakingResistorDataChart_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            // This Name is the string the report resource entry is built from. The resource is
            // registered under "BrakingResistorDataChart_Image.res".
            this.BrakingResistorDataChart_Image.Name = "BrakingResistorDataChart_Image";
            // Stretch scales the picture to the box. Without it the image would print at its
            // native size and could overflow or leave the box partly empty.
            this.BrakingResistorDataChart_Image.Stretch = true;
            // Vertical centring positions the scaled picture within its own box when the aspect
            // ratio leaves extra height.
            this.BrakingResistorDataChart_Image.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // No border is drawn around the chart.
            this.BrakingResistorDataChart_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.BrakingResistorDataChart_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // ImageBytes is null here. The chart image is registered as a report resource with the
            // same name further down.
            this.BrakingResistorDataChart_Image.ImageBytes = null;
            // Interaction is cleared, so the chart has no interactive settings.
            this.BrakingResistorDataChart_Image.Interaction = null;
            //
            // BrakingResistorDataChart_FooterBand
            // 
            this.BrakingResistorDataChart_FooterBand.Interaction = null;
            //
            // BrakingResistorRightColumn_Panel
            // 
            this.BrakingResistorRightColumn_Panel.Interaction = null;
            //
            // BrakingResistor_DataBand
            // 
            this.BrakingResistor_DataBand.DataRelationName = null;
            // This is the last setting on the braking-resistor container.
            this.BrakingResistor_DataBand.Interaction = null;
            //
            // Page2
            // 
            this.Page2.Interaction = null;
            // Page margins are 1.6 on the left, top and right but only 1.2 at the bottom, leaving
            // extra room for content above the page footer.
            this.Page2.Margins = new Stimulsoft.Report.Components.StiMargins(1.6, 1.6, 1.6, 1.2);
            // A watermark object is created for Page2. It is not attached to the page until the
            // assignment further down.
            this.Page2_Watermark = new Stimulsoft.Report.Components.StiWatermark();
            // A 100-point font sizes any watermark text to span a large part of the page.
            this.Page2_Watermark.Font = new System.Drawing.Font("Microsoft Sans Serif", 100F);
            // The watermark text brush has alpha 50 out of 255, so any watermark text prints
            // semi-transparent over the page content.
            this.Page2_Watermark.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))));
            // The page's Rendering handler runs when the page is rendered. Any per-page setup it
            // does happens after all the properties in this method are assigned.
            this.Page2.Rendering += new System.EventHandler(this.Page2_Rendering);

            // The resource name is the image component name plus ".res", and the middle argument
            // repeats the component name. Renaming the chart image requires changing this entry
            // too.
            this.ReportResources.Add(new Stimulsoft.Report.StiReportResource("BrakingResistorDataChart_Image.res", "BrakingResistorDataChart_Image", "Image"));
            //
            // StyleTextContentStyle
            // 
            this.StyleTextContentStyle = new Stimulsoft.Report.StiStyle();
            // This is the base body text style: regular 8-point font with no border, where the
            // border colour is set but has no sides to draw on.
            this.StyleTextContentStyle.Name = "TextContentStyle";
            this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // A transparent brush leaves body text on the page background.
            this.StyleTextContentStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // An 8-point regular font, the same size as the table cells.
            this.StyleTextContentStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            // No background image is attached to this style.
            this.StyleTextContentStyle.Image = null;
            // All styles set negative numbers to print in red, which applies only to components
            // that format numeric values through the style.
            this.StyleTextContentStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // Black is the normal text colour. The NegativeTextBrush above replaces it only for
            // negative numbers.
            this.StyleTextContentStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            //
            // StyleTextContentStyleBold
            // 
            this.StyleTextContentStyleBold = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyleBold.Name = "TextContentStyleBold";
            this.StyleTextContentStyleBold.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyleBold.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Bold 8-point, the same size as the regular body style.
            this.StyleTextContentStyleBold.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleTextContentStyleBold.Image = null;
            this.StyleTextContentStyleBold.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyleBold.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            //
            // StyleHeadlineStyle
            // 
            this.StyleHeadlineStyle = new Stimulsoft.Report.StiStyle();
            // The AllowUse flags let this style's alignment override a component's own alignment.
            // Styles without these flags leave alignment to the component.
            this.StyleHeadlineStyle.AllowUseHorAlignment = true;
            this.StyleHeadlineStyle.AllowUseVertAlignment = true;
            // The Description repeats the Name and carries no extra information.
            this.StyleHeadlineStyle.Description = "HeadlineStyle";
            this.StyleHeadlineStyle.Name = "HeadlineStyle";
            // Vertical centring is enforced on components that use this style, because
            // AllowUseVertAlignment is on.
            this.StyleHeadlineStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // No border sides are drawn, so headlines have no frame.
            this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleHeadlineStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Nine point bold is one step larger than the 8-point body and cell text, but smaller
            // than the 11-point page header.
            this.StyleHeadlineStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
            this.StyleHeadlineStyle.Image = null;
            this.StyleHeadlineStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // Headlines are the only style with a coloured text brush; all the other styles use
            // black, white or gray text.
            this.StyleHeadlineStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
            //
            // StyleGrayHeaderStyle
            // 
            this.StyleGrayHeaderStyle = new Stimulsoft.Report.StiStyle();
            // The style's alignment overrides that of components using it, as with the other
            // header styles.
            this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
            this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
            this.StyleGrayHeaderStyle.Description = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.Name = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The gray header draws its border in the same colour as its fill with white bold
            // text, which gives a solid dark bar.
            this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The fill colour equals the border colour, so the 2-wide rim does not show as a
            // separate line.
            this.StyleGrayHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))));
            // Bold 8-point text, where the stone header uses regular weight.
            this.StyleGrayHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleGrayHeaderStyle.Image = null;
            this.StyleGrayHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // White text is needed for contrast on the dark fill.
            this.StyleGrayHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
            //
            // StyleStoneLightHeaderStyle
            // 
            this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
            this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
            this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
            // If this Name changes, every component with ComponentStyle "StoneLightHeaderStyle"
            // loses its match.
            this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // These are the values that every StoneLightHeaderStyle header above repeats as its
            // own border, brush and font.
            this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // A regular-weight 8-point font, matching the explicit font on the header texts.
            this.StyleStoneLightHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleStoneLightHeaderStyle.Image = null;
            this.StyleStoneLightHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // Black text on the stone tint.
            this.StyleStoneLightHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            //
            // StyleTopLeftCellStyle
            // 
            this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
            this.StyleTopLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The border colour and width are set, but with sides None no line is drawn.
            this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            // Transparent, so cells using this style show no tint.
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
            // This exact string is what ComponentStyle on the name and symbol cells refers to.
            this.StyleLeftCellStyle.Name = "LeftCellStyle";
            this.StyleLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // LeftCellStyle combines a white bottom border with the tinted fill. This is the
            // pattern that every name and symbol cell copies.
            this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The cell tint fill, the same colour that RightCellStyle uses for its border lines.
            this.StyleLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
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
            // This string must match ComponentStyle = "RightCellStyle" on the value cells.
            this.StyleRightCellStyle.Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // RightCellStyle combines top and left borders in the tint colour with a transparent
            // fill, and is used by the value, actual and limit cells.
            this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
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
            // Bottom alignment places page header text at the lower edge of its box.
            this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            // The page header border has a colour and width 1 but no sides, so no line is drawn.
            // The line under the page header comes from a separate line primitive,
            // HorizontalLinePrimitive2.
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Eleven point is the largest font in the style set.
            this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            //
            // StylePageFooterStyle
            // 
            this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
            // Only vertical alignment is allowed for the footer style, so footer texts keep their
            // own horizontal alignment. The footer font is 7 point, the smallest in the set.
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Seven point regular text.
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
            // The _Center variants differ from their base styles only in centred horizontal
            // alignment. This takes effect because AllowUseHorAlignment is on.
            this.StyleRightCellStyle_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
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
            this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The bold font is the only difference from RightCellStyle.
            this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            //
            // StyleRightCellStyle_Th_Inner
            // 
            this.StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The _Inner variant draws only the left border and drops the top border, for cells
            // that sit below another cell that already draws the dividing line.
            this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // The bold weight matches RightCellStyle_Th, so header rows stay bold whether or not
            // the top line is drawn.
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
            // Centred alignment takes effect because AllowUseHorAlignment is on.
            this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Bold, as in the other _Th variants.
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            //
            // StyleStoneLightHeaderStyle_TableSubHeader
            // 
            this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
            // The table subheader style has no AllowUse flags, so its centred vertical alignment
            // does not override components. It is also the only style that uses Arial rather than
            // Microsoft YaHei.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The top and bottom tint lines are topmost, so they frame the subheader row even
            // where neighbouring cells overlap them.
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // Bold 8-point text.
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
            // LeftCellStyle_Inner adds a white left border to the usual bottom border, for a
            // tinted cell placed to the right of another tinted cell.
            this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // Same tint fill as LeftCellStyle.
            this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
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
            // LeftCellStyle_BorderTop adds a white top border, for a tinted cell that starts a
            // group below a cell without a bottom line.
            this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // Same tint fill as LeftCellStyle, so only the extra top line tells the two apart.
            this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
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
            // The left subheader has a white bottom border instead of the tinted top and bottom
            // borders of TableSubHeader, and uses a bold YaHei font.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            // The stone header fill, the same as StoneLightHeaderStyle.
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            // Bold 8-point text.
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
            // Despite the _Top name, this variant draws left and bottom borders and no top border.
            this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Bold, matching the other _Th variants.
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            //
            // StyleTextContentStyle2nd
            // 
            this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Same 8-point regular font as the primary body style.
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            // This style differs from TextContentStyle only in its gray text, used for secondary
            // text.
            this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
            //
            // StyleRightCellStyle_Inner
            // 
            this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // RightCellStyle_Inner keeps only the top border and drops the left one, for a value
            // cell that directly follows another value cell.
            this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Regular weight, unlike the bold _Th_Inner.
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
            // RightCellStyle_Top keeps only the left border and drops the top one.
            this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            // Regular 8-point, the same as RightCellStyle.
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
            // Centring applies because AllowUseHorAlignment is on.
            this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            // The same topmost white bottom line as LeftCellStyle.
            this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);

            // Each entry pairs a data path with a condition on its row count or values. Several
            // paths appear in both a ">0" and a "==0" form, so both cases of the same data are
            // listed.
            this.DataBandsUsedInPageTotals = new string[] {
                    "CommonOverviewData.AxesInformationData.Rows>0",
                    "CommonOverviewData.AxesInformationData.Rows==0",
                    "MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values==0",
                    "MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values==0"} ;


            // From here on, each component is linked to its page and its container. A component
            // with a band or panel as Parent is laid out inside that container, not directly on
            // the page.
            this.Page2.Report = this;
            // The watermark is created above but does not take effect until it is assigned to the
            // page here.
            this.Page2.Watermark = this.Page2_Watermark;
            
            // Page-level bands take the page as their Parent; their child texts and images take
            // the band.
            this.PageHeaderBand1.Page = this.Page2;
            // The page header band is a direct child of Page2, so it is laid out at the page level
            // rather than inside a container.
            this.PageHeaderBand1.Parent = this.Page2;
            
            this.Text12.Page = this.Page2;
            // Text12 is placed inside the page header band.
            this.Text12.Parent = this.PageHeaderBand1;
            
            this.Image2.Page = this.Page2;
            // Image2 is placed inside the page header band.
            this.Image2.Parent = this.PageHeaderBand1;
            
            this.Text42.Page = this.Page2;
            // Text42 is placed inside the page header band.
            this.Text42.Parent = this.PageHeaderBand1;
            
            this.HorizontalLinePrimitive2.Page = this.Page2;
            // HorizontalLinePrimitive2 is placed inside the page header band.
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            
            this.PageFooterBand2.Page = this.Page2;
            // The page footer band is a direct child of Page2.
            this.PageFooterBand2.Parent = this.Page2;
            
            this.Text118.Page = this.Page2;
            // Text118 is placed in the page footer band.
            this.Text118.Parent = this.PageFooterBand2;
            
            this.PageFooterLeftBlockText.Page = this.Page2;
            // PageFooterLeftBlockText is placed in the page footer band.
            this.PageFooterLeftBlockText.Parent = this.PageFooterBand2;
            
            this.Text14.Page = this.Page2;
            // Text14 is placed in the page footer band.
            this.Text14.Parent = this.PageFooterBand2;
            
            this.ReportTitleBand2.Page = this.Page2;
            // The report title band is a direct child of Page2.
            this.ReportTitleBand2.Parent = this.Page2;
            
            this.Text1.Page = this.Page2;
            // Text1 sits inside the report title band.
            this.Text1.Parent = this.ReportTitleBand2;
            
            this.Image3.Page = this.Page2;
            // Image3 sits inside the report title band.
            this.Image3.Parent = this.ReportTitleBand2;
            
            this.MotorOrDriveSystem_HeaderBand.Page = this.Page2;
            // This header band is attached directly to Page2.
            this.MotorOrDriveSystem_HeaderBand.Parent = this.Page2;
            
            this.DataBlockHeader_Text.Page = this.Page2;
            // The data block header text is placed inside MotorOrDriveSystem_HeaderBand.
            this.DataBlockHeader_Text.Parent = this.MotorOrDriveSystem_HeaderBand;
            
            this.ArticleDataBand.Page = this.Page2;
            // ArticleDataBand is a page-level band. Its three children are assigned next.
            this.ArticleDataBand.Parent = this.Page2;
            
            this.ArticleDescriptionText.Page = this.Page2;
            // The article description text is a child of ArticleDataBand.
            this.ArticleDescriptionText.Parent = this.ArticleDataBand;
            
            this.ArticleImage.Page = this.Page2;
            // The article image is a child of ArticleDataBand.
            this.ArticleImage.Parent = this.ArticleDataBand;
            
            this.DataArticlesDictionary_Value.Page = this.Page2;
            // This value text is a child of ArticleDataBand.
            this.DataArticlesDictionary_Value.Parent = this.ArticleDataBand;
            
            this.CatalogDataContainer_DataBand.Page = this.Page2;
            // The catalog container band is attached directly to the page. Everything nested below
            // it is laid out inside it.
            this.CatalogDataContainer_DataBand.Parent = this.Page2;
            
            // The catalog columns are nested in three levels: the container band holds the column
            // panel, and the panel holds the header and data bands. Each band must be parented
            // before its own cells are assigned.
            this.CatalogDataLeftColumn_Panel.Page = this.Page2;
            // The left column panel is placed inside the catalog container band.
            this.CatalogDataLeftColumn_Panel.Parent = this.CatalogDataContainer_DataBand;
            
            this.CatalogDataMotor_HeaderBand.Page = this.Page2;
            // The motor header band sits inside the left column panel.
            this.CatalogDataMotor_HeaderBand.Parent = this.CatalogDataLeftColumn_Panel;
            
            this.CatalogDataMotorHeader_Text.Page = this.Page2;
            // The header text is placed in its header band.
            this.CatalogDataMotorHeader_Text.Parent = this.CatalogDataMotor_HeaderBand;
            
            this.CatalogDataStdAsyncMotor_DataBand.Page = this.Page2;
            // The standard asynchronous motor data band is placed in the left column panel, so it
            // shares that column with the other motor tables.
            this.CatalogDataStdAsyncMotor_DataBand.Parent = this.CatalogDataLeftColumn_Panel;
            
            this.StdAsyncMotorAttributeName_Text.Page = this.Page2;
            // The attribute name cell belongs to the asynchronous motor data band.
            this.StdAsyncMotorAttributeName_Text.Parent = this.CatalogDataStdAsyncMotor_DataBand;
            
            this.StdAsyncMotorAttributeSymbol_Text.Page = this.Page2;
            // The symbol cell sits in the same data band as the name cell.
            this.StdAsyncMotorAttributeSymbol_Text.Parent = this.CatalogDataStdAsyncMotor_DataBand;
            
            // The asynchronous motor rows have separate value cells for 50 Hz, 87 Hz and the
            // derated value, all placed in the same data band.
            this.StdAsyncMotorAttributeValue50Hz_Text.Page = this.Page2;
            // The 50 Hz value cell is parented to the asynchronous motor data band.
            this.StdAsyncMotorAttributeValue50Hz_Text.Parent = this.CatalogDataStdAsyncMotor_DataBand;
            
            this.StdAsyncMotorAttributeValue87Hz_Text.Page = this.Page2;
            // The 87 Hz value cell sits in the same asynchronous motor band.
            this.StdAsyncMotorAttributeValue87Hz_Text.Parent = this.CatalogDataStdAsyncMotor_DataBand;
            
            this.StdAsyncMotorAttributeValueDerated_Text.Page = this.Page2;
            // The derated value cell completes the asynchronous motor row.
            this.StdAsyncMotorAttributeValueDerated_Text.Parent = this.CatalogDataStdAsyncMotor_DataBand;
            
            this.CatalogDataMotor_DataBand.Page = this.Page2;
            // A second motor data band is placed in the same left column panel.
            this.CatalogDataMotor_DataBand.Parent = this.CatalogDataLeftColumn_Panel;
            
            this.MotorAttributeName_Text.Page = this.Page2;
            // The motor attribute name cell belongs to CatalogDataMotor_DataBand.
            this.MotorAttributeName_Text.Parent = this.CatalogDataMotor_DataBand;
            
            this.MotorAttributeSymbol_Text.Page = this.Page2;
            // The symbol cell sits in the same motor row.
            this.MotorAttributeSymbol_Text.Parent = this.CatalogDataMotor_DataBand;
            
            this.MotorAttributeValue_Text.Page = this.Page2;
            // The value cell sits in the same motor row.
            this.MotorAttributeValue_Text.Parent = this.CatalogDataMotor_DataBand;
            
            this.MotorAttributeValueDerated_Text.Page = this.Page2;
            // The derated value cell completes the motor row.
            this.MotorAttributeValueDerated_Text.Parent = this.CatalogDataMotor_DataBand;
            
            this.CatalogDataGearedMotor_HeaderBand.Page = this.Page2;
            // The geared motor header band is placed in the left column panel.
            this.CatalogDataGearedMotor_HeaderBand.Parent = this.CatalogDataLeftColumn_Panel;
            
            this.CatalogDataGearedMotorHeader_Text.Page = this.Page2;
            // Its header text is placed in that header band.
            this.CatalogDataGearedMotorHeader_Text.Parent = this.CatalogDataGearedMotor_HeaderBand;
            
            this.CatalogDataGearedMotor_DataBand.Page = this.Page2;
            // The geared motor data band sits in the left column panel.
            this.CatalogDataGearedMotor_DataBand.Parent = this.CatalogDataLeftColumn_Panel;
            
            this.GearedMotorAttributeName_Text.Page = this.Page2;
            // The geared motor name cell belongs to its data band.
            this.GearedMotorAttributeName_Text.Parent = this.CatalogDataGearedMotor_DataBand;
            
            this.GearedMotorAttributeValue_Text.Page = this.Page2;
            // The value cell sits in the geared motor row.
            this.GearedMotorAttributeValue_Text.Parent = this.CatalogDataGearedMotor_DataBand;
            
            this.GearedMotorAttributeValueDerated_Text.Page = this.Page2;
            // The derated value cell sits in the same geared motor row.
            this.GearedMotorAttributeValueDerated_Text.Parent = this.CatalogDataGearedMotor_DataBand;
            
            this.GearedMotorAttributeSymbol_Text.Page = this.Page2;
            // The symbol cell is assigned after the value cells. Its X coordinate, not this order,
            // places it in the row.
            this.GearedMotorAttributeSymbol_Text.Parent = this.CatalogDataGearedMotor_DataBand;
            
            this.CatalogDataMechanicalBrake_HeaderBand.Page = this.Page2;
            // The mechanical brake header band is placed in the left column panel.
            this.CatalogDataMechanicalBrake_HeaderBand.Parent = this.CatalogDataLeftColumn_Panel;
            
            this.CatalogDataMechanicalBrakeHeader_Text.Page = this.Page2;
            // Its header text is placed in that header band.
            this.CatalogDataMechanicalBrakeHeader_Text.Parent = this.CatalogDataMechanicalBrake_HeaderBand;
            
            // The mechanical brake values are hung on the same left column panel as the motor
            // tables, so they print below those tables in the same column.
            this.CatalogDataMechanicalBrake_ValuesBand.Page = this.Page2;
            // The values band takes the left column panel as its Parent.
            this.CatalogDataMechanicalBrake_ValuesBand.Parent = this.CatalogDataLeftColumn_Panel;
            
            // The mechanical brake attribute name cell is assigned to Page2.
            this.MechanicalBrakeAttributeName_Text.Page = this.Page2;
        }
    }
}
