using System.Windows;

namespace Cyravex.Windows.Controls.TextBlock
{
	/// <summary>
	///  Zeigt einen lokalized text mit einem Image an
	/// </summary>
	public class LocalizedTextBlock : System.Windows.Controls.TextBlock
	{
		#region Constructors

		/// <summary>
		///  Erstellt einen neue <see cref="LocalizedTextBlock" />
		/// </summary>
		public LocalizedTextBlock()
		{
			// The text provider is resolved once per instance through the service locator, so one
			// must be registered before any LocalizedTextBlock is created.
			this._textProvider = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<Cyravex.Text.ITextProvider<string>>();
			// Subscribing to the provider's event keeps this control reachable from the provider
			// until Unloaded removes the handler.
			this._textProvider.TextChanged += this.OnLanguageChanged;
			// Loaded subscribes again, so a control that is unloaded and loaded again still
			// follows language changes.
			this.Loaded += this.Subscribe;
			this.Unloaded += this.Unsuscribe;
		}

		#endregion


		#region Instance Properties

		/// <summary>
		///  ID des textes
		/// </summary>
		public string TextId
		{
			get => (string)this.GetValue( TextIdProperty );
			set => this.SetValue( TextIdProperty, value );
		}

		#endregion


		#region Private Methods

		private void OnLanguageChanged( System.Globalization.CultureInfo obj )
		{
			this.UpdateText();
		}

		/// <summary>
		/// Any TextId change, including to null, refreshes the shown text at once.
		/// </summary>
		private static void OnTextIdChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			( (LocalizedTextBlock)d ).UpdateText();
		}

		private void Subscribe( object sender, RoutedEventArgs e )
		{
			this._textProvider.TextChanged -= this.OnLanguageChanged;
			this._textProvider.TextChanged += this.OnLanguageChanged;
			this.UpdateText();
		}

		private void Unsuscribe( object sender, RoutedEventArgs e )
		{
			this._textProvider.TextChanged -= this.OnLanguageChanged;
		}

		/// <summary>
		///  Updatet den Text
		/// </summary>
		public void UpdateText()
		{
			// A null or empty TextId shows an empty string instead of asking the provider.
			this.Text = string.IsNullOrEmpty( this.TextId ) ? string.Empty : this._textProvider.GetText( this.TextId );
		}

		#endregion


		#region Static Fields

		/// <summary>
		///  Identifies the <see cref="TextIdProperty" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty TextIdProperty = DependencyProperty.Register( "TextId",
		                                                                                        typeof( string ),
		                                                                                        typeof( LocalizedTextBlock ),
		                                                                                        new PropertyMetadata( null, OnTextIdChanged ) );

		#endregion


		private readonly Cyravex.Text.ITextProvider<string> _textProvider;
	}
}
