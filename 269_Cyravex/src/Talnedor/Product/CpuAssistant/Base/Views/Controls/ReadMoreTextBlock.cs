/*
 * A WPF control that limits a templated TextBlock to MaxLines lines and shows a link part only
 * when the text does not fit. OnApplyTemplate finds the two named parts, hooks the link's click
 * and the text block's size changes, then applies the line cap. Each size change re-measures the
 * text to decide whether the link is visible. Loaded and Unloaded attach and detach those
 * handlers.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Controls;

public class ReadMoreTextBlock : Control
{
	public static readonly DependencyProperty LinkCommandProperty = DependencyProperty.Register("LinkCommand", typeof(ICommand), typeof(ReadMoreTextBlock), new FrameworkPropertyMetadata(default(ICommand)));

	public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(ReadMoreTextBlock), new FrameworkPropertyMetadata(default(Style)));

	public static readonly DependencyProperty LinkStyleProperty = DependencyProperty.Register("LinkStyle", typeof(Style), typeof(ReadMoreTextBlock), new FrameworkPropertyMetadata(default(Style)));

	public static readonly DependencyProperty LinkProperty = DependencyProperty.Register("Link", typeof(string), typeof(ReadMoreTextBlock), new FrameworkPropertyMetadata("Read more"));

	public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ReadMoreTextBlock), new FrameworkPropertyMetadata());

	/// <summary>
	/// A null value removes the cap; any change recomputes the text block's MaxHeight through
	/// OnMaxLinesChanged.
	/// </summary>
	public static readonly DependencyProperty MaxLinesProperty = DependencyProperty.Register("MaxLines", typeof(int?), typeof(ReadMoreTextBlock), new FrameworkPropertyMetadata(default(int?), OnMaxLinesChanged));

	private const string PartLink = "Part_Link";

	private const string PartText = "Part_Text";

	private ContentControl _linkControl;

	private TextBlock _textBlock;

	public string Link
	{
		get
		{
			return (string)GetValue(LinkProperty);
		}
		set
		{
			SetValue(LinkProperty, value);
		}
	}

	public ICommand LinkCommand
	{
		get
		{
			return (ICommand)GetValue(LinkCommandProperty);
		}
		set
		{
			SetValue(LinkCommandProperty, value);
		}
	}

	public Style LinkStyle
	{
		get
		{
			return (Style)GetValue(LinkStyleProperty);
		}
		set
		{
			SetValue(LinkStyleProperty, value);
		}
	}

	public int? MaxLines
	{
		get
		{
			return (int?)GetValue(MaxLinesProperty);
		}
		set
		{
			SetValue(MaxLinesProperty, value);
		}
	}

	public string Text
	{
		get
		{
			return (string)GetValue(TextProperty);
		}
		set
		{
			SetValue(TextProperty, value);
		}
	}

	public Style TextStyle
	{
		get
		{
			return (Style)GetValue(TextStyleProperty);
		}
		set
		{
			SetValue(TextStyleProperty, value);
		}
	}

	static ReadMoreTextBlock()
	{
		DefaultStyleKeyProperty.OverrideMetadata(typeof(ReadMoreTextBlock), new FrameworkPropertyMetadata(typeof(ReadMoreTextBlock)));
	}

	private static double GetLineHeight(TextBlock textBlock)
	{
		double lineHeight = textBlock.LineHeight;
		if (double.IsNaN(lineHeight))
		{
			// NaN means the line height is automatic, so it falls back to font size times the
			// family's line spacing, rounded up: 14 × 1.2 = 16.8 gives 17.
			lineHeight = Math.Ceiling(textBlock.FontSize * textBlock.FontFamily.LineSpacing);
		}
		return lineHeight;
	}

	/// <summary>
	/// Throws if the template lacks the named part or it is not of type T.
	/// </summary>
	private T GetTemplateChild<T>(string childName) where T : FrameworkElement
	{
		if (!(GetTemplateChild(childName) is T result))
		{
			throw new Exception($"The template of {GetType()} need a {typeof(T)} with name '{childName}'.");
		}
		return result;
	}

	/// <summary>
	/// Lays out the full text at the block's current width. It counts as trimmed when that layout
	/// is taller than the shown height or when one unbreakable run is wider than the width.
	/// </summary>
	private bool IsTrimmed(TextBlock textBlock)
	{
		Typeface typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
		FormattedText formattedText = new FormattedText(textBlock.Text, Thread.CurrentThread.CurrentCulture, textBlock.FlowDirection, typeface, textBlock.FontSize, textBlock.Foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip)
		{
			MaxTextWidth = textBlock.ActualWidth
		};
		if (formattedText.Height <= textBlock.ActualHeight)
		{
			return formattedText.MinWidth > formattedText.MaxTextWidth;
		}
		return true;
	}

	public override void OnApplyTemplate()
	{
		base.OnApplyTemplate();
		base.Unloaded += OnUnloaded;
		// Removing OnLoaded before adding it keeps one handler when the template is applied more
		// than once.
		base.Loaded -= OnLoaded;
		base.Loaded += OnLoaded;
		_linkControl = GetTemplateChild<ContentControl>("Part_Link");
		_linkControl.MouseLeftButtonUp += OnLinkControlClick;
		_textBlock = GetTemplateChild<TextBlock>("Part_Text");
		_textBlock.SizeChanged += OnTextBlockSizeChanged;
		// MaxLines may have been set before the parts existed, so the cap is applied here once
		// they do.
		UpdateLineCount();
	}

	private void OnLinkControlClick(object sender, MouseButtonEventArgs e)
	{
		// The command always receives a null parameter and runs only if CanExecute allows it.
		if (LinkCommand != null && LinkCommand.CanExecute(null))
		{
			LinkCommand.Execute(null);
		}
	}

	private static void OnMaxLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		(d as ReadMoreTextBlock)?.UpdateLineCount();
	}

	private void OnTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
	{
		// Changing MaxHeight resizes the block, which lands here, so link visibility follows both
		// width changes and line-cap changes.
		_linkControl.Visibility = ((!IsTrimmed(_textBlock)) ? Visibility.Collapsed : Visibility.Visible);
	}

	private void OnLoaded(object sender, RoutedEventArgs e)
	{
		// The handlers are removed before being added so that reloading after an unload attaches
		// each one once.
		base.Unloaded -= OnUnloaded;
		base.Unloaded += OnUnloaded;
		if (_linkControl != null)
		{
			_linkControl.MouseLeftButtonUp -= OnLinkControlClick;
			_linkControl.MouseLeftButtonUp += OnLinkControlClick;
		}
		if (_textBlock != null)
		{
			_textBlock.SizeChanged -= OnTextBlockSizeChanged;
			_textBlock.SizeChanged += OnTextBlockSizeChanged;
		}
	}

	private void OnUnloaded(object sender, RoutedEventArgs e)
	{
		// Detaching here stops an unloaded control from reacting to clicks or resizes until it
		// loads again.
		base.Unloaded -= OnUnloaded;
		if (_linkControl != null)
		{
			_linkControl.MouseLeftButtonUp -= OnLinkControlClick;
		}
		if (_textBlock != null)
		{
			_textBlock.SizeChanged -= OnTextBlockSizeChanged;
		}
	}

	private void UpdateLineCount()
	{
		// The MaxLines callback can fire before the template is applied, when _textBlock is still
		// null.
		if (_textBlock != null)
		{
			if (MaxLines.HasValue)
			{
				// For example, 3 lines at a line height of 17 give a MaxHeight of 51.
				_textBlock.MaxHeight = GetLineHeight(_textBlock) * (double)MaxLines.Value;
			}
			else
			{
				_textBlock.MaxHeight = double.PositiveInfinity;
			}
		}
	}
}
