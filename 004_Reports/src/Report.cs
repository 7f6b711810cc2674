/*
 * Builds a Stimulsoft data-sheet report for a motor or drive system. Fields hold the page's bands,
 * panels, texts, images, watermark and styles, and event handlers fill in component content while
 * the report renders. Most GetValue handlers read one property of
 * MotorOrDriveSystemDevicePropertiesData, pass it through
 * StiGeneralFormatService.CorrectNegativeZero and convert it with the report's ToString. That
 * property comes from the general labels, the article rows or one of the data blocks named by
 * position, such as upper left or middle right. GetBookmark handlers build bookmark text, and
 * BeforePrint handlers set fixed tag strings on header and footer components. The handlers
 * dereference the business-object fields without null checks, so those objects need to be set
 * before rendering.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Units;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;

#endregion Using directives

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Page2 is the only page field declared here. The fields that follow are its components,
        /// roughly in layout order: page header, page footer, report title, then the data blocks.
        /// Handlers reach components through these fields, so renaming a field means updating every
        /// handler that uses it.
        /// </summary>
        public StiPage Page2;
        public StiPageHeaderBand PageHeaderBand1;
        public StiText Text12;
        public StiImage Image2;
        public StiText Text42;
        public StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public StiPageFooterBand PageFooterBand2;
        public StiText Text118;
        public StiText PageFooterLeftBlockText;
        public StiText Text14;
        /// <summary>
        /// The title band holds Text1, whose content is the device name text from the general
        /// labels, and Image3.
        /// </summary>
        public StiReportTitleBand ReportTitleBand2;
        public StiText Text1;
        public StiImage Image3;
        /// <summary>
        /// The detailed-information block starts here. Its header text comes from
        /// GeneralLabels.DetailedInformationText, and ArticleDataBand below lists the article rows
        /// with a description, an image and an article number.
        /// </summary>
        public StiHeaderBand MotorOrDriveSystem_HeaderBand;
        public StiText DataBlockHeader_Text;
        public StiDataBand ArticleDataBand;
        public StiText ArticleDescriptionText;
        public StiImage ArticleImage;
        public StiText DataArticlesDictionary_Value;
        /// <summary>
        /// This container band lays the catalogue tables out in two panels. The left panel holds
        /// the motor, the 87 Hz standard asynchronous motor, the geared motor and the mechanical
        /// brake tables. The right panel holds the operating conditions and gearbox tables.
        /// </summary>
        public StiDataBand CatalogDataContainer_DataBand;
        public StiPanel CatalogDataLeftColumn_Panel;
        public StiHeaderBand CatalogDataMotor_HeaderBand;
        public StiText CatalogDataMotorHeader_Text;
        /// <summary>
        /// The standard asynchronous motor band has five columns, all fed from
        /// MotorDataBlockUpperLeft87Hz. The plain motor band below reads the same kinds of columns
        /// from MotorDataBlockUpperLeft, but with one value column instead of separate 50 Hz and 87
        /// Hz values.
        /// </summary>
        public StiDataBand CatalogDataStdAsyncMotor_DataBand;
        public StiText StdAsyncMotorAttributeName_Text;
        public StiText StdAsyncMotorAttributeSymbol_Text;
        public StiText StdAsyncMotorAttributeValue50Hz_Text;
        public StiText StdAsyncMotorAttributeValue87Hz_Text;
        public StiText StdAsyncMotorAttributeValueDerated_Text;
        public StiDataBand CatalogDataMotor_DataBand;
        public StiText MotorAttributeName_Text;
        public StiText MotorAttributeSymbol_Text;
        public StiText MotorAttributeValue_Text;
        public StiText MotorAttributeValueDerated_Text;
        public StiHeaderBand CatalogDataGearedMotor_HeaderBand;
        public StiText CatalogDataGearedMotorHeader_Text;
        public StiDataBand CatalogDataGearedMotor_DataBand;
        public StiText GearedMotorAttributeName_Text;
        public StiText GearedMotorAttributeValue_Text;
        public StiText GearedMotorAttributeValueDerated_Text;
        public StiText GearedMotorAttributeSymbol_Text;
        /// <summary>
        /// The brake block reads the MotorDataBlockLowerLeft rows. Its footer band shows
        /// GeneralLabels.MechanicalBrakeText below the last row.
        /// </summary>
        public StiHeaderBand CatalogDataMechanicalBrake_HeaderBand;
        public StiText CatalogDataMechanicalBrakeHeader_Text;
        public StiDataBand CatalogDataMechanicalBrake_ValuesBand;
        public StiText MechanicalBrakeAttributeName_Text;
        public StiText MechanicalBrakeAttributeValue_Text;
        public StiText MechanicalBrakeAttributeValueDerated_Text;
        public StiText MechanicalBrakeAttributeSymbol_Text;
        public StiFooterBand CatalogDataMechanicalBrake_FooterBand;
        public StiText MechanicalBrakeAdditionalInfo_Text;
        /// <summary>
        /// The right column panel groups the operating conditions table, which has name, symbol and
        /// value columns with no derated column, and the gearbox table.
        /// </summary>
        public StiPanel CaalogDataRightColumn_Panel;
        public StiHeaderBand CatalogDataOperatingConditions_HeaderBand;
        public StiText CatalogDataOperatingConditionsHeader_Text;
        public StiDataBand CatalogDataOperatingConditions_DataBand;
        public StiText OperatingConditionsAttributeValue_Text;
        public StiText OperatingConditionsAttributeSymbol_Text;
        public StiText OperatingConditionsAttributeName_Text;
        public StiHeaderBand CatalogDataGearBox_HeaderBand;
        public StiText CatalogDataGearboxHeader_Text;
        public StiDataBand CatalogDataGearBox_DataBand;
        public StiText GearBoxAttributeName_Text;
        public StiText GearBoxAttributeSymbol_Text;
        public StiText GearBoxAttributeValue_Text;
        /// <summary>
        /// The details and options block has a plain header and a group header band over the option
        /// name and value rows.
        /// </summary>
        public StiDataBand DetailsAndOptionsContainer_DataBand;
        public StiPanel DetailsAndOptions_Panel;
        public StiHeaderBand DetailsAndOptions_HeaderBand;
        public StiText DetailsAndOptionsHeader_Text;
        public StiGroupHeaderBand DetailsAndOptionsGroup_HeaderBand;
        public StiText DetailsAndOptionsGroupHeader_Text;
        public StiDataBand DetailsAndOptions_DataBand;
        public StiText DriveSystemMotorOptionNameText;
        public StiText DriveSystemMotorOptionValueText;
        /// <summary>
        /// The dimensioning block holds a chart image and the operation points table. Each point
        /// row shows a legend symbol, name, speed, required torque, utilization, a status image and
        /// available torque.
        /// </summary>
        public StiHeaderBand DimensioningBlock_HeaderBand;
        public StiText DimensioningBlockHeader_Text;
        public StiDataBand ChartMotorAndGearBox_DataBand;
        public StiPanel ChartMotorAndGearBox_Panel;
        public StiHeaderBand ChartData_HeaderBand;
        public StiImage ChartData_Image;
        public StiHeaderBand OperationPoints_HeaderBand;
        public StiText OperationPointsHeader_Text;
        public StiDataBand OperationPoints_DataBand;
        public StiImage OperationPointLegendSysmbol_Image;
        public StiText OperationPointName_Text;
        public StiText OperationPointSpeed_Text;
        public StiText OperationPointRequiredTorque_Text;
        public StiText OperationPointUtilization_Text;
        public StiImage OperationPointStatus_Image;
        public StiText TextOperationPointAvailable_Torque;
        /// <summary>
        /// These utilization tables for motor, gearbox and brake share one column pattern: name,
        /// required, available and a status image. The right panel next to them lists motor
        /// currents, speed and inertia.
        /// </summary>
        public StiDataBand MotorAndGearBox_DataBand;
        public StiPanel MotorAndGearBoxLeftColumn_Panel;
        public StiHeaderBand MotorUtilization_HeaderBand;
        public StiText MotorUtilizationHeader_Text;
        public StiDataBand MotorUtilization_DataBand;
        public StiText MotorUtilizationName_Text;
        public StiText MotorUtilizationRequired_Text;
        public StiText MotorUtilizationAvailable_Text;
        public StiImage MotorUtilizationStatus_Image;
        public StiHeaderBand GearBoxUtilization_HeaderBand;
        public StiText GearBoxUtilizationHeader_Text;
        public StiDataBand GearBoxUtilization_DataBand;
        public StiText GearBoxUtilizationName_Text;
        public StiText GearBoxUtilizationRequired_Text;
        public StiText GearBoxUtilizationAvailable_Text;
        public StiImage GearBoxUtilizationStatus_Image;
        public StiHeaderBand MotorBrakeUtilization_HeaderBand;
        public StiText MotorBrakeUtilizationHeader_Text;
        public StiDataBand MotorBrakeUtilization_DataBand;
        public StiText MotorBrakeUtilizationName_Text;
        public StiText MotorBrakeUtilizationRequired_Text;
        public StiText MotorBrakeUtilizationAvailable_Text;
        public StiImage MotorBrakeUtilizationStatus_Image;
        public StiPanel MotorAndGearBoxRightColumn_Panel;
        public StiHeaderBand MotorCurrents_HeaderBand;
        public StiText MotorCurrentsHeader_Text;
        public StiDataBand MotorCurrents_DataBand;
        public StiText MotorCurrentsName_Text;
        public StiText MotorCurrentsValue_Text;
        public StiHeaderBand Speed_HeaderBand;
        public StiText SpeedHeader_Text;
        public StiDataBand Speed_DataBand;
        public StiText SpeedValue_Text;
        public StiText SpeedName_Text;
        public StiHeaderBand Inertia_HeaderBand;
        public StiText InertiaHeader_Text;
        public StiDataBand Inertia_DataBand;
        public StiText InertiaName_Text;
        public StiText InertiaValue_Text;
        public StiText InertiaSymbol_Text;
        /// <summary>
        /// The braking resistor section pairs a utilization table (symbol image, actual, limit)
        /// with a data table. That data table ends in a footer band carrying a chart image.
        /// </summary>
        public StiDataBand BrakingResistor_DataBand;
        public StiPanel BrakingResistorLeftColumn_Panel;
        public StiHeaderBand BrakingResistorUtilization_HeaderBand;
        public StiText BrakingResistorUtilisationHeader_Text;
        public StiDataBand BrakingResistorUtilization_DataBand;
        public StiText BrakingResistorUtilizationName_Text;
        public StiImage BrakingResistorUtilizationSymbol_Image;
        public StiText BrakingResistorUtilizationActual_Text;
        public StiText BrakingResistorUtilizationLimit_Text;
        public StiPanel BrakingResistorRightColumn_Panel;
        public StiHeaderBand BrakingResistorData_HeaderBand;
        public StiText BrakingResistorDataHeader_Text;
        public StiDataBand BrakingResistorData_DataBand;
        public StiText BrakingResistorDataValue_Text;
        public StiText BrakingResistorDataSymbol_Text;
        public StiText BrakingResistorDataName_Text;
        public StiFooterBand BrakingResistorDataChart_FooterBand;
        public StiImage BrakingResistorDataChart_Image;
        /// <summary>
        /// This is the watermark object used for Page2.
        /// </summary>
        public StiWatermark Page2_Watermark;

        /// <summary>
        /// These are named styles for the components. The suffixes mark variants of the base cell
        /// and header styles, such as Top, Inner, Center and Th forms of the left and right cell
        /// styles.
        /// </summary>
        public StiStyle StyleTextContentStyle;
        public StiStyle StyleTextContentStyleBold;
        public StiStyle StyleHeadlineStyle;
        public StiStyle StyleGrayHeaderStyle;
        public StiStyle StyleStoneLightHeaderStyle;
        public StiStyle StyleTopLeftCellStyle;
        public StiStyle StyleLeftCellStyle;
        public StiStyle StyleRightCellStyle;
        public StiStyle StylePageHeaderStyle;
        public StiStyle StylePageFooterStyle;
        public StiStyle StyleRightCellStyle_Center;
        public StiStyle StyleRightCellStyle_Th;
        public StiStyle StyleRightCellStyle_Th_Inner;
        public StiStyle StyleRightCellStyle_Th_Center;
        public StiStyle StyleStoneLightHeaderStyle_TableSubHeader;
        public StiStyle StyleLeftCellStyle_Inner;
        public StiStyle StyleLeftCellStyle_BorderTop;
        public StiStyle StyleStoneLightHeaderStyle_TableSubHeader_Left;
        public StiStyle StyleRightCellStyle_Th_Top;
        public StiStyle StyleTextContentStyle2nd;
        public StiStyle StyleRightCellStyle_Inner;
        public StiStyle StyleRightCellStyle_Top;
        public StiStyle StyleLeftCellStyle_Center_Text;
        /// <summary>
        /// These are the business objects that feed the handlers. DevicePropertiesData supplies
        /// bookmark text, and MotorOrDriveSystemDevicePropertiesData supplies every displayed value
        /// except the footer year.
        /// </summary>
        public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
        public Report.LogoDataBusinessObject LogoData;
        public Report.MotorOrDriveSystemDevicePropertiesDataBusinessObject MotorOrDriveSystemDevicePropertiesData;

        /// <summary>
        /// The handlers below use the component fields, so they rely on InitializeComponent having
        /// run in this constructor.
        /// </summary>
        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The bookmark uses GeneralLabels.DeviceName, while Text1 displays
        /// GeneralLabels.DeviceNameText, a different property. Bookmark handlers pass false as the
        /// third ToString argument, whereas value handlers pass true.
        /// </summary>
        public void Text12__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = ToString(sender, MotorOrDriveSystemDevicePropertiesData.GeneralLabels.DeviceName, false);
        }

        /// <summary>
        /// BeforePrint runs just before the component is rendered. The tag is a fixed literal, so
        /// every rendered copy of Text12 carries the same tag.
        /// </summary>
        public void Text12_BeforePrint(object sender, EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }

        /// <summary>
        /// The image gets a fixed tag string on each render and is not otherwise changed here.
        /// </summary>
        public void Image2_BeforePrint(object sender, EventArgs e)
        {
            this.Image2.TagValue = "SiemensLogo";
        }

        /// <summary>
        /// The bookmark comes from DevicePropertiesData.IdentifiableText, while the displayed text
        /// in the next handler comes from GeneralLabels.GroupName. Text42's bookmark and content
        /// therefore come from different business objects.
        /// </summary>
        public void Text42__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// The group name goes through CorrectNegativeZero before ToString, the same as every other
        /// displayed value here.
        /// </summary>
        public void Text42__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GeneralLabels.GroupName), true);
        }

        public void Text42_BeforePrint(object sender, EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }

        /// <summary>
        /// This is a fixed tag on the footer page text. Its content is not set by any handler here.
        /// </summary>
        public void Text118_BeforePrint(object sender, EventArgs e)
        {
            this.Text118.TagValue = "Page";
        }

        public void PageFooterLeftBlockText__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = "© Siemens AG " + ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(DateTime.Today)), true);
        }

        /// <summary>
        /// This is a fixed tag on the footer's third text. Its content is not set by any handler
        /// here.
        /// </summary>
        public void Text14_BeforePrint(object sender, EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }

        /// <summary>
        /// This is the same IdentifiableText as Text42's bookmark, so the title and the page header
        /// produce identical bookmark text.
        /// </summary>
        public void Text1__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// The title shows GeneralLabels.DeviceNameText, a separate property from the DeviceName
        /// used for Text12's bookmark.
        /// </summary>
        public void Text1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GeneralLabels.DeviceNameText), true);
        }

        /// <summary>
        /// Text1 gets the "Header" tag before each render.
        /// </summary>
        public void Text1_BeforePrint(object sender, EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }

        /// <summary>
        /// The header caption comes from GeneralLabels rather than from the article data it
        /// precedes.
        /// </summary>
        public void DataBlockHeader_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GeneralLabels.DetailedInformationText), true);
        }

        /// <summary>
        /// DataRows.Description is evaluated when the text renders, so its value follows the
        /// article row current at that moment in ArticleDataBand.
        /// </summary>
        public void ArticleDescriptionText__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.ArticleData.DataRows.Description), true);
        }

        /// <summary>
        /// The article number comes from the same ArticleData rows as the description, so both
        /// texts on a band row describe the same article.
        /// </summary>
        public void DataArticlesDictionary_Value__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.ArticleData.DataRows.ArticleNumber), true);
        }

        /// <summary>
        /// The upper-left block's header text is read from MotorDataBlockUpperLeft, not from the 87
        /// Hz variant that feeds the StdAsync rows.
        /// </summary>
        public void CatalogDataMotorHeader_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft.HeaderText), true);
        }

        /// <summary>
        /// All five StdAsync columns read the same MotorDataBlockUpperLeft87Hz row, so name, symbol
        /// and the three values of one band row stay aligned.
        /// </summary>
        public void StdAsyncMotorAttributeName_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft87Hz.DataRows.Name), true);
        }

        public void StdAsyncMotorAttributeSymbol_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft87Hz.DataRows.Symbol), true);
        }

        /// <summary>
        /// The 50 Hz and 87 Hz columns are separate properties on the same row. A row with an empty
        /// 87 Hz value still shows its 50 Hz value.
        /// </summary>
        public void StdAsyncMotorAttributeValue50Hz_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft87Hz.DataRows.Value50Hz), true);
        }

        public void StdAsyncMotorAttributeValue87Hz_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft87Hz.DataRows.Value87Hz), true);
        }

        /// <summary>
        /// The derated column reads DeratedValue. The brake table's derated column reads a property
        /// named differently.
        /// </summary>
        public void StdAsyncMotorAttributeValueDerated_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft87Hz.DataRows.DeratedValue), true);
        }

        /// <summary>
        /// The plain motor table mirrors the StdAsync table but reads MotorDataBlockUpperLeft, with
        /// a single Value column.
        /// </summary>
        public void MotorAttributeName_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft.DataRows.Name), true);
        }

        public void MotorAttributeSymbol_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft.DataRows.Symbol), true);
        }

        public void MotorAttributeValue_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft.DataRows.Value), true);
        }

        public void MotorAttributeValueDerated_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperLeft.DataRows.DeratedValue), true);
        }

        /// <summary>
        /// The geared motor header and its four columns all read MotorDataBlockMiddleLeft.
        /// </summary>
        public void CatalogDataGearedMotorHeader_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleLeft.HeaderText), true);
        }

        public void GearedMotorAttributeName_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleLeft.DataRows.Name), true);
        }

        public void GearedMotorAttributeValue_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleLeft.DataRows.Value), true);
        }

        /// <summary>
        /// The derated geared-motor column uses DeratedValue, like the motor tables above it.
        /// </summary>
        public void GearedMotorAttributeValueDerated_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleLeft.DataRows.DeratedValue), true);
        }

        public void GearedMotorAttributeSymbol_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleLeft.DataRows.Symbol), true);
        }

        /// <summary>
        /// The brake header and rows come from MotorDataBlockLowerLeft.
        /// </summary>
        public void CatalogDataMechanicalBrakeHeader_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockLowerLeft.HeaderText), true);
        }

        public void MechanicalBrakeAttributeName_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockLowerLeft.DataRows.Name), true);
        }

        public void MechanicalBrakeAttributeValue_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockLowerLeft.DataRows.Value), true);
        }

        /// <summary>
        /// The brake's derated column is filled from UnderOperatingConditionValue, not
        /// DeratedValue.
        /// </summary>
        public void MechanicalBrakeAttributeValueDerated_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockLowerLeft.DataRows.UnderOperatingConditionValue), true);
        }

        public void MechanicalBrakeAttributeSymbol_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockLowerLeft.DataRows.Symbol), true);
        }

        /// <summary>
        /// The footer text under the brake rows comes from the general labels, not from the brake
        /// data block.
        /// </summary>
        public void MechanicalBrakeAdditionalInfo_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GeneralLabels.MechanicalBrakeText), true);
        }

        /// <summary>
        /// The operating conditions table reads MotorDataBlockUpperRight. Each handler is its own
        /// event, so the order in which they are declared here has no effect on rendering.
        /// </summary>
        public void CatalogDataOperatingConditionsHeader_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperRight.HeaderText), true);
        }

        /// <summary>
        /// The value, symbol and name of one operating-condition row all come from the same current
        /// UpperRight row.
        /// </summary>
        public void OperatingConditionsAttributeValue_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperRight.DataRows.Value), true);
        }

        public void OperatingConditionsAttributeSymbol_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperRight.DataRows.Symbol), true);
        }

        public void OperatingConditionsAttributeName_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockUpperRight.DataRows.Name), true);
        }

        /// <summary>
        /// The gearbox table reads MotorDataBlockMiddleRight and has name, symbol and value columns
        /// with no derated column.
        /// </summary>
        public void CatalogDataGearboxHeader_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleRight.HeaderText), true);
        }

        public void GearBoxAttributeName_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleRight.DataRows.Name), true);
        }

        public void GearBoxAttributeSymbol_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleRight.DataRows.Symbol), true);
        }

        public void GearBoxAttributeValue_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorDataBlockMiddleRight.DataRows.Value), true);
        }

        /// <summary>
        /// The details and options header reads ConfigurationDetailsAndOptions.HeaderText. It is
        /// the last value handler in the class, and the tables after it have no handlers in this
        /// class.
        /// </summary>
        public void DetailsAndOptionsHeader_Text__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.ConfigurationDetailsAndOptions.HeaderText), true);
        }
    }
}
