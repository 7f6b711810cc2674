/*
 * Relays popup and details-area requests from any caller to whichever handlers have subscribed to
 * its static events, and exports a BitmapSource either to the clipboard or to an image file. Each
 * Raise, Add, Remove and Try method forwards its arguments to the matching event and does nothing
 * when no handler is attached. Because the events are static, subscriptions outlive the views that
 * made them until Reset clears the popup-related ones. For files, the encoder is chosen from the
 * path's extension.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.Windows.Clipboard;
using System.IO;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
	public static class ConfiguratorLayoutHelper
	{
		#region Events

		public static event Action<PopupTypes, object> AddItemToPopup;

		public static event Action<PopupTypes, object> CloseInfoPopup;

		/// <summary>
		/// Being a multicast Func, the invocation returns only the last subscriber's answer, and
		/// the result is null when nobody subscribed.
		/// </summary>
		public static event Func<PopupTypes, object, bool?> HighlightSearchItem;

		public static event Action<PopupTypes, PopupAreas, object> OpenInfoPopup;

		public static event Action<PopupTypes, object> RemoveItemToPopup;

		public static event Action<DetailsAreaTypes, object> ShowDetailsArea;

		#endregion Events

		public static void AddItem(PopupTypes popupType, object item) => AddItemToPopup?.Invoke(popupType, item);

		/// <summary>
		/// The element must be a BitmapSource. It is wrapped in an Image control sized to the
		/// bitmap's device-independent Height and Width. The resolution enum value, cast to int, is
		/// used as both the horizontal and vertical dpi, with the Pbgra32 pixel format.
		/// </summary>
		public static void CopyToClipboard(object element, Resolutions dpiResolution, IClipboard clipboard)
		{
			ArgumentNullException.ThrowIfNull(element, nameof(element));

			if (!(element is BitmapSource))
			{
				throw new ArgumentException("invalid type of element");
			}

			var graph = element as BitmapSource;
			var image = new Image { Source = graph, Height = graph.Height, Width = graph.Width };

			clipboard.SetImage(image, (int)dpiResolution, (int)dpiResolution, PixelFormats.Pbgra32);
		}

		private static BitmapEncoder GetBitmapEncoder(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			// The match is exact and case-sensitive, so "plan.jpg" gets a JPEG encoder, but
			// "plan.JPG", "plan.jpeg" and "plan.png" all fall through to PNG.
			switch (Path.GetExtension(filePath))
			{
				case ".jpg":
					return new JpegBitmapEncoder();

				case ".bmp":
					return new BmpBitmapEncoder();

				case ".gif":
					return new GifBitmapEncoder();

				default:
					return new PngBitmapEncoder();
			}
		}

		public static void RaiseCloseInfoPopup(PopupTypes popupType, object additionalInfos) => CloseInfoPopup?.Invoke(popupType, additionalInfos);

		public static void RaiseOpenInfoPopup(PopupTypes popupType, PopupAreas area, object additionalInfos = null) => OpenInfoPopup?.Invoke(popupType, area, additionalInfos);

		public static void RaiseShowDetailsArea(DetailsAreaTypes areaType, object additionalInfos) => ShowDetailsArea?.Invoke(areaType, additionalInfos);

		public static void RemoveItem(PopupTypes popupType, object item) => RemoveItemToPopup?.Invoke(popupType, item);

		/// <summary>
		/// Both checks run before the FileStream is opened, so bad arguments leave any existing
		/// file untouched. FileMode.Create overwrites a file that is already at the path.
		/// </summary>
		public static void SaveAsNormalImage(string filePath, object exportContent)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}
			ArgumentNullException.ThrowIfNull(exportContent, nameof(exportContent));

			if (!(exportContent is BitmapSource))
			{
				throw new ArgumentException("exportContent is not from type BitmapSource");
			}

			FileStream stream = new FileStream(filePath, FileMode.Create);

			// Encoding-Type beim Exportieren übergeben .png .jpg etc...
			var encoder = GetBitmapEncoder(filePath);

			// Bild skalieren
			var frame = BitmapFrame.Create(exportContent as BitmapSource);
			RenderOptions.SetBitmapScalingMode(frame, BitmapScalingMode.HighQuality);

			// Only one frame is added, so the written file always holds a single image, whatever
			// the format.
			encoder.Frames.Add(BitmapFrame.Create(frame));
			encoder.Save(stream);
			stream.Flush();
			stream.Close();
		}

		/// <summary>
		/// Returns null when no handler is attached, which callers must tell apart from an explicit
		/// false.
		/// </summary>
		public static bool? TryHighlightSearchItem(PopupTypes popupType, object searchObject) => HighlightSearchItem?.Invoke(popupType, searchObject);

		public static void Reset()
		{
			OpenInfoPopup = null;
			AddItemToPopup = null;
			CloseInfoPopup = null;
			RemoveItemToPopup = null;
			HighlightSearchItem = null;
		}
	}
}
