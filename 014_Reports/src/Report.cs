/*
 * Defines a Stimulsoft report whose fields hold its single page, bands, text boxes, images,
 * tables, panels, watermark and styles, and whose event handlers fill them in while the report
 * renders. The GetValue handlers read one member of RotaryMotorDevicePropertiesData, pass it
 * through CorrectNegativeZero and format it with ToString. The GetBookmark handlers supply
 * bookmark text, and the BeforePrint handlers stamp fixed TagValue labels onto components. The
 * Conditions handlers hide a section when its data is absent, judged by IsFilled or by a null or
 * DBNull "HeaderText" entry, or restyle a column when derated values exist. Every handler reads
 * the business-object fields, so those fields must be assigned before rendering starts.
 */
#region Using directives
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
#endregion Using directives

namespace Reports
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Read only by the bookmark handlers of Text42 and Text1, which both use its
        /// IdentifiableText, while the visible text of those components comes from
        /// RotaryMotorDevicePropertiesData.
        /// </summary>
        public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
        public Report.LogoDataBusinessObject LogoData;
        /// <summary>
        /// Source for nearly every displayed value and every visibility decision. Its sections
        /// (GeneralLabels, ArticleData, CatalogData, MechanicalBrakeCatalogDataValues,
        /// DetailsAndOptions, MotorPeakValues, MotorEffectiveValues, MotorUtilization,
        /// MechanicalBrakeSuitabilityValues) each feed one block of the page. Sections are read
        /// both as properties (.HeaderText) and by string index (["HeaderText"]), and the indexed
        /// form drives the null and DBNull checks.
        /// </summary>
        public Report.RotaryMotorDevicePropertiesDataBusinessObject RotaryMotorDevicePropertiesData;
        /// <summary>
        /// The only page declared here; every band, panel and table below is laid out on it.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page2;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text12;
        public Stimulsoft.Report.Components.StiImage Image2;
        public Stimulsoft.Report.Components.StiText Text42;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        public Stimulsoft.Report.Components.StiText Text118;
        public Stimulsoft.Report.Components.StiText Text13;
        public Stimulsoft.Report.Components.StiText Text14;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
        public Stimulsoft.Report.Components.StiText Text1;
        public Stimulsoft.Report.Components.StiImage Image3;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand2;
        public Stimulsoft.Report.Components.StiText Text5;
        /// <summary>
        /// Its rows are shown only when RotaryMotorDevicePropertiesData.IsFilled converts to true,
        /// the same test that gates HeaderBand2.
        /// </summary>
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        public Stimulsoft.Report.Components.StiPanel Panel0;
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiImage Image1;
        /// <summary>
        /// Per-row cell holding ArticleData's ArticleNumber, next to Text7, which holds the
        /// Description of the same row.
        /// </summary>
        public Stimulsoft.Report.Components.StiText DataArticlesDictionary_Value;
        public Stimulsoft.Report.Components.StiPanel Panel9;
        public Stimulsoft.Report.Components.StiPanel Panel1;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand4;
        public Stimulsoft.Report.Components.StiText Text9;
        public Stimulsoft.Report.Components.StiDataBand Data2;
        public Stimulsoft.Report.Components.StiText Text18;
        /// <summary>
        /// With DataDataDictionary_Value and Text18 this forms the catalog row: Name, Value, and a
        /// DeratedValue cell that is restyled only when derated values exist.
        /// </summary>
        public Stimulsoft.Report.Components.StiText DataDataDictionary_Key;
        public Stimulsoft.Report.Components.StiText DataDataDictionary_Value;
        public Stimulsoft.Report.Components.StiHeaderBand MechanicalBrakeTableHeaderContainer;
        public Stimulsoft.Report.Components.StiText MechanicalBrakeTableHeader;
        public Stimulsoft.Report.Components.StiDataBand MechanicalBrakeTableContainer;
        /// <summary>
        /// Shows the brake row's UnderOperatingConditionValue, but its visibility test reads
        /// CatalogData.HasDeratedValues, so the catalog flag governs both tables' derated columns.
        /// </summary>
        public Stimulsoft.Report.Components.StiText DeratedValueColumn;
        public Stimulsoft.Report.Components.StiText NameColumn;
        public Stimulsoft.Report.Components.StiText ActualValueColumn;
        public Stimulsoft.Report.Components.StiFooterBand FooterBand1;
        public Stimulsoft.Report.Components.StiText MechanicalBrakeAdditionalInfoText;
        public Stimulsoft.Report.Components.StiPanel Panel10;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand8;
        public Stimulsoft.Report.Components.StiText Text23;
        /// <summary>
        /// Groups DataBand4 rows by DetailsAndOptions.OptionWMlfbs.GroupName; see
        /// GroupHeaderBand1__GetValue.
        /// </summary>
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiDataBand DataBand4;
        public Stimulsoft.Report.Components.StiText Text25;
        public Stimulsoft.Report.Components.StiText Text30;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand10;
        public Stimulsoft.Report.Components.StiText Text24;
        public Stimulsoft.Report.Components.StiDataBand DataBand5;
        public Stimulsoft.Report.Components.StiImage Image4;
        public Stimulsoft.Report.Components.StiDataBand DataBand8;
        public Stimulsoft.Report.Components.StiPanel Panel6;
        public Stimulsoft.Report.Components.StiPanel Panel7;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand12;
        public Stimulsoft.Report.Components.StiText Text21;
        /// <summary>
        /// Table4 and Table5 have the same four columns (Name, RequiredValue, AvailableValue,
        /// Utilization), fed from MotorPeakValues and MotorEffectiveValues respectively.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTable Table4;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell3;
        public Stimulsoft.Report.Components.Table.StiTableCell Table4_Cell4;
        public Stimulsoft.Report.Components.StiPanel Panel8;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand13;
        public Stimulsoft.Report.Components.StiText Text22;
        public Stimulsoft.Report.Components.Table.StiTable Table5;
        public Stimulsoft.Report.Components.Table.StiTableCell Table5_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell Table5_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table5_Cell3;
        public Stimulsoft.Report.Components.Table.StiTableCell Table5_Cell4;
        public Stimulsoft.Report.Components.StiPanel Panel4;
        public Stimulsoft.Report.Components.StiPanel Panel3;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand11;
        public Stimulsoft.Report.Components.StiText Text32;
        /// <summary>
        /// Columns Name, ActualValue, LimitValue and Unit are filled by handlers from
        /// MotorUtilization; the fifth cell is an image and has no value handler among these
        /// handlers.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTable Table2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table2_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell Table2_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table2_Cell3;
        public Stimulsoft.Report.Components.Table.StiTableCell Table2_Cell4;
        public Stimulsoft.Report.Components.Table.StiTableCellImage Table2_Cell5;
        public Stimulsoft.Report.Components.StiHeaderBand MechanicalBrakeSuitabilityHader;
        public Stimulsoft.Report.Components.StiText Text4;
        /// <summary>
        /// Its cells keep Table1_ names even though the table itself has a descriptive name; the
        /// header band above it is MechanicalBrakeSuitabilityHader.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTable MechanicalBrakeSuitabilityTable;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell4;
        public Stimulsoft.Report.Components.Table.StiTableCellImage Table1_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell3;
        public Stimulsoft.Report.Components.StiPanel Panel2;
        public Stimulsoft.Report.Components.StiPanel Panel5;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand9;
        public Stimulsoft.Report.Components.StiText Text20;
        public Stimulsoft.Report.Components.Table.StiTable Table3;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell1;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell2;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell3;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell4;
        public Stimulsoft.Report.Components.Table.StiTableCellImage TableCellImage1;
        public Stimulsoft.Report.Components.StiPanel Panel11;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand7;
        public Stimulsoft.Report.Components.StiText Text26;
        public Stimulsoft.Report.Components.StiDataBand DataBand7;
        public Stimulsoft.Report.Components.StiText Text27;
        public Stimulsoft.Report.Components.StiText Text28;
        public Stimulsoft.Report.Components.StiText Text29;
        public Stimulsoft.Report.Components.StiPanel Panel12;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand1;
        public Stimulsoft.Report.Components.StiText Text3;
        public Stimulsoft.Report.Components.StiDataBand DataBand3;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiText Text8;
        
        public Stimulsoft.Report.Components.StiWatermark Page2_Watermark;
        /// <summary>
        /// Named styles used by the components. The Conditions handlers apply a style by the string
        /// name "RightCellStyle", so renaming that style breaks those handlers silently rather than
        /// at compile time.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTextContentStyle;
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
        #region StiReport.Engine
        #endregion StiReport.Engine

        /// <summary>
        /// Builds the report object; the constructor does nothing beyond InitializeComponent.
        /// </summary>
        public Report()
        {
            // Creates and wires the components declared above. Without it the fields stay null and
            // none of the handlers are attached.
            InitializeComponent();
        }

        #region Event handlers.
        /// <summary>
        /// Bookmark for the page-header title uses GeneralLabels.DeviceName; the false flag differs
        /// from the true passed by the GetValue handlers, so bookmark text may be formatted
        /// differently from displayed text.
        /// </summary>
        public void Text12__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, RotaryMotorDevicePropertiesData.GeneralLabels.DeviceName, false);
            
        }

        /// <summary>
        /// Runs before Text12 is printed and tags it "PageName", so code that walks the rendered
        /// components can locate the title by tag instead of by component name.
        /// </summary>
        public void Text12_BeforePrint(object sender, EventArgs e)
        {
            (Text12).TagValue = "PageName";
        }

        /// <summary>
        /// Stamps a fixed logo tag on the header image each time it is printed, letting consumers
        /// of the rendered report find the logo by tag.
        /// </summary>
        public void Image2_BeforePrint(object sender, EventArgs e)
        {
            (Image2).TagValue = "SiemensLogo";
        }

        /// <summary>
        /// The header text's bookmark comes from DevicePropertiesData.IdentifiableText, while its
        /// visible value comes from GeneralLabels.GroupName, so the bookmark tree and the printed
        /// header can show different strings.
        /// </summary>
        public void Text42__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
            
        }

        /// <summary>
        /// Displayed header text: GeneralLabels.GroupName after negative-zero correction, formatted
        /// through the report's ToString.
        /// </summary>
        public void Text42__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.GeneralLabels.GroupName), true);
        }

        public void Text42_BeforePrint(object sender, EventArgs e)
        {
            (Text1).TagValue = "Header";
        }

        /// <summary>
        /// Tags the footer page-number text "Page" for lookup in the rendered output.
        /// </summary>
        public void Text118_BeforePrint(object sender, EventArgs e)
        {
            (Text118).TagValue = "Page";
        }

        public void Text13__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = "© Siemens AG " + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(DateTime.Today)), true);
        }

        /// <summary>
        /// Tags the footer text "ExportDate" so the export timestamp can be found by tag.
        /// </summary>
        public void Text14_BeforePrint(object sender, EventArgs e)
        {
            (Text14).TagValue = "ExportDate";
        }

        /// <summary>
        /// Same bookmark source as Text42: DevicePropertiesData.IdentifiableText.
        /// </summary>
        public void Text1__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
            
        }

        /// <summary>
        /// Title-band text is GeneralLabels.DeviceNameText, whereas the page-header bookmark used
        /// GeneralLabels.DeviceName, a different member.
        /// </summary>
        public void Text1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.GeneralLabels.DeviceNameText), true);
        }

        /// <summary>
        /// Tags the title text "Header".
        /// </summary>
        public void Text1_BeforePrint(object sender, EventArgs e)
        {
            (Text1).TagValue = "Header";
        }

        /// <summary>
        /// Hides the detailed-information header when IsFilled converts to false. When it is true
        /// the handler does nothing, so Enabled keeps whatever value it already had; the handler
        /// can switch the band off but never on.
        /// </summary>
        private void HeaderBand2_Conditions(object sender, EventArgs e)
        {
            if ((bool)StiReport.ChangeType(RotaryMotorDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        public void Text5__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.GeneralLabels.DetailedInformationText), true);
        }

        /// <summary>
        /// Same IsFilled test as HeaderBand2, so the detailed-information header and its rows
        /// disappear together; changing one test without the other leaves a header without rows or
        /// rows without a header.
        /// </summary>
        private void DataBand2_Conditions(object sender, EventArgs e)
        {
            if ((bool)StiReport.ChangeType(RotaryMotorDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Per-row article description from ArticleData.DataRows; DataBand1 iterates these rows, so
        /// the value changes with each row printed.
        /// </summary>
        public void Text7__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.ArticleData.DataRows.Description), true);
        }

        public void DataArticlesDictionary_Value__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.ArticleData.DataRows.ArticleNumber), true);
        }

        /// <summary>
        /// Catalog section heading from CatalogData.HeaderText.
        /// </summary>
        public void Text9__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.CatalogData.HeaderText), true);
        }

        /// <summary>
        /// Only acts when CatalogData.HasDeratedValues is true: it applies the "RightCellStyle"
        /// style and enables the cell. When the flag is false nothing runs, so the cell keeps its
        /// existing enabled state and style.
        /// </summary>
        private void Text18_Conditions(object sender, EventArgs e)
        {
            if ((bool)StiReport.ChangeType(RotaryMotorDevicePropertiesData.CatalogData.HasDeratedValues, typeof(bool), true) == true)
            {
                StiConditionHelper.Apply(sender, "RightCellStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        /// <summary>
        /// Derated value of the current catalog row.
        /// </summary>
        public void Text18__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.CatalogData.DataRows.DeratedValue), true);
        }

        /// <summary>
        /// Name of the current catalog row, shown beside DataDataDictionary_Value and, when
        /// present, the derated value.
        /// </summary>
        public void DataDataDictionary_Key__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.CatalogData.DataRows.Name), true);
        }

        public void DataDataDictionary_Value__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.CatalogData.DataRows.Value), true);
        }

        /// <summary>
        /// Hides the brake table header when the "HeaderText" entry of
        /// MechanicalBrakeCatalogDataValues is null or DBNull.Value. Both checks are needed because
        /// a missing value and a database null are distinct objects; an empty string passes both
        /// and keeps the header visible.
        /// </summary>
        private void MechanicalBrakeTableHeaderContainer_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Brake table heading from MechanicalBrakeCatalogDataValues.HeaderText.
        /// </summary>
        public void MechanicalBrakeTableHeader__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues.HeaderText), true);
        }

        /// <summary>
        /// Repeats the header's HeaderText test so the brake rows vanish together with their
        /// heading.
        /// </summary>
        private void MechanicalBrakeTableContainer_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Same logic as Text18_Conditions and driven by the same CatalogData.HasDeratedValues
        /// flag: when true it styles the column with "RightCellStyle" and enables it; when false it
        /// leaves the column untouched.
        /// </summary>
        private void DeratedValueColumn_Conditions(object sender, EventArgs e)
        {
            if ((bool)StiReport.ChangeType(RotaryMotorDevicePropertiesData.CatalogData.HasDeratedValues, typeof(bool), true) == true)
            {
                StiConditionHelper.Apply(sender, "RightCellStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        /// <summary>
        /// Fills the derated column with UnderOperatingConditionValue of the current brake row.
        /// </summary>
        public void DeratedValueColumn__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues.DataRows.UnderOperatingConditionValue), true);
        }

        /// <summary>
        /// Name of the current brake row; ActualValueColumn shows its Value.
        /// </summary>
        public void NameColumn__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues.DataRows.Name), true);
        }

        public void ActualValueColumn__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MechanicalBrakeCatalogDataValues.DataRows.Value), true);
        }

        /// <summary>
        /// The brake footer is shown only when CatalogData.HasDeratedValues is true. For example,
        /// if the flag is false the footer is disabled, and the derated columns above are not
        /// switched on either, so the note never appears without them.
        /// </summary>
        private void FooterBand1_Conditions(object sender, EventArgs e)
        {
            if ((bool)StiReport.ChangeType(RotaryMotorDevicePropertiesData.CatalogData.HasDeratedValues, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Footer note text from GeneralLabels.MechanicalBrakeText.
        /// </summary>
        public void MechanicalBrakeAdditionalInfoText__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.GeneralLabels.MechanicalBrakeText), true);
        }

        /// <summary>
        /// Hides the details-and-options panel when DetailsAndOptions has no usable "HeaderText",
        /// using the same null-or-DBNull test as the other panels.
        /// </summary>
        private void Panel10_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.DetailsAndOptions["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.DetailsAndOptions["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Details-and-options heading from DetailsAndOptions.HeaderText.
        /// </summary>
        public void Text23__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.DetailsAndOptions.HeaderText), true);
        }

        /// <summary>
        /// Supplies the raw, unformatted group key for GroupHeaderBand1. A new group starts
        /// whenever this value changes between consecutive rows, so rows with GroupName A, A, B, A
        /// produce three groups rather than two unless the data arrives sorted.
        /// </summary>
        public void GroupHeaderBand1__GetValue(object sender, StiValueEventArgs e)
        {
            e.Value = RotaryMotorDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.GroupName;
        }

        /// <summary>
        /// Displayed group caption: the same GroupName as the group key, but corrected and
        /// formatted through ToString.
        /// </summary>
        public void Text2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.GroupName), true);
        }

        /// <summary>
        /// Option name of the current row inside its group; Text30 shows its value.
        /// </summary>
        public void Text25__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.Name), true);
        }

        public void Text30__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.Value), true);
        }

        /// <summary>
        /// Motor-characteristics header uses the same IsFilled gate as HeaderBand2 and DataBand2.
        /// </summary>
        private void HeaderBand10_Conditions(object sender, EventArgs e)
        {
            if ((bool)StiReport.ChangeType(RotaryMotorDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Motor-characteristics heading from GeneralLabels.MotorCharacteristicsText.
        /// </summary>
        public void Text24__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.GeneralLabels.MotorCharacteristicsText), true);
        }

        /// <summary>
        /// Paired with HeaderBand10_Conditions so the motor-characteristics rows hide with their
        /// header.
        /// </summary>
        private void DataBand5_Conditions(object sender, EventArgs e)
        {
            if ((bool)StiReport.ChangeType(RotaryMotorDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Hides the peak-values panel, and with it Table4, when MotorPeakValues has no usable
        /// "HeaderText".
        /// </summary>
        private void Panel7_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.MotorPeakValues["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.MotorPeakValues["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Peak-values heading from MotorPeakValues.HeaderText.
        /// </summary>
        public void Text21__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorPeakValues.HeaderText), true);
        }

        /// <summary>
        /// The four Table4 handlers read Name, RequiredValue, AvailableValue and Utilization from
        /// the current MotorPeakValues row.
        /// </summary>
        public void Table4_Cell1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorPeakValues.DataRows.Name), true);
        }

        public void Table4_Cell2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorPeakValues.DataRows.RequiredValue), true);
        }

        public void Table4_Cell3__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorPeakValues.DataRows.AvailableValue), true);
        }

        public void Table4_Cell4__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorPeakValues.DataRows.Utilization), true);
        }

        /// <summary>
        /// Hides the effective-values panel, and Table5 inside it, when MotorEffectiveValues lacks
        /// a usable "HeaderText".
        /// </summary>
        private void Panel8_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.MotorEffectiveValues["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.MotorEffectiveValues["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        public void Text22__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorEffectiveValues.HeaderText), true);
        }

        /// <summary>
        /// Table5 handlers mirror Table4 column for column but read MotorEffectiveValues rows.
        /// </summary>
        public void Table5_Cell1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorEffectiveValues.DataRows.Name), true);
        }

        public void Table5_Cell2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorEffectiveValues.DataRows.RequiredValue), true);
        }

        public void Table5_Cell3__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorEffectiveValues.DataRows.AvailableValue), true);
        }

        public void Table5_Cell4__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorEffectiveValues.DataRows.Utilization), true);
        }

        /// <summary>
        /// Tests DetailsAndOptions rather than a motor section, so Panel4 is shown or hidden in
        /// step with Panel10.
        /// </summary>
        private void Panel4_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.DetailsAndOptions["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.DetailsAndOptions["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Hides the utilization panel and Table2 when MotorUtilization has no usable "HeaderText".
        /// </summary>
        private void Panel3_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.MotorUtilization["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.MotorUtilization["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Utilization heading from MotorUtilization.HeaderText.
        /// </summary>
        public void Text32__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorUtilization.HeaderText), true);
        }

        /// <summary>
        /// Table2 text cells read Name, ActualValue, LimitValue and Unit from the current
        /// MotorUtilization row, one handler per column.
        /// </summary>
        public void Table2_Cell1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorUtilization.DataRows.Name), true);
        }

        public void Table2_Cell2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorUtilization.DataRows.ActualValue), true);
        }

        public void Table2_Cell3__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorUtilization.DataRows.LimitValue), true);
        }

        public void Table2_Cell4__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MotorUtilization.DataRows.Unit), true);
        }

        /// <summary>
        /// Hides the brake-suitability header band when MechanicalBrakeSuitabilityValues lacks a
        /// usable "HeaderText".
        /// </summary>
        private void MechanicalBrakeSuitabilityHader_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Repeats the header band's test on the heading text itself, so Text4 is disabled even
        /// when its band's state is decided separately.
        /// </summary>
        private void Text4_Conditions(object sender, EventArgs e)
        {
            if (RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues["HeaderText"] == null || 
                RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Brake-suitability heading from MechanicalBrakeSuitabilityValues.HeaderText; it is
        /// computed only while Text4 remains enabled.
        /// </summary>
        public void Text4__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues.HeaderText), true);
        }


        #endregion Event handlers.
    }
}
