/*
 * Attached properties that drive a Popup from XAML. OpenOnButtonClick and CloseOnButtonClick, set
 * on a Button, register a Click handler that sets the given Popup's IsOpen to true or false.
 * AutoOpen opens a popup when it loads, and if AutoOpenDelay is below int.MaxValue, a background
 * task closes it that many seconds later through the dispatcher. Relocate hooks layout updates on
 * the popup's placement target and moves of its window, and resets PlacementRectangle on each one.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cyravex.Windows.Behaviors.Controls;

public class PopupBehavior
{
	public static readonly DependencyProperty RelocateProperty =
		DependencyProperty.RegisterAttached("Relocate", typeof (bool), typeof (PopupBehavior),
			new PropertyMetadata(OnRelocateFired));

	public static readonly DependencyProperty OpenOnButtonClickProperty =
		DependencyProperty.RegisterAttached("OpenOnButtonClick", typeof (Popup), typeof (PopupBehavior),
			new PropertyMetadata(null, OnOpenOnButtonClickChanged));

	public static readonly DependencyProperty CloseOnButtonClickProperty =
		DependencyProperty.RegisterAttached("CloseOnButtonClick", typeof (Popup), typeof (PopupBehavior),
			new PropertyMetadata(null, OnCloseOnButtonClickChanged));

	public static readonly DependencyProperty AutoOpenProperty =
		DependencyProperty.RegisterAttached("AutoOpen", typeof(bool), typeof(PopupBehavior),
			new PropertyMetadata(false, OnAutoOpenChanged));
	/// <summary>
	/// The default of int.MaxValue means the popup is never closed automatically.
	/// </summary>
	public static readonly DependencyProperty AutoOpenDelayProperty =
		DependencyProperty.RegisterAttached("AutoOpenDelay", typeof(int), typeof(PopupBehavior),
			new PropertyMetadata(int.MaxValue));

	
	#region Methods

	public static bool GetAutoOpen( DependencyObject obj )
	{
		return (bool) obj.GetValue( AutoOpenProperty );
	}
	
	public static int GetAutoOpenDelay( DependencyObject obj )
	{
		return (int) obj.GetValue( AutoOpenDelayProperty );
	}

	public static Popup GetCloseOnButtonClick( DependencyObject obj )
	{
		return (Popup) obj.GetValue( CloseOnButtonClickProperty );
	}

	/// <summary>
	///     Gets the value for the open-on button click property.
	/// </summary>
	public static Popup GetOpenOnButtonClick( DependencyObject obj )
	{
		return (Popup) obj.GetValue( OpenOnButtonClickProperty );
	}

	public static bool GetRelocate( DependencyObject obj )
	{
		return (bool) obj.GetValue( RelocateProperty );
	}


	private static void OnAutoOpen( Popup popup )
	{
		if( popup is null )
			return;
		
		// The delay runs off the UI thread, so every access to the popup and its properties goes
		// through Dispatcher.Invoke.
		Task.Factory.StartNew(async () => 
		{
			int autoOpenDelay;
			
			popup.Dispatcher.Invoke( () => popup.IsOpen = true );
			
			autoOpenDelay = popup.Dispatcher.Invoke(() => GetAutoOpenDelay(popup));
			// int.MaxValue, the default, means the popup stays open.
			if( autoOpenDelay >= int.MaxValue )
				return;
			
			// The value is read as seconds: new TimeSpan(0, 0, 0, 5) is 5 seconds, so an
			// AutoOpenDelay of 5 closes the popup 5 seconds after it opens.
			await Task.Delay(new TimeSpan(0, 0, 0, autoOpenDelay));
			
			popup.Dispatcher.Invoke( () => popup.IsOpen = false );
		} );
	}

	private static void OnAutoOpenChanged( DependencyObject depObject, DependencyPropertyChangedEventArgs args )
	{
		Popup popup = depObject as Popup;
            if( popup is null )
			    return;

		// Only a change to true registers the Loaded handler; false does nothing here.
		bool autoOpen = (bool?) args.NewValue ?? false;
		if( autoOpen )
			popup.RegistControlEvent(FrameworkElement.LoadedEvent, () => OnAutoOpen(popup), true);
	}
	
	
	private static void OnCloseButtonClick( Popup popup )
	{
		if( popup is null )
			return;
		
		popup.IsOpen = false;
	}
	
	private static void OnCloseOnButtonClickChanged( DependencyObject depObject, DependencyPropertyChangedEventArgs args )
	{
		Button button = depObject as Button;
            if( button is null )
			    return;

		// Only a Popup value registers a click handler; null and other values are ignored.
		if( args.NewValue is Popup popup )
			button.RegistControlEvent(ButtonBase.ClickEvent, () => OnCloseButtonClick(popup), false);
	}

	
	private static void OnOpenButtonClick( Popup popUp )
	{
		if( popUp is null )
			return;

		popUp.IsOpen = true;
	}

	private static void OnOpenOnButtonClickChanged( DependencyObject depObject, DependencyPropertyChangedEventArgs args )
	{
		Button button = depObject as Button;
            if( button is null )
			    return;

		// Same rule as for closing: only a Popup value registers the open-on-click handler.
		if( args.NewValue is Popup popup )
			button.RegistControlEvent(ButtonBase.ClickEvent, () => OnOpenButtonClick(popup), false);
	}

	private static void OnRelocateFired( DependencyObject depObject, DependencyPropertyChangedEventArgs args )
	{
		Popup        popUp     = depObject as Popup;
		// Nothing is hooked unless the target is a Popup whose PlacementTarget is a
		// FrameworkElement, and that target has to be set when Relocate changes.
		FrameworkElement placementTarget = popUp?.PlacementTarget as FrameworkElement;
		if( placementTarget is null )
			return;

		// One delegate instance is attached to both events, so it can later be removed by
		// reference.
		EventHandler relocateEventHandler = (_, _) => OnRelocateLayoutUpdate( popUp );
		placementTarget.LayoutUpdated += relocateEventHandler;
		// Detaches the layout handler when the placement target unloads.
		placementTarget.Unloaded += (sender, _) =>
		{
			FrameworkElement sourceControl = sender as FrameworkElement;
				        if( sourceControl is null )
					        return;

				        sourceControl.LayoutUpdated -= relocateEventHandler;
		};

		// Moving the window also runs the handler. Without a parent Window, only layout updates
		// trigger it.
		Window window = placementTarget.TryFindParent<Window>();
		            if( window is null )
				        return;

		            window.LocationChanged += relocateEventHandler;
		window.Unloaded += (sender, _) =>
		{
			FrameworkElement sourceControl = sender as FrameworkElement;
				        if( sourceControl is null )
					        return;

				        sourceControl.LayoutUpdated -= relocateEventHandler;
		};
	}
	
	
	private static void OnRelocateLayoutUpdate( Popup popUp )
	{
		if( popUp is null )
			return;

		// Early out!
		if( !popUp.IsOpen )
			return;

		if( !GetRelocate( popUp ) )
			return;

		// A random X offset below 0.001 makes each new rectangle almost certainly differ from the
		// last, so the assignment registers as a property change even though the size stays 75 by
		// 25.
		Random random = new Random();
		popUp.PlacementRectangle = new Rect( new Point( random.NextDouble() / 1000, 0 ),
			new Size( 75, 25 ) );
	}

	#endregion

	/// <summary>
	///     Sets the auto-open.
	/// </summary>
	public static void SetAutoOpen( DependencyObject obj, bool value )
	{
		obj.SetValue( AutoOpenProperty, value );
	}
	
	public static void SetAutoOpenDelay( DependencyObject obj, int value )
	{
		obj.SetValue( AutoOpenDelayProperty, value );
	}

	/// <summary>
	///     Sets the close-on button click.
	/// </summary>
	public static void SetCloseOnButtonClick( DependencyObject obj, Popup value )
	{
		obj.SetValue( CloseOnButtonClickProperty, value );
	}

	/// <summary>
	///     Sets the open-on button click.
	/// </summary>
	public static void SetOpenOnButtonClick( DependencyObject obj, Popup value )
	{
		obj.SetValue( OpenOnButtonClickProperty, value );
	}

	/// <summary>
	///     Sets the relocate.
	/// </summary>
	public static void SetRelocate( DependencyObject obj, bool value )
	{
		obj.SetValue( RelocateProperty, value );
	}
}
