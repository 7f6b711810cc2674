/*
 * A lookless WPF control whose look comes entirely from a default style keyed on its own type; it
 * exposes arbitrary content and two boolean flags as dependency properties for that style to bind
 * to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Controls
{
	/// <summary>
	/// Lets XAML child elements set Content directly, without a property element.
	/// </summary>
	[ContentProperty(nameof(Content))]
	public class ConfigurationItemListHeader : Control
	{
		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(ConfigurationItemListHeader), new PropertyMetadata(null));
		public static readonly DependencyProperty IsUserLoggedInProperty = DependencyProperty.Register(nameof(IsUserLoggedIn), typeof(bool), typeof(ConfigurationItemListHeader), new PropertyMetadata(false));
		/// <summary>
		/// Defaults to true, so the order quantity header shows unless something sets it false,
		/// while IsUserLoggedIn defaults to false.
		/// </summary>
		public static readonly DependencyProperty ShowOrderQuantityHeaderProperty = DependencyProperty.Register(nameof(ShowOrderQuantityHeader), typeof(bool), typeof(ConfigurationItemListHeader), new PropertyMetadata(true));

		static ConfigurationItemListHeader()
		{
			// Without this override the control would take Control's style and get no template;
			// the default style is looked up in the theme resources under this type as key.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ConfigurationItemListHeader), new FrameworkPropertyMetadata(typeof(ConfigurationItemListHeader)));
		}

		public object Content
		{
			get => GetValue(ContentProperty);
			set => SetValue(ContentProperty, value);
		}

		public bool IsUserLoggedIn
		{
			get => (bool)GetValue(IsUserLoggedInProperty);
			set => SetValue(IsUserLoggedInProperty, value);
		}

		public bool ShowOrderQuantityHeader
		{
			get => (bool)GetValue(ShowOrderQuantityHeaderProperty);
			set => SetValue(ShowOrderQuantityHeaderProperty, value);
		}
	}
}
