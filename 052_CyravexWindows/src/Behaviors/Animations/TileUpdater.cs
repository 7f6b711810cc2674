/*
 * Cycles an ItemsControl's item containers so that one is shown at a time, cross-fading them on a
 * DispatcherTimer. The constructor works out the fade length from the interval and shows index 0
 * at once. StartTimer then begins the rotation. On each tick the updater takes the container after
 * the first visible one, wrapping to 0, and starts a fade-in or fade-out storyboard on every
 * container. Dispose stops and detaches the timer and drops the ItemsControl, and TilesBehavior
 * reads IsDisposed to prune its list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Cyravex.Windows.Behaviors.Animations;

internal class TileUpdater : IDisposable
{
	private readonly KeyTime                  _animationKeyTime;
	private readonly TimeSpan                 _maxAnimationKeyTime = TimeSpan.FromSeconds( 2 );
	private readonly TimeSpan                 _updateInterval;
	private DispatcherTimer                   _updateTimer;


	public TileUpdater(ItemsControl itemsControl, TimeSpan updateInterval)
	{
		ItemsControl    = itemsControl;
		_updateInterval = updateInterval;
		// The fade lasts a quarter of the interval, capped at _maxAnimationKeyTime. For example, 4
		// s gives a 1 s fade, and 20 s gives 5 s, which is capped to 2 s.
		TimeSpan animationKeyTime = TimeSpan.FromTicks( _updateInterval.Ticks / 4 );
            
		if( _maxAnimationKeyTime < animationKeyTime )
			animationKeyTime = _maxAnimationKeyTime;
            
		_animationKeyTime = KeyTime.FromTimeSpan( animationKeyTime );
        
		// Index 0 is forced so the first item shows before any tick. Containers not generated yet
		// come back null from ContainerFromIndex and are skipped by SetItemVisibility.
		UpdateChildrenVisibility( 0 );
	}

	/// <summary>
	///     Is updater disposed?
	/// </summary>
	[Display( AutoGenerateField = false )]
	public bool IsDisposed { get; private set; }

	/// <summary>
	///     Gets the items control of this updater.
	/// </summary>
	public ItemsControl ItemsControl { get; private set; }

	/// <summary>
	/// Opacity falls from 1 to 0 over the fade, and the element is collapsed only when the fade
	/// ends, so it stays in layout while it fades out.
	/// </summary>
	private Storyboard GetInvisibleStoryboard( FrameworkElement frameworkElement )
	{
		Storyboard storyboard = new Storyboard();
		DoubleAnimationUsingKeyFrames animInvisible = new DoubleAnimationUsingKeyFrames
		{
			KeyFrames =
			{
				new EasingDoubleKeyFrame
				{
					KeyTime = KeyTime.FromTimeSpan( TimeSpan.FromSeconds( 0 ) ),
					Value   = 1.0
				},
				new EasingDoubleKeyFrame
				{
					KeyTime = _animationKeyTime,
					Value   = 0.0
				}
			}
		};
        
		Storyboard.SetTargetProperty( animInvisible, new PropertyPath( UIElement.OpacityProperty ) );
		Storyboard.SetTarget( animInvisible, frameworkElement );
		storyboard.Children.Add( animInvisible );

		ObjectAnimationUsingKeyFrames visibilityAnimInvisible = new ObjectAnimationUsingKeyFrames
		{
			KeyFrames =
			{
				new DiscreteObjectKeyFrame
				{
					KeyTime = _animationKeyTime,
					Value   = Visibility.Collapsed
				}
			}
		};
        
		Storyboard.SetTargetProperty( visibilityAnimInvisible, new PropertyPath( UIElement.VisibilityProperty ) );
		Storyboard.SetTarget( visibilityAnimInvisible, frameworkElement );
		storyboard.Children.Add( visibilityAnimInvisible );
        
		return storyboard;
	}
	
	private int GetNextVisibleItemIndex( IList<DependencyObject> tileItems )
	{
		// Rotation starts from the first visible container. With none visible, or with the last
		// one visible, it wraps to 0. For example, with 3 items and index 1 visible it returns 2;
		// with index 2 visible it returns 0.
		FrameworkElement visibleElement = tileItems.Cast<FrameworkElement>().FirstOrDefault( element => element.Visibility == Visibility.Visible );
		if( visibleElement is null )
			return 0;
        
		int visibleIndex = tileItems.IndexOf( visibleElement );
		if( visibleIndex == tileItems.Count - 1 )
			return 0;
		return visibleIndex + 1;
	}
	
	/// <summary>
	/// Visibility becomes Visible at time 0, while opacity starts at 0, so the element can be seen
	/// as it fades in.
	/// </summary>
	private Storyboard GetVisibleStoryboard( FrameworkElement frameworkElement )
	{
		Storyboard storyboard = new Storyboard();
		DoubleAnimationUsingKeyFrames animVisible = new DoubleAnimationUsingKeyFrames
		{
			KeyFrames =
			{
				new EasingDoubleKeyFrame
				{
					KeyTime = KeyTime.FromTimeSpan( TimeSpan.FromSeconds( 0 ) ),
					Value   = 0.0
				},
				new EasingDoubleKeyFrame
				{
					KeyTime = _animationKeyTime,
					Value   = 1.0
				}
			}
		};
        
		Storyboard.SetTargetProperty( animVisible, new PropertyPath( UIElement.OpacityProperty ) );
		Storyboard.SetTarget( animVisible, frameworkElement );
		storyboard.Children.Add( animVisible );
        
		ObjectAnimationUsingKeyFrames visibilityAnimVisible = new ObjectAnimationUsingKeyFrames
		{
			KeyFrames =
			{
				new DiscreteObjectKeyFrame
				{
					KeyTime = KeyTime.FromTimeSpan( TimeSpan.FromSeconds( 0 ) ),
					Value   = Visibility.Visible
				}
			}
		};

		Storyboard.SetTargetProperty( visibilityAnimVisible, new PropertyPath( UIElement.VisibilityProperty ) );
		Storyboard.SetTarget( visibilityAnimVisible, frameworkElement );
		storyboard.Children.Add( visibilityAnimVisible );
		return storyboard;
	}
	
	private void OnUpdateTimerTick( object sender, EventArgs args )
	{
		// The timer is paused while the storyboards start and is restarted afterwards. With
		// exactly one item it is left stopped, so the rotation ends for good.
		_updateTimer.Stop();

		if( ItemsControl.ItemContainerGenerator.Items.Count == 1 )
			return;
        
		UpdateChildrenVisibility();
        
		_updateTimer.Start();
	}
	
	private void SetItemVisibility( IEnumerable<DependencyObject> tileItems, DependencyObject nextVisibleItem )
	{
		foreach( DependencyObject itemContainer in tileItems )
		{
			if( itemContainer is not FrameworkElement frameworkElement )
				continue;
            
				Storyboard storyboard;

			// Only the target container fades in. Every other FrameworkElement gets the fade-out
			// storyboard, including one that is already collapsed.
			if( object.Equals( itemContainer, nextVisibleItem ) )
				storyboard = GetVisibleStoryboard( frameworkElement );
			else
				storyboard = GetInvisibleStoryboard( frameworkElement );

			frameworkElement.BeginStoryboard( storyboard );
		}
	}

	public void StartTimer()
	{
		// The first rotation happens one full interval after this call, because the constructor
		// has already shown index 0.
		_updateTimer          =  new DispatcherTimer { Interval = _updateInterval };
		_updateTimer.Tick     += OnUpdateTimerTick;
		_updateTimer.Start();
	}

	private void UpdateChildrenVisibility( int? initalIndex = null )
	{
		List<DependencyObject> itemChildren = [];
		
		// Containers are collected by item index, so positions in the list match the indices that
		// GetNextVisibleItemIndex returns.
		for( int i = 0; i < ItemsControl.Items.Count; i++ )
			itemChildren.Add( ItemsControl.ItemContainerGenerator.ContainerFromIndex( i ) );

		// An explicit index takes priority; otherwise the index after the currently visible item
		// is used.
		int nextVisibleIndex = initalIndex ?? GetNextVisibleItemIndex( itemChildren );
		SetItemVisibility( itemChildren, ItemsControl.ItemContainerGenerator.ContainerFromIndex( nextVisibleIndex ) );
	}


	
	public void Dispose()
	{
		// The timer is null if StartTimer was never called. The Tick handler is detached so the
		// timer no longer refers back to this updater.
		if( _updateTimer != null )
		{
			_updateTimer.Stop();
			_updateTimer.Tick -= OnUpdateTimerTick;
		}

		_updateTimer  = null;
		ItemsControl  = null;
            
		IsDisposed = true;
    }
}
