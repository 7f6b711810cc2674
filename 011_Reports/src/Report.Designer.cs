using System;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;

namespace Reports
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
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
        public Stimulsoft.Report.Components.StiImage Image4;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand2;
        public Stimulsoft.Report.Components.StiText Text5;
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        public Stimulsoft.Report.Components.StiPanel Panel3;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand3;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiText Text8;
        public Stimulsoft.Report.Components.StiImage Image3;
        public Stimulsoft.Report.Components.StiDataBand Data;
        public Stimulsoft.Report.Components.StiText DataArticlesDictionary_Key;
        public Stimulsoft.Report.Components.StiText DataArticlesDictionary_Value;
        public Stimulsoft.Report.Components.StiPanel Panel4;
        public Stimulsoft.Report.Components.StiPanel Panel1;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand4;
        public Stimulsoft.Report.Components.StiText Text23;
        public Stimulsoft.Report.Components.StiDataBand Data2;
        public Stimulsoft.Report.Components.StiText DataDataDictionary_Key;
        public Stimulsoft.Report.Components.StiText DataDataDictionary_Value;
        public Stimulsoft.Report.Components.StiPanel Panel2;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand6;
        public Stimulsoft.Report.Components.StiText Text11;
        public Stimulsoft.Report.Components.StiDataBand DataBand3;
        public Stimulsoft.Report.Components.StiText Text15;
        public Stimulsoft.Report.Components.StiText Text16;
        public Stimulsoft.Report.Components.StiText Text17;
        public Stimulsoft.Report.Components.StiImage Image1;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiText Text3;
        public Stimulsoft.Report.Components.StiPanel Panel10;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand1;
        public Stimulsoft.Report.Components.StiText Text4;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text10;
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        public Stimulsoft.Report.Components.StiText Text30;
        public Stimulsoft.Report.Components.StiText Text25;
        public Stimulsoft.Report.Components.StiWatermark Page2_Watermark;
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

        public Report()
        {
            this.InitializeComponent();
        }

		public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
		public Report.LogoDataBusinessObject LogoData;
		public Report.MotorModuleDevicePropertiesDataBusinessObject MotorModuleDevicePropertiesData;

		public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, MotorModuleDevicePropertiesData.GeneralLabels.DeviceName, false);
		}

		public void Text12_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)this.Text12).TagValue = "PageName";
		}

		public void Image2_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)this.Image2).TagValue = "SiemensLogo";
		}

		public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}

		public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.GeneralLabels.GroupName), true);
		}

		public void Text42_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)this.Text1).TagValue = "Header";
		}

		public void Text118_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)this.Text118).TagValue = "Page";
		}

		public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = "© Siemens " + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(this.Today)), true);
		}

		public void Text14_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)this.Text14).TagValue = "ExportDate";
		}

		public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}

		public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.GeneralLabels.DeviceNameText), true);
		}

		public void Text1_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)this.Text1).TagValue = "Header";
		}

		private void HeaderBand2_Conditions(object sender, System.EventArgs e)
		{
			if (!(bool)StiReport.ChangeType(MotorModuleDevicePropertiesData.IsFilled, typeof(bool), true))
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.GeneralLabels.DetailedInformationText), true);
		}

		private void DataBand2_Conditions(object sender, System.EventArgs e)
		{
			if (!(bool)StiReport.ChangeType(MotorModuleDevicePropertiesData.IsFilled, typeof(bool), true))
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.TypeDescription.HeaderText), true);
		}

		public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.TypeDescription.TypeDescription), true);
		}

		public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.ArticleNumbers.HeaderText), true);
		}

		public void DataArticlesDictionary_Key__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.ArticleNumbers.DataDictionary.Key), true);
		}

		public void DataArticlesDictionary_Value__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.ArticleNumbers.DataDictionary.Value), true);
		}

		public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.CatalogData.HeaderText), true);
		}

		public void DataDataDictionary_Key__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.CatalogData.DataRows.Name), true);
		}

		public void DataDataDictionary_Value__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.CatalogData.DataRows.Value), true);
		}

		public void Text11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.Utilization.HeaderText), true);
		}

		public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.Utilization.DataRows.Name), true);
		}

		public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.Utilization.DataRows.ActualValue), true);
		}

		public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.Utilization.DataRows.LimitValue), true);
		}

		public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.Utilization.DataRows.Unit), true);
		}

		private void Panel10_Conditions(object sender, System.EventArgs e)
		{
			if (MotorModuleDevicePropertiesData.DetailsAndOptions["HeaderText"] == null || MotorModuleDevicePropertiesData.DetailsAndOptions["HeaderText"] == System.DBNull.Value)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.DetailsAndOptions.HeaderText), true);
		}

		public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = MotorModuleDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.GroupName;
		}

		public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.GroupName), true);
		}

		public void Text30__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.Value), true);
		}

		public void Text25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorModuleDevicePropertiesData.DetailsAndOptions.OptionWMlfbs.Name), true);
		}

		public void Page2_Rendering(object sender, System.EventArgs e)
		{
			this.AddAnchor( MotorModuleDevicePropertiesData.GeneralLabels.DeviceName );
		}

		public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
		{
		  Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
		}
    }
}
