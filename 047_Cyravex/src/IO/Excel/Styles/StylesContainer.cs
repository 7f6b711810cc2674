using System;

namespace Cyravex.IO.Excel.Styles
{
	/// <summary>
	/// Contains styles for table cells and headers.
	/// </summary>
	public class StylesContainer
	{
		private Style _cellStyle;
		private Style _headerStyle;

		/// <summary>
		/// Gets or sets a value indicating whether the table will be auto fitted.
		/// </summary>
		public bool AutoFit
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the style of the cells.
		/// </summary>
		/// <value>
		/// The style of the cells.
		/// </value>
		public Style CellStyle
		{
			get
			{
				// With no style set, each read returns a fresh default Style. Changes made to that
				// instance are lost unless it is assigned back.
				return _cellStyle ?? new Style();
			}
			set
			{
				// Assigning null stores a new default Style, so after any assignment the field is
				// never null.
				_cellStyle = value ?? new Style();
			}
		}

		/// <summary>
		/// Gets or sets the style of the header.
		/// </summary>
		public Style HeaderStyle
		{
			get
			{
				// Same rule as CellStyle: an unset header style yields a new default instance on
				// every read.
				return _headerStyle ?? new Style();
			}
			set
			{
				_headerStyle = value ?? new Style();
			}
		}

		/// <summary>
		/// Gets the template.
		/// </summary>
		/// <param name="template">The template.</param>
		/// <returns>The template.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">template;The template '{0}' is not specified.</exception>
		public static StylesContainer GetTemplate(StyleTemplates template)
		{
			// Only Blue and Gray are built here. Any other enum value, including an undefined cast
			// integer, throws ArgumentOutOfRangeException.
			switch (template)
			{
				case StyleTemplates.Blue:
					return GetTemplateBlue();
				case StyleTemplates.Gray:
					return GetTemplateGray();
				default:
					throw new ArgumentOutOfRangeException("template", template, string.Format("The template '{0}' is not specified.", template));
			}
		}
		
		private static StylesContainer GetTemplateBlue()
		{
			var template = new StylesContainer
			{
				AutoFit = true
			};

			// Headers use medium white borders, bold 12-point white text, and a dark fill. Cells
			// use thin white borders with two alternating fills and word wrap.
			var header = new Style(ThicknessTypes.Medium, "#FFFFFF")
			{
				FontBold = true,
				FontSize = 12,
				Background = "#4a82bd",
				Foreground = Style.White
			};
			template.HeaderStyle = header;

			var cell = new Style(ThicknessTypes.Thin, "#FFFFFF")
			{
				Background = "#b8cce4",
				AlternativeBackground = "#dce6f1",
				WordWrap = true
			};
			template.CellStyle = cell;

			return template;
		}

		private static StylesContainer GetTemplateGray()
		{
			var template = new StylesContainer
			{
				AutoFit = true
			};

			// Same layout as the blue template. Only the header and cell fill colours differ.
			var header = new Style(ThicknessTypes.Medium, "#FFFFFF")
			{
				FontBold = true,
				FontSize = 12,
				Background = "#000000",
				Foreground = Style.White
			};
			template.HeaderStyle = header;

			var cell = new Style(ThicknessTypes.Thin, "#FFFFFF")
			{
				Background = "#a6a6a6",
				AlternativeBackground = "#d9d9d9",
				WordWrap = true
			};
			template.CellStyle = cell;

			return template;
		}
	}
}
