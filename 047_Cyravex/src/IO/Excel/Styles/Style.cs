namespace Cyravex.IO.Excel.Styles
{
	/// <summary>
	/// Contains information about styles.
	/// </summary>
	public class Style
	{
		/// <summary>
		/// Colours are kept as "#RRGGBB" hex strings. These two constants are the defaults that the
		/// constructor and the templates fall back to.
		/// </summary>
		internal const string White = "#FFFFFF";
		internal const string Black = "#000000";

		/// <summary>
		/// Initializes a new instance of the <see cref="Style"/> class.
		/// </summary>
		public Style()
			: this(ThicknessTypes.None, Black)
		{			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Style"/> class.
		/// </summary>
		/// <param name="uniformBorderThickness">The border thickness for all four borders.</param>
		/// <param name="uniformBorderColor">Color of all four borders.</param>
		public Style(ThicknessTypes uniformBorderThickness, string uniformBorderColor)
		{
			// Setting defaults
			BorderThicknessBottom = uniformBorderThickness;
			BorderThicknessLeft = uniformBorderThickness;
			BorderThicknessRight = uniformBorderThickness;
			BorderThicknessTop = uniformBorderThickness;

			BorderBrushBottom = uniformBorderColor;
			BorderBrushLeft = uniformBorderColor;
			BorderBrushRight = uniformBorderColor;
			BorderBrushTop = uniformBorderColor;

			// AlternativeBackground starts equal to Background, so alternating rows look the same
			// until a template or caller changes one of them.
			AlternativeBackground = White;
			Background = White;
			Foreground = Black;

			FontFamily = "Arial";
			// FontSize is an int, so fractional point sizes cannot be expressed.
			FontSize = 10;
		}

		/// <summary>
		/// Gets or sets the alternative background color (used with alternating rows).
		/// </summary>
		public string AlternativeBackground
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the background color.
		/// </summary>
		public string Background
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the color of the border brush of the bottom border.
		/// </summary>
		public string BorderBrushBottom
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the color of the border brush of the left border.
		/// </summary>
		public string BorderBrushLeft
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the color of the border brush of the right border.
		/// </summary>
		public string BorderBrushRight
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the color of the border brush of the top border.
		/// </summary>
		public string BorderBrushTop
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the thickness type of the bottom border.
		/// </summary>
		public ThicknessTypes BorderThicknessBottom
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the thickness type of the left border.
		/// </summary>
		public ThicknessTypes BorderThicknessLeft
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the thickness type of the right border.
		/// </summary>
		public ThicknessTypes BorderThicknessRight
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the thickness type of the top border.
		/// </summary>
		public ThicknessTypes BorderThicknessTop
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the font bold attribute.
		/// </summary>
		public bool FontBold
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the name of the font family.
		/// </summary>
		public string FontFamily
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the font italic attribute.
		/// </summary>
		public bool FontItalic
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the size of the font.
		/// </summary>
		public int FontSize
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the foreground color.
		/// </summary>
		public string Foreground
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the word wrap attribute.
		/// </summary>
		public bool WordWrap
		{
			get; set;
		}
		
	}
}
