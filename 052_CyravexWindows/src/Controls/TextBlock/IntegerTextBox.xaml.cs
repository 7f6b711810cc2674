/*
 * Lets the user type a whole number between MinNummericValue and MaxNummericValue, and writes it
 * to NummericValue only when editing ends. OnTextChanged checks each edit of the inner text box.
 * It reverts text that is not a number to the last accepted text in _correctNumber, rewrites
 * numbers into plain invariant form and clamps out-of-range numbers to a bound. OnLoaded keeps the
 * value present at load in _startNummeric. Losing focus or pressing Enter falls back to that value
 * when the box is empty or its text cannot be converted.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Cyravex.Windows.Controls.TextBlock
{
	/// <summary>
	///  Interaction logic for IntegerTextBox.xaml
	/// </summary>
	public partial class IntegerTextBox : UserControl
	{
		#region Constructors

		/// <summary>
		///  Creates a new <see cref="IntegerTextBox" />
		/// </summary>
		public IntegerTextBox()
		{
			InitializeComponent();
		}

		#endregion


		#region Instance Properties

		/// <summary/>
		public int MaxNummericValue
		{
			// Defaults to int.MaxValue, so no upper limit applies unless one is set.
			get => (int)this.GetValue( MaxNummericValueProperty );
			set => this.SetValue( MaxNummericValueProperty, value );
		}

		/// <summary/>
		public int MinNummericValue
		{
			// Defaults to int.MinValue, so no lower limit applies unless one is set.
			get => (int)this.GetValue( MinNummericValueProperty );
			set => this.SetValue( MinNummericValueProperty, value );
		}

		/// <summary/>
		public int NummericValue
		{
			// Holds the committed number and defaults to 0; typing alone does not change it, only
			// UpdateOnLostFocus does.
			get => (int)this.GetValue( NummericValueProperty );
			set => this.SetValue( NummericValueProperty, value );
		}

		#endregion


		#region Private Methods

		/// <summary>
		/// Selecting everything on focus lets the next keystroke replace the whole number.
		/// </summary>
		private void OnGotFocus( object sender, RoutedEventArgs e )
		{
			(sender as System.Windows.Controls.TextBox)?.SelectAll();
		}

		private void OnLoaded( object sender, RoutedEventArgs e )
		{
			// The snapshot is taken once per load and later writes to NummericValue do not change
			// it, so the fallback is the value present when the control loaded.
			this._startNummeric = NummericValue;
		}

		private void OnLostFocus( object sender, RoutedEventArgs e )
		{
			this.UpdateOnLostFocus( sender );
		}

		private void OnPreviewKeyDown( object sender, KeyEventArgs e )
		{
			if(!(sender is UIElement focused))
			{
				return;
			}

			switch(e.Key)
			{
					case Key.Enter:
						// Enter commits: the typed text goes into NummericValue, and the binding
						// expression, if there is one, pushes it to its source at once whatever
						// trigger the binding uses.
						Keyboard.ClearFocus();
						this.UpdateOnLostFocus( focused );
						var be = BindingOperations.GetBindingExpression( this, NummericValueProperty );
						be?.UpdateSource();
						return;
			}
		}

		private void OnTextChanged( object sender, TextChangedEventArgs e )
		{
			if( sender is not System.Windows.Controls.TextBox textBox || string.IsNullOrEmpty( textBox.Text ) )
			{
				return;
			}

			//Das Muster muss passen
			var regex = new Regex( "^-|-[0-9]+$|^[0-9]+$" );
			// The pattern accepts text that starts with a minus sign, ends in a minus followed by
			// digits, or is all digits. Anything else, such as "1a", is replaced by the last
			// accepted number or emptied, with the caret at the end. Setting Text here raises
			// TextChanged again, so this same method checks the replacement.
			if(!regex.IsMatch( textBox.Text ))
			{
				e.Handled = true;
				textBox.Text = string.IsNullOrEmpty( this._correctNumber ) ? "" : this._correctNumber;
				textBox.SelectionStart = textBox.Text.Length;
				return;
			}

			// In ein Int32 konvertieren
			if(textBox.Text.Length == 1 && textBox.Text == "-")
			{
				// A lone minus sign is left as typed so a negative number can be started; it is
				// not stored as accepted text.
				e.Handled = true;
				return;
			}

			// Catches text the pattern let through that is still not an Int32, such as "12-3" or a
			// value beyond the Int32 range like "99999999999".
			if(!int.TryParse( textBox.Text, out _ ))
			{
				e.Handled = true;
				textBox.Text = string.IsNullOrEmpty( this._correctNumber ) ? "" : this._correctNumber;
				textBox.SelectionStart = textBox.Text.Length;
				return;
			}

			// Normalises the digits, e.g. "007" becomes "7" and "-0" becomes "0"; the rewrite runs
			// through this method again before the range check.
			if(textBox.Text != Convert.ToInt32(textBox.Text).ToString( CultureInfo.InvariantCulture ))
			{
				e.Handled = true;
				textBox.Text = Convert.ToInt32( textBox.Text ).ToString( CultureInfo.InvariantCulture );
				textBox.SelectionStart = textBox.Text.Length;
				return;
			}

			// Clamps to the bounds: with MaxNummericValue 100, typing "150" shows "100" selected,
			// so the next keystroke replaces it. Only in-range text becomes _correctNumber.
			if(Convert.ToInt32( textBox.Text ) > this.MaxNummericValue)
			{
				e.Handled = true;
				textBox.Text = this.MaxNummericValue.ToString( CultureInfo.InvariantCulture );
				textBox.SelectAll();
			}
			else if(Convert.ToInt32( textBox.Text ) < this.MinNummericValue)
			{
				e.Handled = true;
				textBox.Text = this.MinNummericValue.ToString( CultureInfo.InvariantCulture );
				textBox.SelectAll();
			}
			else
				this._correctNumber = textBox.Text;
		}

		/// <summary>
		/// Empty text restores both the value and the text to _startNummeric. Text that
		/// Convert.ToInt32 rejects, such as a lone "-", restores the value to _startNummeric but
		/// leaves the text as typed.
		/// </summary>
		private void UpdateOnLostFocus( object sender )
		{
			try
			{
				if(!(sender is System.Windows.Controls.TextBox txt))
				{
					return;
				}

				if(string.IsNullOrEmpty( txt.Text ))
				{
					this.NummericValue = this._startNummeric;
					txt.Text = this._startNummeric.ToString( CultureInfo.InvariantCulture );
					return;
				}

				this.NummericValue = Convert.ToInt32( txt.Text );
			}
			catch(Exception)
			{
				this.NummericValue = this._startNummeric;
			}
		}

		#endregion


		#region Static Fields

		/// <summary>
		///  Identifies the <see cref="MaxNummericValueProperty" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxNummericValueProperty = DependencyProperty.Register( "MaxNummericValue",
		                                                                                                  typeof( int ),
		                                                                                                  typeof( IntegerTextBox ),
		                                                                                                  new PropertyMetadata( int.MaxValue ) );

		/// <summary>
		///  Identifies the <see cref="MinNummericValueProperty" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinNummericValueProperty = DependencyProperty.Register( "MinNummericValue",
		                                                                                                  typeof( int ),
		                                                                                                  typeof( IntegerTextBox ),
		                                                                                                  new PropertyMetadata( int.MinValue ) );

		/// <summary>
		///  Identifies the <see cref="NummericValueProperty" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty NummericValueProperty = DependencyProperty.Register( "NummericValue",
		                                                                                               typeof( int ),
		                                                                                               typeof( IntegerTextBox ),
		                                                                                               new PropertyMetadata( 0 ) );

		#endregion


		/// <summary>
		/// Last text that passed every check in OnTextChanged; it is null until then, so a first
		/// invalid edit empties the box.
		/// </summary>
		private       string _correctNumber;
		private       int    _startNummeric;
	}
}
