/*
 * Combines several commands into one ICommand: the group can execute only when every child can,
 * and executing it runs the children in collection order. The Commands collection is created
 * lazily. Adding or removing items attaches or detaches the group's handler on each child's
 * CanExecuteChanged, so both child changes and collection changes are raised again as the group's
 * own event.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using System.Windows.Markup;

namespace Cyravex.Windows.Behaviors.Commands;

[ContentProperty( nameof(Commands) )]
public class CommandGroup : ICommand
{
	private ObservableCollection<ICommand> _commands;

	public ObservableCollection<ICommand> Commands
	{
		get
		{
			if( _commands == null )
			{
				_commands = new ObservableCollection<ICommand>();
				_commands.CollectionChanged += OnCommandsCollectionChanged;
			}

			return _commands;
		}
	}
	
	protected virtual void OnCanExecuteChanged()
	{
		CanExecuteChanged?.Invoke( this, EventArgs.Empty );
	}
	
	private void OnChildCommandCanExecuteChanged( object sender, EventArgs e )
	{
		OnCanExecuteChanged();
	}
	
	private void OnCommandsCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
	{
		// The event is raised before handlers are rewired, so listeners re-query CanExecute after
		// every add, remove or replace.
		OnCanExecuteChanged();

		if( e.NewItems != null && 0 < e.NewItems.Count )
		{
			foreach( ICommand child in e.NewItems )
				child.CanExecuteChanged += OnChildCommandCanExecuteChanged;
		}

		if( e.OldItems != null && 0 < e.OldItems.Count )
		{
			foreach( ICommand child in e.OldItems )
				child.CanExecuteChanged -= OnChildCommandCanExecuteChanged;
		}
	}
	
	public bool CanExecute( object parameter )
	{
		// An empty group returns true, because All over no elements is true.
		return Commands.All( cmd => cmd.CanExecute( parameter ) );
	}
	
	public event EventHandler CanExecuteChanged;
	
	public void Execute( object parameter )
	{
		foreach( ICommand command in Commands)
		{
			command.Execute( parameter );
		}
	}
}
