/*
 * Builds part of the report's layout in code. It finishes the second row of a ten-column table,
 * configures the LoadCycleImport page, builds the ConstantLoad page with its bands, texts, images,
 * panels and a checkbox, and then creates the named text styles. Each component is created with
 * new, placed with a ClientRectangle of x, y, width and height, given its look, and hooked to
 * event handlers. Those handlers (GetValue, GetChecked, GetBookmark, BeforePrint, TextProcess,
 * Rendering) supply its content or adjust it when the report renders. Components point at styles
 * by the same strings that the StiStyle objects at the end receive as their Name.
 */
#region Using directives

using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.Table;

#endregion

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Runs as one step of report construction. The first statements set properties on
        /// TableCell9, and later ones use Table1 and LoadCycleImport, but none of these three
        /// fields is created here, so all three must already be assigned when this method is
        /// called. Otherwise the first cast-and-set throws a NullReferenceException. Inside the
        /// method, every new component is created with new before any of its properties or events
        /// are touched. The same order must be kept when adding components.
        /// </summary>
        public void InitializeComponent3()
        {
//
// TableCell9
// 

((Stimulsoft.Report.Components.StiText)(this.TableCell9)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell9)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell9)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell9)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell9)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 4D, 4D);
((Stimulsoft.Report.Components.StiText)(this.TableCell9)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell9)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell10
// 


this.TableCell10 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell10)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell10)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell10)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(16.02D, 0D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell10)).ComponentStyle = "RightCellStyle";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell10)).GrowToHeight = true;
// Cell IDs run row by row across the ten-column table. The first row holds IDs 0 to 9, and
// TableCell10 is its last cell at x 16.02 = 9 × 1.78, so it takes ID 9. IDs must stay unique
// within the table.
this.TableCell10.ID = 9;
// An empty JoinCells array means the cell is not merged with any other. Each cell gets its own new
// empty array. Below, ProcessAt EndOfReport together with ProcessAtEnd defers this cell's GetValue
// result until the whole report has rendered. Word wrap (the third TextOptions flag) is on
// together with CanGrow, CanShrink and GrowToHeight, so a long value makes the first row taller
// instead of being cut off.
this.TableCell10.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell10)).Name = "TableCell10";
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell10)).ProcessAt = Stimulsoft.Report.Components.StiProcessAt.EndOfReport;
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell10)).ProcessAtEnd = true;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell10)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell10)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell10__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).TextQuality = Stimulsoft.Report.Components.StiTextQuality.Typographic;
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell10)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 4D, 4D);
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell10)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell11
// 


this.TableCell11 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell11)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell11)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell11 opens the second row. Its y of 0.4 equals the first row's height, its x is 0, and
// its ID is 10 = 0 + 10, one row of ten cells past TableCell10. Its margins are 4, 4, 0, 0 (left,
// right, top, bottom), whereas the first-row cell above uses 4 on every side.
this.TableCell11.ID = 10;
// Second-row cells turn word wrap off (the third TextOptions flag is false) and set no CanGrow or
// GrowToHeight. Their row therefore stays 0.4 high even when a GetValue handler returns a long
// string.
this.TableCell11.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell11)).Name = "TableCell11";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell11)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell11)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell11__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell11)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell11)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell12
// 


this.TableCell12 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell12)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(1.78D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell12)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell12 is column 1 of the second row: x = 1 × 1.78 = 1.78 and ID = 1 + 10 = 11. Every
// column has the same width of 1.78, and ten of them give 17.8, the full band width.
this.TableCell12.ID = 11;
// Center alignment is given twice: directly through HorAlignment above, and through the
// RightCellStyle_Center style whose own HorAlignment is Center. Keep the two in step when changing
// the cell, so it looks the same whichever source the renderer applies.
this.TableCell12.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell12)).Name = "TableCell12";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell12)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell12)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell12__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell12)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell12)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell13
// 


this.TableCell13 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell13)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(3.56D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell13)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell13 is column 2: x = 2 × 1.78 = 3.56, ID 12.
this.TableCell13.ID = 12;
// The Restrictions mask allows only move, select and change, and leaves out AllowResize and
// AllowDelete. In the designer, this cell can be edited but not resized or removed on its own,
// which keeps the 1.78-wide grid intact. Every cell in this table uses the same mask.
this.TableCell13.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell13)).Name = "TableCell13";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell13)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell13)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell13__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell13)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell13)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell14
// 


this.TableCell14 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell14)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(5.34D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell14)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell14 is column 3: x = 3 × 1.78 = 5.34, ID 13.
this.TableCell14.ID = 13;
// The border draws only the top and left sides, 2 wide. Neighbouring cells therefore share single
// lines: each cell's left edge is the divider from the cell before it. No cell in this row draws a
// bottom or right edge.
this.TableCell14.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell14)).Name = "TableCell14";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell14)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell14)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell14__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell14)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell14)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell15
// 


this.TableCell15 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell15)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(7.12D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell15)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell15 is column 4: x = 4 × 1.78 = 7.12, ID 14.
this.TableCell15.ID = 14;
// The Name string is what expressions and the designer use to find this component. It matches the
// field name, and each cell's GetValue event is wired to a handler of its own.
this.TableCell15.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell15)).Name = "TableCell15";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell15)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell15)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell15__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell15)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell15)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell16
// 


this.TableCell16 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell16)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(8.9D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell16)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell16 is column 5: x = 5 × 1.78 = 8.9, ID 15.
this.TableCell16.ID = 15;
// Setting Indicator and Interaction to null gives the cell no conditional indicator and no
// interactive behaviour such as drill-down when the report is viewed.
this.TableCell16.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell16)).Name = "TableCell16";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell16)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell16)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell16__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell16)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell16)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell17
// 


this.TableCell17 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell17)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(10.68D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell17)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell17 is column 6: x = 6 × 1.78 = 10.68, ID 16.
this.TableCell17.ID = 16;
// The transparent Brush leaves the cell unfilled, so whatever lies behind it shows through. Only
// the black TextBrush and the Top and Left border lines are drawn.
this.TableCell17.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell17)).Name = "TableCell17";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell17)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell17)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell17__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell17)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell17)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell18
// 


this.TableCell18 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell18)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(12.46D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell18)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell18 is column 7: x = 7 × 1.78 = 12.46, ID 17.
this.TableCell18.ID = 17;
// The 8-point font matches the one in RightCellStyle_Center, so the cell and its style agree on
// size.
this.TableCell18.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell18)).Name = "TableCell18";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell18)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell18)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell18__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell18)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell18)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCell19
// 


this.TableCell19 = new Stimulsoft.Report.Components.Table.StiTableCell();
((Stimulsoft.Report.Components.StiComponent)(this.TableCell19)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(14.24D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.TableCell19)).ComponentStyle = "RightCellStyle_Center";
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
// TableCell19 is column 8: x = 8 × 1.78 = 14.24, ID 18. It is the last text cell of the second
// row; column 9 holds the checkbox below.
this.TableCell19.ID = 18;
// The positions chain exactly: 14.24 + 1.78 = 16.02. That is where TableCellCheckBox1 starts, and
// 16.02 + 1.78 = 17.8 closes the row at the band width.
this.TableCell19.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCell19)).Name = "TableCell19";
((Stimulsoft.Report.Components.StiComponent)(this.TableCell19)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell19)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.TableCell19__GetValue);
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).VertAlignment = StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).Font = new System.Drawing.Font("Microsoft YaHei", 8F);
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.TableCell19)).Interaction = null;
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).Margins = new Stimulsoft.Report.Components.StiMargins(4D, 4D, 0D, 0D);
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiText)(this.TableCell19)).TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);


// 
// TableCellCheckBox1
// 


this.TableCellCheckBox1 = new Stimulsoft.Report.Components.Table.StiTableCellCheckBox();
((Stimulsoft.Report.Components.StiCheckBox)(this.TableCellCheckBox1)).GetChecked += new Stimulsoft.Report.Events.StiValueEventHandler(this.TableCellCheckBox1__GetChecked);
((Stimulsoft.Report.Components.StiCheckBox)(this.TableCellCheckBox1)).CheckStyleForFalse = Stimulsoft.Report.Components.StiCheckStyle.NoneRectangle;
((Stimulsoft.Report.Components.StiCheckBox)(this.TableCellCheckBox1)).CheckStyleForTrue = Stimulsoft.Report.Components.StiCheckStyle.CrossRectangle;
((Stimulsoft.Report.Components.StiComponent)(this.TableCellCheckBox1)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(16.02D, 0.4D, 1.78D, 0.4D);
((Stimulsoft.Report.Components.StiCheckBox)(this.TableCellCheckBox1)).ContourColor = System.Drawing.Color.Transparent;
// The checkbox cell is column 9 of the second row at (16.02, 0.4), under TableCell10. Its ID of 19
// completes the sequence of 20 cells in two rows of ten. The value from its GetChecked handler
// picks the glyph: CrossRectangle (a cross in a box) when true, NoneRectangle (an empty box) when
// false.
this.TableCellCheckBox1.ID = 19;
// Like the text cells, the checkbox cell joins no other cells. It uses the same Top and Left
// border, so the grid line continues across the last column.
this.TableCellCheckBox1.JoinCells = new int[0];
((Stimulsoft.Report.StiBase)(this.TableCellCheckBox1)).Name = "TableCellCheckBox1";
((Stimulsoft.Report.Components.StiComponent)(this.TableCellCheckBox1)).Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
((Stimulsoft.Report.Components.StiCheckBox)(this.TableCellCheckBox1)).Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiCheckBox)(this.TableCellCheckBox1)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiComponent)(this.TableCellCheckBox1)).Interaction = null;
((Stimulsoft.Report.Components.StiCheckBox)(this.TableCellCheckBox1)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
((Stimulsoft.Report.Components.StiDataBand)(this.Table1)).DataSourceName = null;
((Stimulsoft.Report.Components.StiComponent)(this.Table1)).Interaction = null;
// Table1 is left with no DataSourceName, no Interaction and no TableStyleFX. Its look comes only
// from the borders, fills and ComponentStyle names set on each cell above.
this.Table1.TableStyleFX = null;
((Stimulsoft.Report.Components.StiComponent)(this.LoadCycleImport)).Interaction = null;
// StiMargins takes left, right, top, bottom, so this page keeps 1.6 on three sides and 1.2 at the
// bottom, the same values the ConstantLoad page receives further down.
this.LoadCycleImport.Margins = new Stimulsoft.Report.Components.StiMargins(1.6D, 1.6D, 1.6D, 1.2D);
// Each page owns a separate StiWatermark instance. Here it is given a 100-point font and a brush;
// no watermark text is assigned in this method.
this.LoadCycleImport_Watermark = new Stimulsoft.Report.Components.StiWatermark();
this.LoadCycleImport_Watermark.Font = new System.Drawing.Font("Microsoft Sans Serif", 100F);
// The four-argument FromArgb puts alpha first. Alpha 50 out of 255 is about 20% opacity (50 / 255
// ≈ 0.196) over black, so any watermark text shows as a faint gray under the page content.
this.LoadCycleImport_Watermark.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))))));
// The Rendering event of the LoadCycleImport page is wired to LoadCycleImport_Rendering. That
// handler runs each time the page renders, not just once at this setup time.
this.LoadCycleImport.Rendering += new System.EventHandler(this.LoadCycleImport_Rendering);
// ConstantLoad is a second page. Its BeforePrint event goes to ConstantLoad_Conditions, which runs
// before the page prints. Its border has no sides and its fill is transparent, so the page itself
// draws nothing beyond its bands.
this.ConstantLoad = new Stimulsoft.Report.Components.StiPage();
((Stimulsoft.Report.Components.StiComponent)(this.ConstantLoad)).BeforePrint += new System.EventHandler(this.ConstantLoad_Conditions);
((Stimulsoft.Report.Components.StiComponent)(this.ConstantLoad)).Guid = "04cbf5abce8042298337c3d9c4b2dc6d";
((Stimulsoft.Report.StiBase)(this.ConstantLoad)).Name = "ConstantLoad";
// The page is 21 wide and 29.7 high. With the margins set further down (1.6 left, right and top,
// 1.2 bottom), the printable area is 21 − 3.2 = 17.8 wide and 29.7 − 1.6 − 1.2 = 26.9 high. That
// explains the 17.8 width of every full-width band and why the footer band ends exactly at 25.9 +
// 1 = 26.9.
this.ConstantLoad.PageHeight = 29.7D;
// Width and height are set separately. Changing either one changes the printable width or height
// that all hard-coded 17.8 widths and the footer position depend on.
this.ConstantLoad.PageWidth = 21D;
((Stimulsoft.Report.Components.StiContainer)(this.ConstantLoad)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.ConstantLoad)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// The bands of this page are laid out top to bottom with 0.8 gaps at design time. Page header
// 0.4–1.6, report title 2.4–3.1, header 3.9–4.6, chart data band 5.4–12.0, header 12.8–13.5 and
// two-panel data band 14.3–18.3. The page footer alone sits at 25.9.
this.PageHeaderBand3 = new Stimulsoft.Report.Components.StiPageHeaderBand();
((Stimulsoft.Report.Components.StiComponent)(this.PageHeaderBand3)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 17.8D, 1.2D);
((Stimulsoft.Report.Components.StiComponent)(this.PageHeaderBand3)).Guid = "7874b35a3ce749b48448e0657f21583e";
((Stimulsoft.Report.StiBase)(this.PageHeaderBand3)).Name = "PageHeaderBand3";
((Stimulsoft.Report.Components.StiContainer)(this.PageHeaderBand3)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.PageHeaderBand3)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text25 is the page-header title. It is 14 wide starting at x 0, which leaves 17.8 − 14 = 3.8 on
// the right for the logo Image7 (14.23 to 17.8). Its GetBookmark handler supplies a bookmark entry
// for the rendered document, and Text25_BeforePrint runs just before it prints.
this.Text25 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text25)).GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text25__GetBookmark);
((Stimulsoft.Report.Components.StiComponent)(this.Text25)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 14D, 0.6D);
((Stimulsoft.Report.Components.StiComponent)(this.Text25)).ComponentStyle = "PageHeaderStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text25)).Guid = "7bb37df445dc45b594e77c918b78e521";
((Stimulsoft.Report.StiBase)(this.Text25)).Name = "Text25";
// As an Expression type, the text is evaluated when the report renders rather than being bound
// straight to a data column.
this.Text25.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
// Bottom alignment matches PageHeaderStyle and puts the title on the lower edge of its 0.6-high
// box, directly above Text26, which starts at y 0.6.
this.Text25.VertAlignment = StiVertAlignment.Bottom;
// The sides are None, so the RGB color passed here is never drawn. It repeats the border of
// PageHeaderStyle exactly.
this.Text25.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text25.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// The 11-point size ranks above the 9-point bold headlines and the 8-point body text used
// elsewhere on this page.
this.Text25.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
this.Text25.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text25)).Interaction = null;
this.Text25.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text25.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.Text25)).BeforePrint += new System.EventHandler(this.Text25_BeforePrint);
// Image7 shows a logo in the top-right corner of the header: x 14.23 plus width 3.57 reaches
// exactly 17.8. Stretch scales the picture into that 3.57 × 0.6 box, and Image7_BeforePrint runs
// before each print.
this.Image7 = new Stimulsoft.Report.Components.StiImage();
((Stimulsoft.Report.Components.StiComponent)(this.Image7)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(14.23D, 0.27D, 3.57D, 0.6D);
// The dotted DataColumn names a data source and a column of image bytes. With ImageBytes set to
// null below, the picture comes only from that column.
this.Image7.DataColumn = "DevicePropertiesData.HeaderLogoBytes";
((Stimulsoft.Report.Components.StiComponent)(this.Image7)).Guid = "80a52e71f4d64f648fcf81d613bd6b98";
// All three images on this page use the same opaque IconColor, given as alpha, red, green, blue.
this.Image7.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
((Stimulsoft.Report.StiBase)(this.Image7)).Name = "Image7";
((Stimulsoft.Report.Components.StiView)(this.Image7)).Stretch = true;
((Stimulsoft.Report.Components.StiView)(this.Image7)).VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
((Stimulsoft.Report.Components.StiView)(this.Image7)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiView)(this.Image7)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// No image is embedded, so the image has no picture of its own; its content must come from its
// DataColumn at render time.
this.Image7.ImageBytes = null;
((Stimulsoft.Report.Components.StiComponent)(this.Image7)).Interaction = null;
((Stimulsoft.Report.Components.StiComponent)(this.Image7)).BeforePrint += new System.EventHandler(this.Image7_BeforePrint);
// Text26 is the subtitle line. It runs from y 0.6 to 1.0, ending exactly where
// HorizontalLinePrimitive3 starts at y 1.0. It has a GetBookmark handler, a GetValue handler and a
// BeforePrint handler.
this.Text26 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text26)).GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text26__GetBookmark);
((Stimulsoft.Report.Components.StiComponent)(this.Text26)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.6D, 14D, 0.4D);
((Stimulsoft.Report.Components.StiComponent)(this.Text26)).ComponentStyle = "HeadlineStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text26)).Guid = "bc18e5bde6314bd3b4264b66a420828e";
((Stimulsoft.Report.StiBase)(this.Text26)).Name = "Text26";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text26)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text26__GetValue);
// The type is DataColumn, but a GetValue handler is also attached. The text shown is whatever that
// handler returns when the component renders.
this.Text26.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text26.VertAlignment = StiVertAlignment.Center;
this.Text26.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text26.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// The 9-point bold font and the RGB 0, 95, 135 text brush set below repeat those of
// StyleHeadlineStyle, which ComponentStyle names.
this.Text26.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
this.Text26.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text26)).Interaction = null;
// The same three-number text color appears on Text30 and in StyleHeadlineStyle. Change all three
// together to keep the headlines uniform.
this.Text26.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))))));
this.Text26.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.Text26)).BeforePrint += new System.EventHandler(this.Text26_BeforePrint);
// HorizontalLinePrimitive3 is a rule under the header texts. It spans the full width of 17.8 at y
// 1.0, and 0.0254 is only its nominal height.
this.HorizontalLinePrimitive3 = new Stimulsoft.Report.Components.StiHorizontalLinePrimitive();
((Stimulsoft.Report.Components.StiComponent)(this.HorizontalLinePrimitive3)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 1D, 17.8D, 0.0254D);
((Stimulsoft.Report.Components.StiComponent)(this.HorizontalLinePrimitive3)).Guid = "ab54b9f38b184698a7a3962dd6040015";
((Stimulsoft.Report.StiBase)(this.HorizontalLinePrimitive3)).Name = "HorizontalLinePrimitive3";
// StiCapStyle.None at both ends (start cap set below with identical values) draws the line as a
// plain stroke with no arrowheads or other end shapes.
this.HorizontalLinePrimitive3.EndCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, System.Drawing.Color.Black);
((Stimulsoft.Report.Components.StiComponent)(this.HorizontalLinePrimitive3)).Interaction = null;
this.HorizontalLinePrimitive3.StartCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, System.Drawing.Color.Black);
((Stimulsoft.Report.Components.StiComponent)(this.PageHeaderBand3)).Interaction = null;
// The page footer band is 17.8 wide and 1 high at y 25.9, so its bottom edge meets the bottom of
// the printable area, 26.9 = 29.7 − 1.6 − 1.2.
this.PageFooterBand3 = new Stimulsoft.Report.Components.StiPageFooterBand();
((Stimulsoft.Report.Components.StiComponent)(this.PageFooterBand3)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 25.9D, 17.8D, 1D);
((Stimulsoft.Report.Components.StiComponent)(this.PageFooterBand3)).Guid = "fe8737a263bf470bbee746b66920e80b";
((Stimulsoft.Report.StiBase)(this.PageFooterBand3)).Name = "PageFooterBand3";
((Stimulsoft.Report.Components.StiContainer)(this.PageFooterBand3)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.PageFooterBand3)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text27 is the right-hand footer field: x 12 plus width 5.8 ends at 17.8. Text27_BeforePrint runs
// before it prints.
this.Text27 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text27)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(12D, 0.45D, 5.8D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text27)).ComponentStyle = "PageFooterStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text27)).Guid = "0620bc704c0b4cea9eccb00ebe69d605";
// PageFooterStyle does not switch on AllowUseHorAlignment. This Right alignment therefore stays in
// force even though the component uses that style.
this.Text27.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
((Stimulsoft.Report.StiBase)(this.Text27)).Name = "Text27";
// DataColumn type. No GetValue handler is attached to Text27 in this method; only its BeforePrint
// handler is hooked here.
this.Text27.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text27.VertAlignment = StiVertAlignment.Center;
this.Text27.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text27.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// 7-point text, the same size as StylePageFooterStyle, shared by all three footer fields.
this.Text27.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
this.Text27.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text27)).Interaction = null;
this.Text27.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text27.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.Text27)).BeforePrint += new System.EventHandler(this.Text27_BeforePrint);
// Text28 is the left footer field, 0 to 5.4. Its text comes from the Text28__GetValue handler.
// With no HorAlignment set, it keeps the default alignment.
this.Text28 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text28)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 5.4D, 0.6D);
((Stimulsoft.Report.Components.StiComponent)(this.Text28)).ComponentStyle = "PageFooterStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text28)).Guid = "ccda0f56eefc4080a1a9ff684ea0296b";
((Stimulsoft.Report.StiBase)(this.Text28)).Name = "Text28";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text28)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text28__GetValue);
// Expression type: the value is produced when the report renders, here through the attached
// GetValue handler.
this.Text28.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
this.Text28.VertAlignment = StiVertAlignment.Center;
this.Text28.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text28.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
this.Text28.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
this.Text28.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text28)).Interaction = null;
this.Text28.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text28.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
// Text29 is the centre footer field, 6.2 to 11.6. That leaves a 0.8 gap after Text28 (5.4 to 6.2)
// and a 0.4 gap before Text27 (11.6 to 12).
this.Text29 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text29)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(6.2D, 0.4D, 5.4D, 0.6D);
((Stimulsoft.Report.Components.StiComponent)(this.Text29)).ComponentStyle = "PageFooterStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text29)).Guid = "c9790f4a197f4f63842b27a36defa4d2";
// Center alignment, kept for the same reason as Text27's Right: the footer style applies only its
// vertical alignment.
this.Text29.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
((Stimulsoft.Report.StiBase)(this.Text29)).Name = "Text29";
this.Text29.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
this.Text29.VertAlignment = StiVertAlignment.Center;
this.Text29.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text29.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
this.Text29.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
this.Text29.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text29)).Interaction = null;
this.Text29.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text29.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.Text29)).BeforePrint += new System.EventHandler(this.Text29_BeforePrint);
((Stimulsoft.Report.Components.StiComponent)(this.PageFooterBand3)).Interaction = null;
// ReportTitleBand3 runs from y 2.4 to 3.1, full width. It holds the section headline and a state
// icon at its right end.
this.ReportTitleBand3 = new Stimulsoft.Report.Components.StiReportTitleBand();
((Stimulsoft.Report.Components.StiComponent)(this.ReportTitleBand3)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 2.4D, 17.8D, 0.7D);
((Stimulsoft.Report.StiBase)(this.ReportTitleBand3)).Name = "ReportTitleBand3";
((Stimulsoft.Report.Components.StiContainer)(this.ReportTitleBand3)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.ReportTitleBand3)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text30 is the headline, 17.2 wide. Image8 starts at 17.3, leaving a 0.1 gap, and ends at 17.3 +
// 0.5 = 17.8. GetBookmark, GetValue and BeforePrint handlers are all attached.
this.Text30 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text30)).GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text30__GetBookmark);
((Stimulsoft.Report.Components.StiComponent)(this.Text30)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 17.2D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text30)).ComponentStyle = "HeadlineStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text30)).Guid = "9a8481a28dd5484a8acfca6c78347b14";
((Stimulsoft.Report.StiBase)(this.Text30)).Name = "Text30";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text30)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text30__GetValue);
// Expression type, so the headline text is computed when the report renders, here by
// Text30__GetValue.
this.Text30.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
this.Text30.VertAlignment = StiVertAlignment.Center;
this.Text30.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text30.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Bold 9-point, matching Text26 and StyleHeadlineStyle.
this.Text30.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
this.Text30.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text30)).Interaction = null;
// Same RGB text color as Text26 and StyleHeadlineStyle.
this.Text30.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))))));
this.Text30.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.Text30)).BeforePrint += new System.EventHandler(this.Text30_BeforePrint);
// Image8 is a small icon. AspectRatio keeps its proportions while Stretch fits it to the box.
// CanGrow and CanShrink let the component resize, and MaxSize caps it at 0.5 × 0.5, so it never
// grows past the space to the right of Text30. MultipleFactor is 0.7, and Smoothing is off.
this.Image8 = new Stimulsoft.Report.Components.StiImage();
((Stimulsoft.Report.Components.StiView)(this.Image8)).AspectRatio = true;
((Stimulsoft.Report.Components.StiComponent)(this.Image8)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Image8)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Image8)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(17.3D, 0D, 0.5D, 0.5D);
// A three-part dotted path selects the icon: data source, then a nested member, then the image
// column. If any link in that path renames, the icon comes out empty.
this.Image8.DataColumn = "LoadCycleDevicePropertiesData.OverallState.StateIcon";
((Stimulsoft.Report.Components.StiComponent)(this.Image8)).Guid = "68def5b48a0f4864ac3e687427ca79e4";
this.Image8.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
((Stimulsoft.Report.Components.StiComponent)(this.Image8)).MaxSize = new Stimulsoft.Base.Drawing.SizeD(0.5D, 0.5D);
((Stimulsoft.Report.Components.StiView)(this.Image8)).MultipleFactor = 0.7D;
((Stimulsoft.Report.StiBase)(this.Image8)).Name = "Image8";
((Stimulsoft.Report.Components.StiView)(this.Image8)).Smoothing = false;
((Stimulsoft.Report.Components.StiView)(this.Image8)).Stretch = true;
((Stimulsoft.Report.Components.StiView)(this.Image8)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiView)(this.Image8)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Nothing is embedded; the picture comes only from the data column above.
this.Image8.ImageBytes = null;
((Stimulsoft.Report.Components.StiComponent)(this.Image8)).Interaction = null;
((Stimulsoft.Report.Components.StiComponent)(this.ReportTitleBand3)).Interaction = null;
// HeaderBand11 runs from y 3.9 to 4.6 and heads the chart section. Its BeforePrint event goes to
// HeaderBand11_Conditions, which runs before each print of the band.
this.HeaderBand11 = new Stimulsoft.Report.Components.StiHeaderBand();
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand11)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 3.9D, 17.8D, 0.7D);
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand11)).BeforePrint += new System.EventHandler(this.HeaderBand11_Conditions); ((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand11)).Guid = "8c68412bbe774c8ab8840a4e5c7c5e1e";
((Stimulsoft.Report.StiBase)(this.HeaderBand11)).Name = "HeaderBand11";
// With PrintOnAllPages false, the header prints only once with its data, not again at the top of
// each later page the data continues onto.
this.HeaderBand11.PrintOnAllPages = false;
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand11)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand11)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text31 begins at y 0.2 inside its 0.7-high band (0.2 + 0.5 = 0.7), leaving spacing above. The
// fill and the all-sides border share one RGB value, so the border blends into the fill, and the
// text is white.
this.Text31 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text31)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 17.8D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text31)).ComponentStyle = "GrayHeaderStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text31)).Guid = "17976c05af354c3489f5567c2d68442a";
((Stimulsoft.Report.StiBase)(this.Text31)).Name = "Text31";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text31)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text31__GetValue);
// DataColumn type with a GetValue handler attached; the handler's result is the text displayed.
this.Text31.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text31.VertAlignment = StiVertAlignment.Center;
// The border draws on all sides, 2 wide, in the same color as the fill.
this.Text31.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
this.Text31.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))))));
this.Text31.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
this.Text31.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text31)).Interaction = null;
// StiMargins(8, 0, 0, 0) is a left margin of 8 only. It indents the white text from the left edge
// of the dark bar.
this.Text31.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text31.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White)));
this.Text31.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand11)).Interaction = null;
// DataBand7 runs from y 5.4 to 12.0 (6.6 high). It iterates the business object identified by this
// BusinessObjectGuid. DataBand8 further down uses the same guid string. Its BeforePrint event goes
// to DataBand7_Conditions.
this.DataBand7 = new Stimulsoft.Report.Components.StiDataBand();
// The guid binds the band to a registered business object. The band's DataSourceName and
// DataRelationName are both null, set below.
this.DataBand7.BusinessObjectGuid = "ee2a2e44b9234c3c8be072cab2c3b6da";
((Stimulsoft.Report.Components.StiComponent)(this.DataBand7)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 5.4D, 17.8D, 6.6D);
((Stimulsoft.Report.Components.StiComponent)(this.DataBand7)).BeforePrint += new System.EventHandler(this.DataBand7_Conditions);
((Stimulsoft.Report.StiBase)(this.DataBand7)).Name = "DataBand7";
// An empty Sort array leaves the rows in the order the business object supplies them.
this.DataBand7.Sort = new string[0];
((Stimulsoft.Report.Components.StiContainer)(this.DataBand7)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.DataBand7)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
this.Text32 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text32)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 17.8D, 0.6D);
((Stimulsoft.Report.Components.StiComponent)(this.Text32)).DockStyle = Stimulsoft.Report.Components.StiDockStyle.Top;
((Stimulsoft.Report.StiBase)(this.Text32)).Name = "Text32";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text32)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text32__GetValue);
// DataColumn type, with the attached GetValue handler supplying the text.
this.Text32.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text32.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text32.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
this.Text32.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
this.Text32.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text32)).Interaction = null;
this.Text32.Margins = new Stimulsoft.Report.Components.StiMargins(0D, 0D, 5D, 0D);
this.Text32.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text32.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
// Image9 is the chart picture. It is docked to Fill, so it takes whatever Text32 leaves: 17.8 ×
// 6.0. AspectRatio together with Stretch scales it without distortion, and its right horizontal
// alignment pushes any spare width to the left.
this.Image9 = new Stimulsoft.Report.Components.StiImage();
((Stimulsoft.Report.Components.StiView)(this.Image9)).AspectRatio = true;
((Stimulsoft.Report.Components.StiComponent)(this.Image9)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.6D, 17.8D, 6D);
// The image comes from a chart column reached through a nested member of the business object.
this.Image9.DataColumn = "LoadCycleDevicePropertiesData.ChartData.Chart";
((Stimulsoft.Report.Components.StiComponent)(this.Image9)).DockStyle = Stimulsoft.Report.Components.StiDockStyle.Fill;
((Stimulsoft.Report.Components.StiView)(this.Image9)).HorAlignment = Stimulsoft.Base.Drawing.StiHorAlignment.Right;
// Same IconColor as the other images on this page.
this.Image9.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
((Stimulsoft.Report.StiBase)(this.Image9)).Name = "Image9";
((Stimulsoft.Report.Components.StiView)(this.Image9)).Stretch = true;
((Stimulsoft.Report.Components.StiView)(this.Image9)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiView)(this.Image9)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// No embedded picture; an empty or missing chart column leaves the band area blank.
this.Image9.ImageBytes = null;
((Stimulsoft.Report.Components.StiComponent)(this.Image9)).Interaction = null;
// Both names are null, so this band is bound only through its BusinessObjectGuid and has no
// master-detail relation.
this.DataBand7.DataRelationName = null;
this.DataBand7.DataSourceName = null;
((Stimulsoft.Report.Components.StiComponent)(this.DataBand7)).Interaction = null;
// HeaderBand12 runs from y 12.8 to 13.5 and heads the two-panel section. HeaderBand12_Conditions
// runs before it prints.
this.HeaderBand12 = new Stimulsoft.Report.Components.StiHeaderBand();
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand12)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 12.8D, 17.8D, 0.7D);
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand12)).BeforePrint += new System.EventHandler(this.HeaderBand12_Conditions); ((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand12)).Guid = "d365dc5c09574c358f5dcb59395fbbcd";
((Stimulsoft.Report.StiBase)(this.HeaderBand12)).Name = "HeaderBand12";
// Printed once, not repeated on continuation pages, like HeaderBand11.
this.HeaderBand12.PrintOnAllPages = false;
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand12)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand12)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text33 copies Text31's layout exactly: y 0.2, 0.5 high, GrayHeaderStyle, white bold text on the
// dark fill, left margin 8. Only its GetValue handler differs.
this.Text33 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text33)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 17.8D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text33)).ComponentStyle = "GrayHeaderStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text33)).Guid = "16bd61042c6d4d0384b84fdae82e02b7";
((Stimulsoft.Report.StiBase)(this.Text33)).Name = "Text33";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text33)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text33__GetValue);
// DataColumn type with the GetValue handler supplying the text.
this.Text33.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text33.VertAlignment = StiVertAlignment.Center;
this.Text33.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
this.Text33.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))))));
this.Text33.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
this.Text33.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text33)).Interaction = null;
this.Text33.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text33.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White)));
this.Text33.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand12)).Interaction = null;
// DataBand8 runs from y 14.3 to 18.3, is 4 high and has the same BusinessObjectGuid as DataBand7.
// CanShrink lets it become shorter when its content needs less height. PrintOn OnlyFirstPage
// limits it to the first page.
this.DataBand8 = new Stimulsoft.Report.Components.StiDataBand();
this.DataBand8.BusinessObjectGuid = "ee2a2e44b9234c3c8be072cab2c3b6da";
((Stimulsoft.Report.Components.StiComponent)(this.DataBand8)).CanShrink = true; ((Stimulsoft.Report.Components.StiComponent)(this.DataBand8)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 14.3D, 17.8D, 4D);
((Stimulsoft.Report.StiBase)(this.DataBand8)).Name = "DataBand8";
((Stimulsoft.Report.Components.StiComponent)(this.DataBand8)).PrintOn = Stimulsoft.Report.Components.StiPrintOnType.OnlyFirstPage;
// Rows are not re-sorted; the order comes from the business object.
this.DataBand8.Sort = new string[0];
((Stimulsoft.Report.Components.StiContainer)(this.DataBand8)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.DataBand8)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Panel5 is the full-width container, 17.8 × 5.4, holding a left and a right panel side by side.
this.Panel5 = new Stimulsoft.Report.Components.StiPanel();
((Stimulsoft.Report.Components.StiComponent)(this.Panel5)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 17.8D, 5.4D);
((Stimulsoft.Report.StiBase)(this.Panel5)).Name = "Panel5";
((Stimulsoft.Report.Components.StiContainer)(this.Panel5)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.Panel5)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Panel6 is the left half: docked Left and 8.8 wide. CanGrow, CanShrink and GrowToHeight let it
// follow the height of its nested bands and match the tallest component beside it.
this.Panel6 = new Stimulsoft.Report.Components.StiPanel();
((Stimulsoft.Report.Components.StiComponent)(this.Panel6)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Panel6)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Panel6)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 8.8D, 5.4D);
((Stimulsoft.Report.Components.StiComponent)(this.Panel6)).DockStyle = Stimulsoft.Report.Components.StiDockStyle.Left;
((Stimulsoft.Report.Components.StiComponent)(this.Panel6)).GrowToHeight = true;
((Stimulsoft.Report.Components.StiComponent)(this.Panel6)).Guid = "6bdd6952baa8412fbe1c0e98f5a6430c";
((Stimulsoft.Report.StiBase)(this.Panel6)).Name = "Panel6";
((Stimulsoft.Report.Components.StiContainer)(this.Panel6)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.Panel6)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// HeaderBand13 is a header band nested inside Panel6. It runs from y 0.4 to 1.1 within the panel,
// above DataBand9. It has no Conditions handler, so it prints whenever its data band does.
this.HeaderBand13 = new Stimulsoft.Report.Components.StiHeaderBand();
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand13)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 8.8D, 0.7D);
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand13)).Guid = "c882713365e34b84b2fe98d3afd88293";
((Stimulsoft.Report.StiBase)(this.HeaderBand13)).Name = "HeaderBand13";
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand13)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand13)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text34 is the sub-header of the left table. It starts at y 0.2 in its 0.7 band and grows with
// its text. The ComponentStyle string names a style that is not one of the StiStyle objects
// created at the end of this method.
this.Text34 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text34)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text34)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text34)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 8.8D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text34)).ComponentStyle = "StoneLightHeaderStyle_TableSubHeader_Left";
((Stimulsoft.Report.Components.StiComponent)(this.Text34)).GrowToHeight = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text34)).Guid = "1ce4cedc89f5480591ce0013b745884d";
((Stimulsoft.Report.StiBase)(this.Text34)).Name = "Text34";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text34)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text34__GetValue);
// DataColumn type with its GetValue handler.
this.Text34.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text34.VertAlignment = StiVertAlignment.Center;
// A white bottom border, 2 wide, separates this sub-header from the rows below.
this.Text34.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
// The fill uses the same RGB as StyleStoneLightHeaderStyle's brush and border, while the bold font
// here differs from that style's regular 8-point font.
this.Text34.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))))));
this.Text34.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
this.Text34.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text34)).Interaction = null;
this.Text34.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text34.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text34.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand13)).Interaction = null;
// DataBand9 runs from y 1.9 to 2.4 inside Panel6 and is bound to its own business object guid,
// different from DataBand7 and DataBand8. It prints one 0.5-high row per item.
this.DataBand9 = new Stimulsoft.Report.Components.StiDataBand();
// A separate guid means this band iterates a different collection than the outer DataBand8.
this.DataBand9.BusinessObjectGuid = "e9e428dd33404b449e91a6113344140c";
((Stimulsoft.Report.Components.StiComponent)(this.DataBand9)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 1.9D, 8.8D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.DataBand9)).Guid = "73bd4a9525984a73a35e4b93dd19c975";
((Stimulsoft.Report.StiBase)(this.DataBand9)).Name = "DataBand9";
this.DataBand9.Sort = new string[0];
((Stimulsoft.Report.Components.StiContainer)(this.DataBand9)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.DataBand9)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text35 is the label column of each row, x 0 to 4.4. Word wrap is on (the third TextOptions
// flag), and CanGrow with GrowToHeight lets long labels make the row taller.
this.Text35 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text35)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text35)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text35)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 4.4D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text35)).ComponentStyle = "LeftCellStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text35)).GrowToHeight = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text35)).Guid = "af022fc523404b36ac8c65ffb3ee3ae6";
((Stimulsoft.Report.StiBase)(this.Text35)).Name = "Text35";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text35)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text35__GetValue);
// Two statements share this line: typographic text quality, then the DataColumn type whose value
// comes from Text35__GetValue.
this.Text35.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Typographic; this.Text35.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text35.VertAlignment = StiVertAlignment.Center;
this.Text35.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
// The fill uses the same RGB as StyleLeftCellStyle's brush and as the grid lines of the right-hand
// cells, so label cells form a shaded column.
this.Text35.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))))));
this.Text35.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
this.Text35.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text35)).Interaction = null;
this.Text35.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text35.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
// TextOptions(false, false, true, ...) turns word wrap on, the only flag that differs from the
// value cells.
this.Text35.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
// Text36 is the value column, x 4.4 to 8.8 (4.4 + 4.4). Unlike the label beside it, it has no
// CanGrow or GrowToHeight, so it keeps its 0.5 height. Its border draws only the top and left
// sides.
this.Text36 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text36)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.4D, 0D, 4.4D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text36)).ComponentStyle = "RightCellStyle";
((Stimulsoft.Report.StiBase)(this.Text36)).Name = "Text36";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text36)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text36__GetValue);
this.Text36.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text36.VertAlignment = StiVertAlignment.Center;
this.Text36.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text36.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
this.Text36.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
this.Text36.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text36)).Interaction = null;
this.Text36.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text36.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text36.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
// No relation or data source name; the band relies only on its guid.
this.DataBand9.DataRelationName = null;
this.DataBand9.DataSourceName = null;
((Stimulsoft.Report.Components.StiComponent)(this.DataBand9)).Interaction = null;
// HeaderBand14 runs from y 3.2 to 3.9 in Panel6 and heads the second small table of the left
// panel.
this.HeaderBand14 = new Stimulsoft.Report.Components.StiHeaderBand();
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand14)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 3.2D, 8.8D, 0.7D);
((Stimulsoft.Report.StiBase)(this.HeaderBand14)).Name = "HeaderBand14";
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand14)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.HeaderBand14)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text37 has the same geometry and look as Text34, but its type is Expression and its text comes
// from Text37__GetValue.
this.Text37 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text37)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text37)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text37)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.2D, 8.8D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text37)).ComponentStyle = "StoneLightHeaderStyle_TableSubHeader_Left";
((Stimulsoft.Report.Components.StiComponent)(this.Text37)).GrowToHeight = true;
((Stimulsoft.Report.StiBase)(this.Text37)).Name = "Text37";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text37)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text37__GetValue);
this.Text37.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
this.Text37.VertAlignment = StiVertAlignment.Center;
this.Text37.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
this.Text37.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))))));
this.Text37.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
this.Text37.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text37)).Interaction = null;
this.Text37.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text37.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text37.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
((Stimulsoft.Report.Components.StiComponent)(this.HeaderBand14)).Interaction = null;
// DataBand10 runs from y 4.7 to 5.2 and uses a third business object guid. Its bottom stays inside
// Panel6's designed height of 5.4.
this.DataBand10 = new Stimulsoft.Report.Components.StiDataBand();
this.DataBand10.BusinessObjectGuid = "07e1375482884b2e99c5874a24b17d16";
((Stimulsoft.Report.Components.StiComponent)(this.DataBand10)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 4.7D, 8.8D, 0.5D);
((Stimulsoft.Report.StiBase)(this.DataBand10)).Name = "DataBand10";
this.DataBand10.Sort = new string[0];
((Stimulsoft.Report.Components.StiContainer)(this.DataBand10)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.DataBand10)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Text38 is the label column of DataBand10, a copy of Text35's layout: x 0 to 4.4, shaded fill,
// word wrap and growth on.
this.Text38 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text38)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text38)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text38)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 4.4D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text38)).ComponentStyle = "LeftCellStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text38)).GrowToHeight = true;
((Stimulsoft.Report.StiBase)(this.Text38)).Name = "Text38";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text38)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text38__GetValue);
// Typographic text quality and the DataColumn type, set together on one line.
this.Text38.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Typographic; this.Text38.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text38.VertAlignment = StiVertAlignment.Center;
this.Text38.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
this.Text38.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))))));
this.Text38.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
this.Text38.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text38)).Interaction = null;
this.Text38.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text38.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
// Word wrap is on here too, so long labels wrap and grow the row instead of being clipped.
this.Text38.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
// Text39 is the value column, x 4.4 to 8.8. Text39_Conditions runs before it prints. Its
// TextProcess event goes to Text39_ConditionsTextValue, which receives the text as it is
// processed. CanGrow and GrowToHeight keep it level with a wrapped label beside it.
this.Text39 = new Stimulsoft.Report.Components.StiText();
((Stimulsoft.Report.Components.StiComponent)(this.Text39)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text39)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Text39)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.4D, 0D, 4.4D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.Text39)).ComponentStyle = "RightCellStyle";
((Stimulsoft.Report.Components.StiComponent)(this.Text39)).BeforePrint += new System.EventHandler(this.Text39_Conditions);
((Stimulsoft.Report.Components.StiSimpleText)(this.Text39)).TextProcess += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text39_ConditionsTextValue);
((Stimulsoft.Report.Components.StiComponent)(this.Text39)).GrowToHeight = true;
((Stimulsoft.Report.StiBase)(this.Text39)).Name = "Text39";
((Stimulsoft.Report.Components.StiSimpleText)(this.Text39)).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text39__GetValue);
// DataColumn type with a GetValue handler supplying the raw text before any TextProcess handling.
this.Text39.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
this.Text39.VertAlignment = StiVertAlignment.Center;
this.Text39.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.Text39.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
this.Text39.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
this.Text39.Indicator = null;
((Stimulsoft.Report.Components.StiComponent)(this.Text39)).Interaction = null;
// A left margin of 8 indents the text inside the cell. CheckBox3 also lies in this cell's left
// part, from 4.6 to 5.0.
this.Text39.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
this.Text39.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
this.Text39.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
// CheckBox3 sits over the left part of Text39: x 4.6 to 5.0, which is 0.2 inside Text39's left
// edge at 4.4, and 0.4 wide by 0.5 high. GetChecked picks a cross in a box when true and an empty
// box when false.
this.CheckBox3 = new Stimulsoft.Report.Components.StiCheckBox();
// The GetChecked result is evaluated per row, so each row can show its own state.
this.CheckBox3.GetChecked += new Stimulsoft.Report.Events.StiValueEventHandler(this.CheckBox3__GetChecked);
this.CheckBox3.CheckStyleForFalse = Stimulsoft.Report.Components.StiCheckStyle.NoneRectangle;
this.CheckBox3.CheckStyleForTrue = Stimulsoft.Report.Components.StiCheckStyle.CrossRectangle;
((Stimulsoft.Report.Components.StiComponent)(this.CheckBox3)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6D, 0D, 0.4D, 0.5D);
((Stimulsoft.Report.Components.StiComponent)(this.CheckBox3)).BeforePrint += new System.EventHandler(this.CheckBox3_Conditions);
// The transparent ContourColor is set here, and just below Enabled is set to false. A disabled
// component is not printed, so the checkbox appears only on rows where something, such as
// CheckBox3_Conditions run before printing, enables it again.
this.CheckBox3.ContourColor = System.Drawing.Color.Transparent;
((Stimulsoft.Report.Components.StiComponent)(this.CheckBox3)).Enabled = false;
((Stimulsoft.Report.StiBase)(this.CheckBox3)).Name = "CheckBox3";
// No border and a transparent brush, so only the check glyph itself is drawn.
this.CheckBox3.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
this.CheckBox3.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiComponent)(this.CheckBox3)).Interaction = null;
this.CheckBox3.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
// DataBand10 is bound only through its guid; no relation or data source name is given.
this.DataBand10.DataRelationName = null;
this.DataBand10.DataSourceName = null;
((Stimulsoft.Report.Components.StiComponent)(this.DataBand10)).Interaction = null;
((Stimulsoft.Report.Components.StiComponent)(this.Panel6)).Interaction = null;
// Panel7 is the right half: docked Right, x 9, 8.8 wide. Together with Panel6 that is 8.8 + 0.2 +
// 8.8 = 17.8, so a 0.2 gap separates the two halves. It grows and shrinks with its content.
this.Panel7 = new Stimulsoft.Report.Components.StiPanel();
((Stimulsoft.Report.Components.StiComponent)(this.Panel7)).CanGrow = true;
((Stimulsoft.Report.Components.StiComponent)(this.Panel7)).CanShrink = true;
((Stimulsoft.Report.Components.StiComponent)(this.Panel7)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(9D, 0D, 8.8D, 5.4D);
((Stimulsoft.Report.Components.StiComponent)(this.Panel7)).DockStyle = Stimulsoft.Report.Components.StiDockStyle.Right;
((Stimulsoft.Report.Components.StiComponent)(this.Panel7)).GrowToHeight = true;
((Stimulsoft.Report.StiBase)(this.Panel7)).Name = "Panel7";
((Stimulsoft.Report.Components.StiContainer)(this.Panel7)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.Panel7)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
// Clone2 is a clone component docked to Fill, taking all 8.8 × 5.4 of Panel7. No border or fill is
// drawn for it.
this.Clone2 = new Stimulsoft.Report.Components.StiClone();
((Stimulsoft.Report.Components.StiComponent)(this.Clone2)).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0D, 8.8D, 5.4D);
((Stimulsoft.Report.Components.StiComponent)(this.Clone2)).DockStyle = Stimulsoft.Report.Components.StiDockStyle.Fill;
((Stimulsoft.Report.StiBase)(this.Clone2)).Name = "Clone2";
((Stimulsoft.Report.Components.StiContainer)(this.Clone2)).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
((Stimulsoft.Report.Components.StiContainer)(this.Clone2)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
((Stimulsoft.Report.Components.StiComponent)(this.Clone2)).Interaction = null;
((Stimulsoft.Report.Components.StiComponent)(this.Panel7)).Interaction = null;
((Stimulsoft.Report.Components.StiComponent)(this.Panel5)).Interaction = null;
// DataBand8 is bound only through its BusinessObjectGuid, like DataBand7, which shares that guid.
this.DataBand8.DataSourceName = null;
((Stimulsoft.Report.Components.StiComponent)(this.DataBand8)).Interaction = null;
((Stimulsoft.Report.Components.StiComponent)(this.ConstantLoad)).Interaction = null;
// The same margins as LoadCycleImport: 1.6 left, right and top, 1.2 bottom. They give the 17.8 ×
// 26.9 printable area that every band position on this page relies on.
this.ConstantLoad.Margins = new Stimulsoft.Report.Components.StiMargins(1.6D, 1.6D, 1.6D, 1.2D);
// ConstantLoad gets its own watermark instance, set up like the other page's: a 100-point font and
// no text assigned here.
this.ConstantLoad_Watermark = new Stimulsoft.Report.Components.StiWatermark();
this.ConstantLoad_Watermark.Font = new System.Drawing.Font("Microsoft Sans Serif", 100F);
// Two statements share this line: the watermark brush with alpha 50 over black, about 20% opacity
// as on the other page, and the hookup of ConstantLoad_Rendering to this page's Rendering event.
this.ConstantLoad_Watermark.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))))))); this.ConstantLoad.Rendering += new System.EventHandler(this.ConstantLoad_Rendering);

//
// Image3
//
Stimulsoft.Report.StiReportResource imageImage3 = new Stimulsoft.Report.StiReportResource("Image3.res", "Image3", "Image"); this.ReportResources.Add(imageImage3);



            // The StiStyle objects below carry the Name strings that components use in
            // ComponentStyle. A component only picks up a style whose name matches its string
            // exactly, case and underscores included. TextContentStyle leaves both AllowUse flags
            // off, so it never imposes alignment.
            this.StyleTextContentStyle = new Stimulsoft.Report.StiStyle();
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleTextContentStyle)).Name = "TextContentStyle";
            // The border sides are None, so the RGB color given is never drawn.
            this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleTextContentStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleTextContentStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle.Image = null;
            // NegativeTextBrush is red in every style here, so negative numbers formatted through
            // these styles print red while other text keeps TextBrush.
            this.StyleTextContentStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleTextContentStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // TextContentStyleBold differs from TextContentStyle only in its bold font.
            this.StyleTextContentStyleBold = new Stimulsoft.Report.StiStyle();
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleTextContentStyleBold)).Name = "TextContentStyleBold";
            this.StyleTextContentStyleBold.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleTextContentStyleBold.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleTextContentStyleBold.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleTextContentStyleBold.Image = null;
            this.StyleTextContentStyleBold.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleTextContentStyleBold.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // HeadlineStyle is used by Text26 and Text30. AllowUseHorAlignment and
            // AllowUseVertAlignment let the style's alignment override the component's own. Only
            // VertAlignment is set, to Center, so horizontal alignment stays at the style's
            // default.
            this.StyleHeadlineStyle = new Stimulsoft.Report.StiStyle();
            this.StyleHeadlineStyle.AllowUseHorAlignment = true;
            this.StyleHeadlineStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleHeadlineStyle)).Description = "HeadlineStyle";
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleHeadlineStyle)).Name = "HeadlineStyle";
            // Center vertical alignment agrees with the Center set directly on Text26 and Text30.
            this.StyleHeadlineStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleHeadlineStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleHeadlineStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
            this.StyleHeadlineStyle.Image = null;
            this.StyleHeadlineStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            // The RGB 0, 95, 135 text color repeats the one set directly on Text26 and Text30.
            this.StyleHeadlineStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))))));
            
            // GrayHeaderStyle is used by Text31 and Text33. Its fill, all-sides border and white
            // text repeat the values set on those two components, so editing one place without the
            // other makes them differ.
            this.StyleGrayHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
            this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleGrayHeaderStyle)).Description = "GrayHeaderStyle";
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleGrayHeaderStyle)).Name = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.VertAlignment = StiVertAlignment.Center;
            // The border color equals the fill color (both RGB 60, 70, 75), so the border widens
            // the bar without a visible outline.
            this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
            this.StyleGrayHeaderStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))))));
            this.StyleGrayHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleGrayHeaderStyle.Image = null;
            this.StyleGrayHeaderStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleGrayHeaderStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White)));
            
            // StoneLightHeaderStyle uses a regular 8-point font. Text34 and Text37 set their font
            // to bold directly and name a longer style string than this one.
            this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
            this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleStoneLightHeaderStyle)).Description = "StoneLightHeaderStyle";
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleStoneLightHeaderStyle)).Name = "StoneLightHeaderStyle";
            // Vertical centering applies because AllowUseVertAlignment is on.
            this.StyleStoneLightHeaderStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.All, System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
            this.StyleStoneLightHeaderStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))))));
            this.StyleStoneLightHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleStoneLightHeaderStyle.Image = null;
            this.StyleStoneLightHeaderStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleStoneLightHeaderStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // TopLeftCellStyle has no border sides and a transparent fill, so it changes only
            // font, text color and vertical alignment.
            this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleTopLeftCellStyle)).Name = "TopLeftCellStyle";
            this.StyleTopLeftCellStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleTopLeftCellStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleTopLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTopLeftCellStyle.Image = null;
            this.StyleTopLeftCellStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleTopLeftCellStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // LeftCellStyle matches the label cells Text35 and Text38: a light fill with a 2-wide
            // white bottom border that separates rows.
            this.StyleLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleLeftCellStyle)).Name = "LeftCellStyle";
            this.StyleLeftCellStyle.VertAlignment = StiVertAlignment.Center;
            // The bottom-only white border draws a gap line between stacked label cells on top of
            // the shaded fill.
            this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), true);
            this.StyleLeftCellStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))))));
            this.StyleLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle.Image = null;
            this.StyleLeftCellStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleLeftCellStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // RightCellStyle matches the value cells: transparent fill with Top and Left borders
            // in the same RGB as the label fill. A column of such cells shares single divider
            // lines.
            this.StyleRightCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle.AllowUseHorAlignment = true;
            this.StyleRightCellStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleRightCellStyle)).Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleRightCellStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleRightCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle.Image = null;
            this.StyleRightCellStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleRightCellStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // PageHeaderStyle aligns text to the bottom at 11 points, matching Text25, the one
            // component that uses it.
            this.StylePageHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageHeaderStyle.AllowUseHorAlignment = true;
            this.StylePageHeaderStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StylePageHeaderStyle)).Description = "PageHeaderStyle";
            ((Stimulsoft.Report.StiBaseStyle)(this.StylePageHeaderStyle)).Name = "PageHeaderStyle";
            this.StylePageHeaderStyle.VertAlignment = StiVertAlignment.Bottom;
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StylePageHeaderStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StylePageHeaderStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // PageFooterStyle switches on only AllowUseVertAlignment. The footer fields therefore
            // keep their own horizontal alignment: Text27 stays Right, Text29 stays Center and
            // Text28 stays at its default, while all three are centered vertically.
            this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StylePageFooterStyle)).Description = "PageFooterStyle";
            ((Stimulsoft.Report.StiBaseStyle)(this.StylePageFooterStyle)).Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StylePageFooterStyle.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StylePageFooterStyle.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // RightCellStyle_Center is the style of TableCell11 to TableCell19. Unlike
            // RightCellStyle, it also sets HorAlignment Center, which it applies because
            // AllowUseHorAlignment is on.
            this.StyleRightCellStyle_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleRightCellStyle_Center)).Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleRightCellStyle_Center.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleRightCellStyle_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Center.Image = null;
            this.StyleRightCellStyle_Center.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleRightCellStyle_Center.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // RightCellStyle_Th is the bold variant of RightCellStyle, with the same Top and Left
            // border and transparent fill.
            this.StyleRightCellStyle_Th = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleRightCellStyle_Th)).Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = StiVertAlignment.Center;
            this.StyleRightCellStyle_Th.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleRightCellStyle_Th.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleRightCellStyle_Th.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
            
            // RightCellStyle_Th_Inner keeps the bold font but draws only a Left border, so cells
            // using it show no top divider.
            this.StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            ((Stimulsoft.Report.StiBaseStyle)(this.StyleRightCellStyle_Th_Inner)).Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = StiVertAlignment.Center;
            // Left-only border in the same RGB as the other cell styles.
            this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black))), false);
            this.StyleRightCellStyle_Th_Inner.Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
            this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Inner.Image = null;
            this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red)));
            this.StyleRightCellStyle_Th_Inner.TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
        }
    }
}
