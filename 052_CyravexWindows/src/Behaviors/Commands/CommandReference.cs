/*
 * Wraps another ICommand as a Freezable, so it can be declared as a resource and bound through the
 * Command dependency property. When Command changes, the change callback moves this wrapper's
 * handler from the old command's CanExecuteChanged to the new one and raises CanExecuteChanged.
 * CanExecute and Execute forward to whichever command is current.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors.Commands;

public class CommandReference : Freezable, ICommand
{
	public static readonly DependencyProperty CommandProperty =
		DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(CommandReference),
			new PropertyMetadata(OnCommandChanged));

	/// <summary>
	/// Registered under the name CommandName and backs the CommandName property.
	/// </summary>
	public static readonly DependencyProperty TestProperty =
		DependencyProperty.Register(nameof(CommandName), typeof(string), typeof(CommandReference));

	
	public ICommand Command
	{
		get => (ICommand)GetValue( CommandProperty );
		set => SetValue(CommandProperty, value);
	}
	
	public string CommandName
	{
		get => (string)GetValue( TestProperty );
		set => SetValue( TestProperty, value );
	}
	
	protected override Freezable CreateInstanceCore()
	{
		return new CommandReference();
	}
	
	public event EventHandler CanExecuteChanged;
	
	private void OnCanExecuteChanged( object sender, EventArgs e )
	{
		CanExecuteChanged?.Invoke( this, EventArgs.Empty );
	}
	
	private static void OnCommandChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
	{
		CommandReference commandReference = d as CommandReference;
            if( commandReference is null )
			    return;

		if( e.OldValue is ICommand oldCommand )
			oldCommand.CanExecuteChanged -= commandReference.OnCanExecuteChanged;

		if( e.NewValue is ICommand newCommand )
			newCommand.CanExecuteChanged += commandReference.OnCanExecuteChanged;

		// Raised on every change, including to or from null, so bound controls re-query CanExecute
		// against the new command.
		commandReference.OnCanExecuteChanged( d, new EventArgs() );
	}
	
	public bool CanExecute( object parameter )
	{
		// Returns false while no command is set.
		return Command != null && Command.CanExecute( parameter );
	}
	
	public void Execute( object parameter )
	{
		Command.Execute( parameter );
	}
}
