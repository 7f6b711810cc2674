using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Cyravex.Windows.Controls.TextBlock
{
	/// <summary>
	///  Konvertiert das Bild und die Höhe des Bildes für die Anzeige im <see cref="ImageTextBlock" />
	/// </summary>
	internal class TextBlockImageConverter : IValueConverter
	{
		#region IValueConverter Member

		/// <summary>
		///  Konvertiert das Bild in ein Format, in dem es angezeigt werden kann.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		///  A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Only an ImageTextBlock is handled; any other value, including null, yields null, so
			// nothing is shown.
			var textBlock = value as ImageTextBlock;
			if(textBlock == null)
				return null;

			// An ImageSource cannot be placed in the visual tree directly, so it is wrapped in an
			// Image; any other value is returned unchanged further down.
			if(textBlock.Image is ImageSource)
			{
				var image = new System.Windows.Controls.Image
				            {
					            Stretch = Stretch.Uniform
				            };
				// The source and height are bound to the text block rather than copied, so later
				// changes to Image or ImageHeight reach the same Image without another conversion.
				var imageBinding = new Binding
				                   {
					                   Source = textBlock,
					                   Path = new PropertyPath("Image"),
					                   UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
				                   };
				BindingOperations.SetBinding(image, System.Windows.Controls.Image.SourceProperty, imageBinding);

				var heightBinding = new Binding
				                    {
					                    Source = textBlock,
					                    Path = new PropertyPath("ImageHeight"),
					                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
				                    };
				BindingOperations.SetBinding(image, FrameworkElement.HeightProperty, heightBinding);
				return image;
			}
			// A non-ImageSource value (for example a UIElement or null) is passed through as is.
			return textBlock.Image;
		}

		/// <summary>
		///  Konvertiert den Wert zurück.
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		///  A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// The conversion only works one way; a TwoWay binding through this converter throws
			// here.
			throw new NotImplementedException();
		}

		#endregion
	}
}
