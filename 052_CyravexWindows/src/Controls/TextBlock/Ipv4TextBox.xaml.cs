/*
 * Edits an IPv4 address in four octet text boxes and keeps them in step with the Address
 * dependency property. Assigning Address runs AddressPropertyChanged, which writes the four
 * dot-separated parts into the boxes on the dispatcher thread. In the other direction, the octet
 * handlers let only digits in and undo any edit whose text is not a number from 0 to 255 by
 * restoring _tmp. They also move focus between boxes on arrow keys, the period key or a third
 * digit. UpdateIpV4Address joins the boxes into Address and raises AddressChanged when focus
 * leaves the control, on Enter, or after the last octet is complete.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cyravex.Windows.Controls.TextBlock
{
	/// <summary>
	///  Interaction logic for Ipv4TextBox.xaml
	/// </summary>
	public partial class Ipv4TextBox : UserControl
	{
		/// <summary>
		///  The IP address displayed when nothing is assigned.
		/// </summary>
		public static readonly IPAddress DefaultAddress = IPAddress.Any;

		#region Constructors

		/// <summary>
		///  Creates a new <see cref="Ipv4TextBox" />
		/// </summary>
		public Ipv4TextBox()
		{
			this.InitializeComponent();
			this._tmp = string.Empty;
		}

		#endregion


		#region Instance Properties

		/// <summary>
		///  Gets or sets the System.Net.IPAddress shown in this control.
		/// </summary>
		/// <value>
		///  A System.Net.IPAddress containing the address.
		/// </value>
		[Browsable( false )]
		public IPAddress Address
		{
			get => (IPAddress)this.GetValue( AddressProperty );
			set => this.SetValue( AddressProperty, value );
		}

		#endregion


		#region Private Methods

		private static void AddressPropertyChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			if(target is not Ipv4TextBox ipvControl)
			{
				return;
			}

			if(e.NewValue is IPAddress)
				ipvControl.SetIPAddress( (IPAddress)e.NewValue );
			else
				ipvControl.SetIPAddress( DefaultAddress );
		}

		private void SetIPAddress( IPAddress value )
		{
			// Text boxes may only be touched on the thread that owns the control, so a call from
			// another thread goes through Dispatcher.Invoke, which blocks until this method has
			// run on that thread.
			if( this.Dispatcher.Thread == Thread.CurrentThread )
			{
				var numbers = value.ToString().Split( '.', 4 );

				this.tB_Octet0.Text = numbers[0];
				this.tB_Octet1.Text = numbers[1];
				this.tB_Octet2.Text = numbers[2];
				this.tB_Octet3.Text = numbers[3];

				this.UpdateLayout();
				return;
			}

			var d = new SetIPAddressDelegate( this.SetIPAddress );
			this.Dispatcher.Invoke( DispatcherPriority.Normal, d, value );
		}

		private void TBOctetGotFocus( object sender, RoutedEventArgs e )
		{
			var textbox = sender as System.Windows.Controls.TextBox;
			if(textbox == null)
			{
				return;
			}

			// Remembers the octet text on entry so TBOctetTextChanged has a last good value to
			// restore.
			this._tmp = textbox.Text;
			textbox.SelectAll();
		}

		private void TBOctetLostFocus( object sender, RoutedEventArgs e )
		{
			var textBox = (System.Windows.Controls.TextBox)sender;
			// An emptied octet becomes "0" and keeps focus.
			if(string.IsNullOrEmpty( textBox.Text ))
			{
				textBox.Text = "0";
				textBox.Focus();
			}

			if(!( Keyboard.FocusedElement is FrameworkElement element ))
			{
				return;
			}

			// Moving to another octet or separator of this control still counts as editing; only
			// focus going anywhere else commits the address.
			switch(element.Name)
			{
					case "tB_Octet0":
					case "tB_Octet1":
					case "tB_Octet2":
					case "tB_Octet3":
					case "lbl_Sep0":
					case "lbl_Sep1":
					case "lbl_Sep2":
						break;

					default:
						this.UpdateIpV4Address( null );
						break;
			}
		}

		private void TBOctetPreviewKeyDown( object sender, KeyEventArgs e )
		{
			var textBox = (System.Windows.Controls.TextBox)sender;

			switch(e.Key)
			{
					// Left at the start of any octet but the first jumps to the previous octet and
					// selects it. The key is marked handled so the caret does not also move.
					case Key.Left when textBox.CaretIndex == 0 && textBox.Name != "tB_Octet0":
						textBox.MoveFocus( new TraversalRequest( FocusNavigationDirection.Left ) );


						if(Keyboard.FocusedElement is System.Windows.Controls.TextBox currlandTextbox)
						{
							textBox = currlandTextbox;

							textBox.CaretIndex = textBox.Text.Length;
							textBox.SelectAll();
						}

						e.Handled = true;
						break;

					case Key.Right when textBox.CaretIndex == textBox.Text.Length && textBox.Name != "tB_Octet3":
						textBox.MoveFocus( new TraversalRequest( FocusNavigationDirection.Right ) );

						if(Keyboard.FocusedElement is System.Windows.Controls.TextBox currRechtsTextbox)
						{
							textBox = currRechtsTextbox;

							textBox.CaretIndex = 0;
							textBox.SelectAll();
						}

						e.Handled = true;
						break;

					// The period key at the end of an octet acts like Right, so an address can be
					// typed with its dots.
					case Key.OemPeriod when textBox.CaretIndex == textBox.Text.Length && textBox.Name != "tB_Octet3":
						textBox.MoveFocus( new TraversalRequest( FocusNavigationDirection.Right ) );

						if(Keyboard.FocusedElement is System.Windows.Controls.TextBox currntextboxPointKey)
						{
							textBox = currntextboxPointKey;

							textBox.CaretIndex = 0;
							textBox.SelectAll();
						}

						e.Handled = true;
						break;
					// Tab from the last octet sends focus back to the first element and commits;
					// UpdateIpV4Address marks the key handled so no further tab move runs.
					case Key.Tab when textBox.Name == "tB_Octet3":
						this.MoveFocus( new TraversalRequest( FocusNavigationDirection.First ) );
						this.UpdateIpV4Address( e );
						break;

					case Key.Enter:
						this.MoveFocus( new TraversalRequest( FocusNavigationDirection.First ) );
						this.UpdateIpV4Address( e );
						break;
			}
		}

		private void TBOctetPreviewTextInput( object sender, TextCompositionEventArgs e )
		{
			// Input is accepted only when every character is a digit and the whole input parses as
			// a byte; other input is marked handled so it never reaches the text.
			var allNum = e.Text.Aggregate( true, ( current, t ) => current && char.IsDigit( t ) );

			if(!byte.TryParse( e.Text, out _ ))
				allNum = false;

			if(!allNum)
				e.Handled = true;

			base.OnPreviewTextInput( e );
		}

		private void TBOctetTextChanged( object sender, TextChangedEventArgs e )
		{
			var textBox = (System.Windows.Controls.TextBox)sender;

			if(string.IsNullOrEmpty( textBox.Text ))
			{
				this._tmp = textBox.Text;
				return;
			}

			var allNum = textBox.Text.Aggregate( true, ( current, t ) => current && char.IsDigit( t ) );

			// Restores the previous text when the new text is not a byte, e.g. typing "6" after
			// "25" gives "256", which reverts to "25".
			if(!byte.TryParse( textBox.Text, out _ ) || !allNum)
			{
				textBox.Text = this._tmp;
				textBox.CaretIndex = textBox.Text.Length;
			}
			else
			{
				this._tmp = textBox.Text;
				// A caret at index 3 means three digits are in the octet, so focus moves on. From
				// the last octet, focus goes back to the first element and the address is
				// committed.
				if(textBox.CaretIndex == 3 && textBox.Name != "tB_Octet3")
				{
					textBox.MoveFocus( new TraversalRequest( FocusNavigationDirection.Right ) );
				}
				if(textBox.CaretIndex == 3 && textBox.Name == "tB_Octet3")
				{
					this.MoveFocus( new TraversalRequest( FocusNavigationDirection.First ) );
					this.UpdateIpV4Address( e );
				}
			}
		}

		private void UpdateIpV4Address( RoutedEventArgs e )
		{
			// Nothing is stored unless the joined text parses. A parsed address is written back to
			// the boxes through AddressPropertyChanged, and AddressChanged is raised with null
			// event data.
			if(null != tB_Octet3 && IPAddress.TryParse( this.tB_Octet0.Text + "." + this.tB_Octet1.Text + "."+ this.tB_Octet2.Text + "."+ this.tB_Octet3.Text, out var ip ))
			{
				this.Address = ip;
				this.AddressChanged?.Invoke( this, null );
			}

			if(e != null)
			{
				e.Handled = true;
			}
		}

		#endregion


		#region Public Events

		/// <summary>
		///  Occurs when the property Address is changed.
		/// </summary>
		public event Ipv4AddressChangedEventHandler AddressChanged;

		#endregion


		#region Static Fields

		/// <summary>
		///  Identifies the <see cref="AddressProperty" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty AddressProperty = DependencyProperty.Register( "Address",
		                                                                                         typeof( IPAddress ),
		                                                                                         typeof( Ipv4TextBox ),
		                                                                                         new UIPropertyMetadata( AddressPropertyChanged ) );

		#endregion


		/// <summary>
		/// Last accepted text of the octet being edited; all four boxes share it, and each GotFocus
		/// resets it.
		/// </summary>
		private string _tmp;

		/// <summary>
		/// Lets SetIPAddress re-invoke itself through the dispatcher.
		/// </summary>
		private delegate void SetIPAddressDelegate( IPAddress value );
	}
}
