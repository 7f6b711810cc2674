namespace Reports
{
    using System;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    
    
    public partial class Report : Stimulsoft.Report.StiReport
    {
        
        #region Components
        /// <summary>
        /// Component fields for the report's pages, bands, texts, tables and cells. The BeforePrint
        /// handlers below write to Text8, Text11, Text5 and Text7 through these fields rather than
        /// through the event sender, so each field must refer to the component actually being
        /// printed.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page1;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text1;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive1;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand3;
        public Stimulsoft.Report.Components.StiText Text8;
        public Stimulsoft.Report.Components.StiText Text10;
        public Stimulsoft.Report.Components.StiText Text11;
        public Stimulsoft.Report.Components.StiImage Image1;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiPage Page2;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand2;
        public Stimulsoft.Report.Components.StiText Text3;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand1;
        public Stimulsoft.Report.Components.StiText Text5;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiPanel Panel1;
        public Stimulsoft.Report.Components.Table.StiTable Table4;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell3;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell4;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell5;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell6;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell7;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell8;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell9;
        public Stimulsoft.Report.Components.Table.StiTable Table1;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell1;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell2;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell3;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell4;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell5;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell6;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell7;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell8;
        public Stimulsoft.Report.Components.Table.StiTableCellImage TableCellImage1;
        public Stimulsoft.Report.Components.StiText Text4;
        #endregion Components
        
        #region Styles
        /// <summary>
        /// Named styles available to the components; none of the handlers in this class reads or
        /// changes them.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTextContentStyle;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_TopCopy1;
        public Stimulsoft.Report.StiStyle StyleTextContentStyleBold;
        public Stimulsoft.Report.StiStyle StyleHeadlineStyle;
        public Stimulsoft.Report.StiStyle StyleGrayHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleTopLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle;
        public Stimulsoft.Report.StiStyle StylePageHeaderStyle;
        public Stimulsoft.Report.StiStyle StylePageFooterStyle;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Center;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Center;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_BorderTop;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader_Left;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Top;
        public Stimulsoft.Report.StiStyle StyleTextContentStyle2nd;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Top;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Center_Text;
        public Stimulsoft.Report.StiStyle StyleDQ_Conn_Header;
        public Stimulsoft.Report.StiStyle StyleDQ_Conn_Row;
        #endregion Styles
        
        #region Variables
        /// <summary>
        /// Business objects that supply the report's data. Only ControlUnitData is read by the
        /// handlers here, and any handler that reads one of its members throws
        /// NullReferenceException if the field is still null at render time.
        /// </summary>
        public Reports.Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
        public Reports.Report.LogoDataBusinessObject LogoData;
        public Reports.Report.TopologyDataBusinessObject TopologyData;
        public Reports.Report.ControlUnitDataBusinessObject ControlUnitData;
        #endregion Variables
        
        #region Constructors
        /// <summary>
        /// Runs InitializeComponent during construction, so whatever it prepares is in place before
        /// any handler below can be invoked.
        /// </summary>
        public Report()
        {
            this.InitializeComponent();
        }
        #endregion Constructors
        
        #region Methods
        /// <summary>
        /// Converts IsImageFilled to bool through StiReport.ChangeType rather than a plain cast,
        /// then disables the sender component when the result is false. A true value leaves Enabled
        /// as it was, so this handler can switch a component off but never back on.
        /// </summary>
        private void Page1_Conditions(object sender, System.EventArgs e)
        {
            if ((!((bool)(Stimulsoft.Report.StiReport.ChangeType(this.ControlUnitData.IsImageFilled, typeof(bool), true)))))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }
        
        /// <summary>
        /// Builds the caption as group name, a spaced slash, then device name. For example, a
        /// GroupName of "Line A" with a DeviceNameText of "Unit 3" gives "Line A / Unit 3". Each
        /// part goes through CorrectNegativeZero and the report's ToString separately before the
        /// strings are joined.
        /// </summary>
        public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = (((this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.GeneralLabels.GroupName), true) + " / ") 
                        + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.GeneralLabels.DeviceNameText), true)));
        }
        
        /// <summary>
        /// Sets the tag of Text8 to "Page" each time it is about to print. The handler targets the
        /// Text8 field, not the sender, so it has an effect only if that field holds the component
        /// being printed.
        /// </summary>
        public void Text8_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)(this.Text8)).TagValue = "Page";
        }
        
        public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ("© Siemens " + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(base.Today)), true));
        }
        
        /// <summary>
        /// Tags Text11 with "ExportDate" before it prints, in the same way Text8 receives "Page".
        /// Any lookup by tag has to use these exact strings.
        /// </summary>
        public void Text11_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)(this.Text11)).TagValue = "ExportDate";
        }
        
        /// <summary>
        /// Shows ControlUnitData.Title, formatted through the same CorrectNegativeZero and ToString
        /// path as the other values.
        /// </summary>
        public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Title), true);
        }
        
        /// <summary>
        /// Disables the sender when the table title, lowercased as a string, equals the lowercased
        /// conversion of an empty string, so an empty title switches the component off. Title is
        /// cast to object and ToString is called on it directly, so a null Title throws
        /// NullReferenceException instead of disabling anything.
        /// </summary>
        private void Page2_Conditions(object sender, System.EventArgs e)
        {
            if ((((object)(this.ControlUnitData.Table.Headers.Title)).ToString().ToLower() 
                        == this.ToString(((object)(""))).ToLower()))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }
        
        /// <summary>
        /// Repeats the group and device caption built for Text1. The two handlers are independent
        /// copies, so a format change in one has to be made in the other to keep both captions
        /// alike.
        /// </summary>
        public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ((this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.GeneralLabels.GroupName), true) 
                        + " / ") 
                        + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.GeneralLabels.DeviceNameText), true));
        }
        
        /// <summary>
        /// Tags Text5 with "Page", matching the tag given to Text8.
        /// </summary>
        public void Text5_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)(this.Text5)).TagValue = "Page";
        }
        
        public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ("© Siemens " + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(base.Today)), true));
        }
        
        /// <summary>
        /// Tags Text7 with "ExportDate", matching the tag given to Text11.
        /// </summary>
        public void Text7_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)(this.Text7)).TagValue = "ExportDate";
        }
        
        /// <summary>
        /// Disables the sender when the Numbering entry of the table rows is either a null
        /// reference or DBNull.Value. The check accepts both forms of a missing value. Any other
        /// value, including an empty string, leaves the component enabled.
        /// </summary>
        private void Panel1_Conditions(object sender, System.EventArgs e)
        {
            if (((this.ControlUnitData.Table.Rows["Numbering"] == null) 
                        || (this.ControlUnitData.Table.Rows["Numbering"] == System.DBNull.Value)))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }
        
        /// <summary>
        /// The Table4 cells hold the column captions, and each one is read from the matching member
        /// of ControlUnitData.Table.Headers. Lenght and RecommendedLenght are used exactly as the
        /// business object names them.
        /// </summary>
        public void Table4_Cell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.Numbering), true);
        }
        
        public void Table4_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.From), true);
        }
        
        public void Table4_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.FromPort), true);
        }
        
        public void Table4_Cell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.To), true);
        }
        
        public void Table4_Cell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.ToPort), true);
        }
        
        public void Table4_Cell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.Lenght), true);
        }
        
        public void Table4_Cell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.RecommendedLenght), true);
        }
        
        public void Table4_Cell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.Comment), true);
        }
        
        public void Table4_Cell9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Status is read from Headers like the other captions and goes through the same
            // formatting.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.Status), true);
        }
        
        /// <summary>
        /// The TableCell handlers fill the data row from ControlUnitData.Table.Rows. They use the
        /// same fields in the same order as the first eight Table4 captions, Numbering through
        /// Comment, so a caption and its value line up by position.
        /// </summary>
        public void TableCell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Reads Numbering through a property, whereas Panel1_Conditions tests it through the
            // string indexer Rows["Numbering"].
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.Numbering), true);
        }
        
        public void TableCell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.From), true);
        }
        
        public void TableCell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.FromPort), true);
        }
        
        public void TableCell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.To), true);
        }
        
        public void TableCell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.ToPort), true);
        }
        
        public void TableCell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.Lenght), true);
        }
        
        public void TableCell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.RecommendedLenght), true);
        }
        
        public void TableCell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Rows.Comment), true);
        }
        
        /// <summary>
        /// Prints Headers.Title, the same value that Page2_Conditions compares with an empty
        /// string.
        /// </summary>
        public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ControlUnitData.Table.Headers.Title), true);
        }
        
        /// <summary>
        /// Runs when rendering ends and passes the whole report instance to the static
        /// StiSimpleText.CheckEndRenderRuntimes. It reads no ControlUnitData, so it does not depend
        /// on the business objects being set.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
        #endregion Methods
    }
}
