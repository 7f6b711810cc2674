/*
 * Supplies the runtime behaviour of a Stimulsoft report whose components are held in the fields
 * below. Value handlers turn properties of the IpcCatalog business object into display text,
 * hyperlink handlers give link targets, and condition handlers switch components on or off or
 * restyle them. Each handler reads IpcCatalog at the row the engine is currently rendering, so the
 * same handler yields a different value per row of nested paths such as Accessories.Children or
 * IpcData.SystemComponents.Children. Rows whose IsArticle converts to false get a sub-header
 * styled name with their article number and price hidden. Price-type captions are hidden when
 * their section header is null or DBNull.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Reports
{
	public partial class Report : Stimulsoft.Report.StiReport
	{
		/// <summary>
		/// The handlers below mostly reach their component through sender; only Text12, Text14 and
		/// Text118 are read here by field name, so those three must be assigned before their
		/// BeforePrint handlers fire.
		/// </summary>
		public Stimulsoft.Report.Components.StiPage Page1;
		public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
		public Stimulsoft.Report.Components.StiText Text12;
		public Stimulsoft.Report.Components.StiImage Image2;
		public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
		public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand1;
		public Stimulsoft.Report.Components.StiText Text118;
		public Stimulsoft.Report.Components.StiText Text13;
		public Stimulsoft.Report.Components.StiText Text14;
		public Stimulsoft.Report.Components.StiText Text33;
		public Stimulsoft.Report.Components.StiText Text46;
		public Stimulsoft.Report.Components.StiText Text28;
		public Stimulsoft.Report.Components.StiDataBand DataBand11;
		public Stimulsoft.Report.Components.StiDataBand DataBand10;
		public Stimulsoft.Report.Components.StiSubReport SubReport1;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand6;
		public Stimulsoft.Report.Components.StiText Text22;
		public Stimulsoft.Report.Components.StiText Text31;
		public Stimulsoft.Report.Components.StiDataBand DataBand8;
		public Stimulsoft.Report.Components.StiText Text23;
		public Stimulsoft.Report.Components.StiText Text24;
		public Stimulsoft.Report.Components.StiText Text39;
		public Stimulsoft.Report.Components.StiDataBand DataBand9;
		public Stimulsoft.Report.Components.StiText Text25;
		public Stimulsoft.Report.Components.StiText Text26;
		public Stimulsoft.Report.Components.StiText Text40;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
		public Stimulsoft.Report.Components.StiText Text29;
		public Stimulsoft.Report.Components.StiText Text36;
		public Stimulsoft.Report.Components.StiDataBand DataBand12;
		public Stimulsoft.Report.Components.StiText Text30;
		public Stimulsoft.Report.Components.StiText Text32;
		public Stimulsoft.Report.Components.StiText Text34;
		public Stimulsoft.Report.Components.StiText Text35;
		public Stimulsoft.Report.Components.StiText Text41;
		/// <summary>
		/// Second page; handlers of the components declared from here on read IpcCatalog.IpcData,
		/// apart from the price-type captions, which read IpcCatalog.PriceType.
		/// </summary>
		public Stimulsoft.Report.Components.StiPage subReport_1;
		public Stimulsoft.Report.Components.StiHeaderBand HeaderBand1;
		public Stimulsoft.Report.Components.StiText Text5;
		public Stimulsoft.Report.Components.StiText Text6;
		public Stimulsoft.Report.Components.StiImage Image1;
		public Stimulsoft.Report.Components.StiText Text11;
		public Stimulsoft.Report.Components.StiText Text27;
		public Stimulsoft.Report.Components.StiText Text43;
		public Stimulsoft.Report.Components.StiDataBand DataBand1;
		public Stimulsoft.Report.Components.StiText Text3;
		public Stimulsoft.Report.Components.StiText Text4;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand2;
		public Stimulsoft.Report.Components.StiText Text8;
		public Stimulsoft.Report.Components.StiDataBand DataBand2;
		public Stimulsoft.Report.Components.StiText Text2;
		public Stimulsoft.Report.Components.StiDataBand DataBand3;
		public Stimulsoft.Report.Components.StiText Text7;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand3;
		public Stimulsoft.Report.Components.StiText Text1;
		public Stimulsoft.Report.Components.StiText Text38;
		public Stimulsoft.Report.Components.StiDataBand DataBand4;
		public Stimulsoft.Report.Components.StiText Text9;
		public Stimulsoft.Report.Components.StiText Text10;
		public Stimulsoft.Report.Components.StiText Text44;
		public Stimulsoft.Report.Components.StiDataBand DataBand5;
		public Stimulsoft.Report.Components.StiText Text15;
		public Stimulsoft.Report.Components.StiText Text16;
		public Stimulsoft.Report.Components.StiText Text45;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand4;
		public Stimulsoft.Report.Components.StiText Text17;
		public Stimulsoft.Report.Components.StiText Text37;
		public Stimulsoft.Report.Components.StiDataBand DataBand6;
		public Stimulsoft.Report.Components.StiText Text18;
		public Stimulsoft.Report.Components.StiText Text19;
		public Stimulsoft.Report.Components.StiText Text42;
		public Stimulsoft.Report.Components.StiDataBand DataBand7;
		public Stimulsoft.Report.Components.StiText Text20;
		public Stimulsoft.Report.Components.StiText Text21;
		/// <summary>
		/// The condition handlers apply a style by the name SubHeaderStyle, so renaming that style
		/// breaks them without a compile error.
		/// </summary>
		public Stimulsoft.Report.StiStyle StyleHeaderStyle;
		public Stimulsoft.Report.StiStyle StyleSubHeaderStyle;
		public Stimulsoft.Report.StiStyle StyleHeadLineStyle;
		public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
		public Stimulsoft.Report.StiStyle StyleRightCellStyle;
		/// <summary>
		/// Root of all data read by the handlers: property paths give the current row's values, and
		/// the string indexer is used where a raw null or DBNull check is needed before any
		/// conversion.
		/// </summary>
		public Report.IpcCatalogBusinessObject IpcCatalog;

		public Report()
		{
			// Every handler dereferences component fields or IpcCatalog directly, so they depend
			// on this call having assigned them.
			InitializeComponent();
		}

		/// <summary>
		/// Stores a fixed tag string on the component just before it prints; nothing in this class
		/// reads TagValue back.
		/// </summary>
		public void Text12_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)Text12).TagValue = (object)("PageName");
		}

		public void Text118_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)Text118).TagValue = (object)("Page");
		}

		/// <summary>
		/// Builds the footer notice from a fixed prefix plus the current year, so the text changes
		/// on its own each calendar year.
		/// </summary>
		public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			// Year(Today) returns an int, which ToString turns into text before the concatenation.
			e.Value = ("© Siemens 2012 - "+ToString(sender, Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(Today), true));
		}

		public void Text14_BeforePrint(object sender, System.EventArgs e)
		{
			((Stimulsoft.Report.Components.StiComponent)Text14).TagValue = (object)("ExportDate");
		}

		/// <summary>
		/// Disclaimer texts come from top-level catalog properties, so they are the same on every
		/// page and row.
		/// </summary>
		public void Text33__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PriceDisclaimer), true));
		}

		public void Text46__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.HyperlinkDisclaimer), true));
		}

		/// <summary>
		/// Returns a fixed literal rather than a data field, so the text is identical on every row.
		/// </summary>
		public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ("IsArticle");
		}

		public void GroupHeaderBand6__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (("IpcCatalog.AccessoriesHeader}"));
		}

		public void Text22__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.AccessoriesHeader), true));
		}

		/// <summary>
		/// Hides the price-type caption of the accessories section when that section has no header.
		/// </summary>
		private void Text31_Conditions(object sender, System.EventArgs e)
		{
			// Both null and DBNull.Value are checked because the indexer can return either for a
			// missing value; for any other value the component keeps its designed Enabled state.
			if (IpcCatalog["AccessoriesHeader"] == null || IpcCatalog["AccessoriesHeader"] == System.DBNull.Value)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// Shows only the catalog-wide price type, which serves as the caption above the price
		/// column.
		/// </summary>
		public void Text31__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PriceType), true));
		}

		/// <summary>
		/// Rows of Accessories that are not articles act as headings inside the list.
		/// </summary>
		private void Text23_Conditions(object sender, System.EventArgs e)
		{
			// The ! binds to the converted bool before == true, so the test is simply "IsArticle
			// is false". Example: IsArticle false gives !false == true, which is true, so the
			// style is applied; IsArticle true gives false and nothing changes.
			if (!(bool)Stimulsoft.Report.StiReport.ChangeType((IpcCatalog.Accessories.IsArticle), typeof(bool), true) == true)
			{
				// The style is applied before enabling, and Enabled is set to true explicitly so
				// the heading name prints whatever the designed state is.
				Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "SubHeaderStyle");
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
			}
		}

		public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.Accessories.Name), true));
		}

		/// <summary>
		/// Same test as Text23_Conditions but with the opposite effect: on heading rows the article
		/// number is hidden while the name stays.
		/// </summary>
		private void Text24_Conditions(object sender, System.EventArgs e)
		{
			if (!(bool)Stimulsoft.Report.StiReport.ChangeType((IpcCatalog.Accessories.IsArticle), typeof(bool), true) == true)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// The link target is independent of the condition; when the component is disabled the link
		/// is not rendered either.
		/// </summary>
		public void Text24__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.Accessories.Hyperlink);
		}

		public void Text24__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.Accessories.Mlfb), true));
		}

		/// <summary>
		/// Hides the price on heading rows so they show only their sub-header styled name.
		/// </summary>
		private void Text39_Conditions(object sender, System.EventArgs e)
		{
			if (!(bool)Stimulsoft.Report.StiReport.ChangeType((IpcCatalog.Accessories.IsArticle), typeof(bool), true) == true)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text39__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.Accessories.Price), true));
		}

		/// <summary>
		/// Child rows of an accessory have no conditions, so name, number, link and price always
		/// print for each child.
		/// </summary>
		public void Text25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.Accessories.Children.Name), true));
		}

		public void Text26__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.Accessories.Children.Hyperlink);
		}

		public void Text26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.Accessories.Children.Mlfb), true));
		}

		public void Text40__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.Accessories.Children.Price), true));
		}

		/// <summary>
		/// Supplies the grouping value for this group header band, the section header text; the
		/// matching text Text29 prints the same property.
		/// </summary>
		public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.PreconfiguredIpcHeader);
		}

		public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PreconfiguredIpcHeader), true));
		}

		/// <summary>
		/// Hides the price-type caption of the preconfigured section when PreconfiguredIpcHeader is
		/// null or DBNull.
		/// </summary>
		private void Text36_Conditions(object sender, System.EventArgs e)
		{
			if (IpcCatalog["PreconfiguredIpcHeader"] == null || IpcCatalog["PreconfiguredIpcHeader"] == System.DBNull.Value)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text36__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PriceType), true));
		}

		/// <summary>
		/// Preconfigured entries have no IsArticle test, so every row prints description, name,
		/// number, link and price.
		/// </summary>
		public void Text32__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PreconfiguredIpcs.Description), true));
		}

		public void Text34__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PreconfiguredIpcs.Name), true));
		}

		public void Text35__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.PreconfiguredIpcs.Hyperlink);
		}

		public void Text35__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PreconfiguredIpcs.Mlfb), true));
		}

		public void Text41__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PreconfiguredIpcs.Price), true));
		}

		/// <summary>
		/// The basic variant handlers read IpcData.BasicVariant at the current IpcData row; its
		/// Data collection is listed further down as key/value rows.
		/// </summary>
		public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.BasicVariant.Name), true));
		}

		public void Text6__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.BasicVariant.Hyperlink);
		}

		public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.BasicVariant.Mlfb), true));
		}

		/// <summary>
		/// The link is taken from IpcData itself rather than the basic variant, so it targets the
		/// whole entry.
		/// </summary>
		public void Text11__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.IpcHyperlink);
		}

		public void Text11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.IpcName), true));
		}

		public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.IpcDescription), true));
		}

		/// <summary>
		/// Hides the combined price line when the basic variant has no price, which avoids printing
		/// the caption followed by an empty value.
		/// </summary>
		private void Text43_Conditions(object sender, System.EventArgs e)
		{
			// Checked through the indexer on the raw value, because the typed Price property would
			// already be converted.
			if (IpcCatalog.IpcData.BasicVariant["Price"] == null || IpcCatalog.IpcData.BasicVariant["Price"] == System.DBNull.Value)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text43__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			// Joins price type and price with a colon. Example: PriceType "List price" and Price
			// "120" give "List price: 120".
			e.Value = (ToString(sender, (IpcCatalog.PriceType), true)+": "+ToString(sender, (IpcCatalog.IpcData.BasicVariant.Price), true));
		}

		/// <summary>
		/// Each Data row of the basic variant prints as a pair, VariantKey here and VariantValue in
		/// Text4.
		/// </summary>
		public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.BasicVariant.Data.VariantKey), true));
		}

		public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.BasicVariant.Data.VariantValue), true));
		}

		/// <summary>
		/// Grouping value for the equipment types section, taken from the current IpcData row.
		/// </summary>
		public void GroupHeaderBand2__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.EquipmentTypesHeader);
		}

		public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.EquipmentTypesHeader), true));
		}

		public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.EquipmentTypes.Name), true));
		}

		/// <summary>
		/// Options are nested one level below equipment types, so each type row is followed by its
		/// own OptionName rows.
		/// </summary>
		public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.EquipmentTypes.EquipmentOptions.OptionName), true));
		}

		/// <summary>
		/// Grouping value for the system components section; Text1 prints the same header and
		/// Text38 its price-type caption.
		/// </summary>
		public void GroupHeaderBand3__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.SystemComponentsHeader);
		}

		public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.SystemComponentsHeader), true));
		}

		/// <summary>
		/// Hides the price-type caption of the system components section when its header is null or
		/// DBNull.
		/// </summary>
		private void Text38_Conditions(object sender, System.EventArgs e)
		{
			if (IpcCatalog.IpcData["SystemComponentsHeader"] == null || IpcCatalog.IpcData["SystemComponentsHeader"] == System.DBNull.Value)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text38__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PriceType), true));
		}

		/// <summary>
		/// Same rule as Text23_Conditions applied to system components: a row whose IsArticle
		/// converts to false gets the sub-header style and is forced visible.
		/// </summary>
		private void Text9_Conditions(object sender, System.EventArgs e)
		{
			if (!(bool)Stimulsoft.Report.StiReport.ChangeType((IpcCatalog.IpcData.SystemComponents.IsArticle), typeof(bool), true) == true)
			{
				Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "SubHeaderStyle");
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
			}
		}

		public void Text9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.SystemComponents.Name), true));
		}

		/// <summary>
		/// Hides the article number on system component heading rows.
		/// </summary>
		private void Text10_Conditions(object sender, System.EventArgs e)
		{
			if (!(bool)Stimulsoft.Report.StiReport.ChangeType((IpcCatalog.IpcData.SystemComponents.IsArticle), typeof(bool), true) == true)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text10__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.SystemComponents.Hyperlink);
		}

		public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.SystemComponents.Mlfb), true));
		}

		/// <summary>
		/// Hides the price on system component heading rows, matching Text10.
		/// </summary>
		private void Text44_Conditions(object sender, System.EventArgs e)
		{
			if (!(bool)Stimulsoft.Report.StiReport.ChangeType((IpcCatalog.IpcData.SystemComponents.IsArticle), typeof(bool), true) == true)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text44__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.SystemComponents.Price), true));
		}

		/// <summary>
		/// Children of a system component carry no conditions, so each child always prints its
		/// link, number, name and price.
		/// </summary>
		public void Text15__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.SystemComponents.Children.Hyperlink);
		}

		public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.SystemComponents.Children.Mlfb), true));
		}

		public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.SystemComponents.Children.Name), true));
		}

		public void Text45__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.SystemComponents.Children.Price), true));
		}

		/// <summary>
		/// Grouping value for the preferred variants section; Text37 hides its price-type caption
		/// when this header is null or DBNull.
		/// </summary>
		public void GroupHeaderBand4__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.PreferredVariantsHeader);
		}

		public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.PreferredVariantsHeader), true));
		}

		/// <summary>
		/// Reads the header through the IpcData indexer so null and DBNull are both caught before
		/// any string conversion.
		/// </summary>
		private void Text37_Conditions(object sender, System.EventArgs e)
		{
			if (IpcCatalog.IpcData["PreferredVariantsHeader"] == null || IpcCatalog.IpcData["PreferredVariantsHeader"] == System.DBNull.Value)
			{
				((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
			}
		}

		public void Text37__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.PriceType), true));
		}

		public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.PreferredVariants.Name), true));
		}

		public void Text19__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = (IpcCatalog.IpcData.PreferredVariants.Hyperlink);
		}

		public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.PreferredVariants.Mlfb), true));
		}

		public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.PreferredVariants.Price), true));
		}

		/// <summary>
		/// Each Data row of a preferred variant prints VariantKey here and VariantValue in Text21,
		/// the same pairing as Text3 and Text4 for the basic variant.
		/// </summary>
		public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.PreferredVariants.Data.VariantKey), true));
		}

		public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = (ToString(sender, (IpcCatalog.IpcData.PreferredVariants.Data.VariantValue), true));
		}

		/// <summary>
		/// Runs when rendering ends and hands the report instance to
		/// StiSimpleText.CheckEndRenderRuntimes, the final step of the render.
		/// </summary>
		public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
		{
			Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes((Stimulsoft.Report.StiReport)this);
		}
	}
}
