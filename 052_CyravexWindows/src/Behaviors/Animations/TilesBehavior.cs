/*
 * Adds a rotating tile display to an ItemsControl through the UpdateInterval attached property,
 * given in seconds. Setting the property hooks the control's Loaded and Unloaded events. On load,
 * a positive interval and an items panel named GridTiles are required; a TileUpdater is then
 * created, started and kept in a shared static list, one per control. On unload the matching
 * updater is disposed and removed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cyravex.Windows.Behaviors.Animations;

public class TilesBehavior
{
	/// <summary>
	/// The default of 0 means no rotation, because ItemsControlLoaded returns for any value at or
	/// below zero.
	/// </summary>
	public static readonly DependencyProperty UpdateIntervalProperty =
		DependencyProperty.RegisterAttached("UpdateInterval", typeof(double), typeof(TilesBehavior),
			new PropertyMetadata(0.0, OnUpdateIntervalChanged));

	
	private const string TilesGrid = "GridTiles";
	
	private static readonly List<TileUpdater> ActiveTiles = [];
	
	private static TileUpdater AddTile( IList<TileUpdater> tiles, ItemsControl itemsControl, double updateInterval )
	{
		// The updater is built first, so its constructor shows the first item even before the list
		// is searched.
		TileUpdater tileUpdater = new TileUpdater( itemsControl, TimeSpan.FromSeconds( updateInterval ) );

		// The loop walks backwards so that RemoveAt does not shift entries still to be visited.
		// Disposed updaters are pruned on the way, and a live updater for the same control is
		// disposed and replaced.
		for( int i = tiles.Count - 1; 0 <= i; i-- )
		{
			if( tiles[ i ].IsDisposed )
				tiles.RemoveAt( i );
			else
			{
				// Replace existing tile
				if( object.Equals( tiles[ i ].ItemsControl, itemsControl ) )
				{
					tiles[ i ].Dispose();
					tiles.RemoveAt( i );
					tiles.Add( tileUpdater );
					return tileUpdater;
				}
			}
		}

		// Add new tile
		tiles.Add( tileUpdater );
		return tileUpdater;
	}
	
	/// <summary>
	///     Gets the update interval in seconds.
	/// </summary>
	public static double GetUpdateInterval( DependencyObject obj )
	{
		return (double) obj.GetValue( UpdateIntervalProperty );
	}
	
	private static void ItemsControlLoaded( ItemsControl itemsControl )
	{
		if( itemsControl is null )
			return;

		double updateInterval = GetUpdateInterval( itemsControl );
		if( updateInterval <= 0 )
			return;

		ItemsPresenter itemsPresenter = itemsControl.FindChild<ItemsPresenter>();

		// The named panel is looked up in the ItemsPanel template within the presenter's scope;
		// without it, loading throws.
		object itemsPanel = itemsControl.ItemsPanel
			.FindName( TilesGrid, itemsPresenter );

		if( itemsPanel is null )
			throw new Exception( "The 'ItemsControl' needs a 'Grid' with name 'GridTiles' as 'ItemsPanel'." );
		
		AddTile(ActiveTiles, itemsControl, updateInterval)?.StartTimer();
	}
	
	private static void ItemsControlUnloaded( ItemsControl itemsControl )
	{
		if( itemsControl is null )
			return;

		RemoveTile(ActiveTiles, itemsControl);
	}
	
	private static void OnUpdateIntervalChanged( DependencyObject depObject, DependencyPropertyChangedEventArgs args )
	{
		// Only ItemsControl targets are handled. The interval itself is read later, at load time,
		// by ItemsControlLoaded.
		ItemsControl itemsControl = depObject as ItemsControl;
            if( itemsControl is null )
			    return;

		itemsControl.RegistControlEvent(FrameworkElement.LoadedEvent, () => ItemsControlLoaded(itemsControl), true);
		itemsControl.RegistControlEvent(FrameworkElement.UnloadedEvent, () => ItemsControlUnloaded(itemsControl), true);
	}


	private static void RemoveTile( IList<TileUpdater> tiles, ItemsControl itemsControl )
	{
		// The loop stops at the first match, and AddTile keeps at most one live updater per
		// control.
		for( int i = 0; i < tiles.Count; i++ )
		{
			if( object.Equals( tiles[ i ].ItemsControl, itemsControl ) )
			{
				tiles[ i ].Dispose();
				tiles.RemoveAt( i );
				return;
			}
		}
	}

	
	/// <summary>
	///     Sets the update interval in seconds.
	/// </summary>
	public static void SetUpdateInterval( DependencyObject obj, double value )
	{
		obj.SetValue( UpdateIntervalProperty, value );
	}
}
