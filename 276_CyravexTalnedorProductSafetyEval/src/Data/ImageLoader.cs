/*
 * Loads images bundled with the plugin: Embedded decodes a manifest resource into a frozen
 * BitmapImage, and EmbeddedSvg wraps a pack-URI SVG resource in an IconPresenter of the given
 * size.
 */
using System;
using System.Windows.Media.Imaging;
using Cyravex.Base.Ui.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

internal static class ImageLoader
{
	/// <summary>
	/// Every exception is swallowed, so a resource that is missing or cannot be decoded yields null
	/// instead of an error.
	/// </summary>
	public static BitmapImage? Embedded(string name)
	{
		BitmapImage? image = null;
		try
		{
			var thisAssembly = typeof(SafetyModule).Assembly;

			const string path = "Cyravex.Tst.Product.SafetyEvaluation.Plugin.Data.Images.";
			var streamName = path + name;

			using var imageStream = thisAssembly.GetManifestResourceStream(streamName)!;
			var bitmapImage = new BitmapImage();

			bitmapImage.BeginInit();
			bitmapImage.StreamSource = imageStream;
			// OnLoad decodes the image during EndInit, so it stays valid after the using disposes
			// the stream; Freeze then makes it read-only and usable across threads.
			bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
			bitmapImage.EndInit();
			bitmapImage.Freeze();

			image = bitmapImage;
		}
		// ReSharper disable once EmptyGeneralCatchClause
		catch
		{
		}

		return image;
	}

	public static IconPresenter EmbeddedSvg(string name, IconSize size)
	{
		var iconResource = new SvgIconResource
		{
			UriSource = new Uri("pack://application:,,,/Tst.Product.SafetyEvaluation.Plugin;component/data/images/" + name)
		};
		var cutService = new IconPresenter
		{
			Icon = iconResource,
			Size = size
		};

		return cutService;
	}
}
