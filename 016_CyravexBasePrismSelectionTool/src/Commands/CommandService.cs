/*
 * Creates command objects by type, using a compiled expression that calls the parameterless
 * constructor, and raises a context-changed event on request. GetCommand(Type) picks the path at
 * run time: IBaseCommand types go through the public generic GetCommand<T>, and ITstCommand types
 * go through the private CreateTstCommand<T>. The ITstCommand results are then wrapped together
 * with the keyboard service, so they satisfy IBaseCommand. Construction failures are logged and
 * rethrown as CommandServiceException.
 */
using System;
using System.Linq.Expressions;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business;
using Cyravex.Logging;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.Commands;

public class CommandService : ICommandService
{
    private readonly IKeyboardService _keyboardService;

    public CommandService(IKeyboardService keyboardService)
    {
        _keyboardService = keyboardService;
    }

    /// <summary>
    /// Leaves the keyboard service null, and that null is then passed to every wrapper built for
    /// ITstCommand types.
    /// </summary>
    public CommandService()
    {
    }

    public T GetCommand<T>() where T : IBaseCommand
    {
        var type = typeof(T);
        try
        {
            // Expression.New needs a public parameterless constructor. A type without one, or a
            // constructor that throws, ends in the catch below. The lambda is compiled again on
            // every call.
            return Expression.Lambda<Func<T>>(Expression.New(type)).Compile()();
        }
        catch (Exception e)
        {
            var ex = new CommandServiceException($"could not create command-object of type '{type}'", e);
            GLog.Error(this, ex);
            throw ex;
        }
    }

    private T CreateTstCommand<T>() where T : ITstCommand
    {
        var type = typeof(T);
        try
        {
            return Expression.Lambda<Func<T>>(Expression.New(type)).Compile()();
        }
        catch (Exception e)
        {
            var ex = new CommandServiceException($"could not create command-object of type '{type}'", e);
            GLog.Error(this, ex);
            throw ex;
        }
    }

    public IBaseCommand GetCommand(Type commandType)
    {
        if (typeof(IBaseCommand).IsAssignableFrom(commandType))
        {
            // The empty parameter-type array selects the parameterless generic overload, not this
            // GetCommand(Type) overload.
            var getCommandMethod = GetType().GetMethod(nameof(GetCommand), Array.Empty<Type>());

            if (null == getCommandMethod)
            {
                throw new CommandServiceException("no generic method found.");
            }

            // The method is invoked through reflection, so a CommandServiceException thrown inside
            // it reaches the caller wrapped in a TargetInvocationException.
            if (getCommandMethod.MakeGenericMethod(commandType).Invoke(this, null) is not IBaseCommand command)
            {
                throw new CommandServiceException("Could not create command.");
            }

            return command;
        }

        if (typeof(ITstCommand).IsAssignableFrom(commandType))
        {
            var createTstCommandMethodInfo = GetType().GetMethod(nameof(CreateTstCommand), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            if (null == createTstCommandMethodInfo)
            {
                throw new CommandServiceException("no generic method found.");
            }

            if (createTstCommandMethodInfo.MakeGenericMethod(commandType).Invoke(this, null) is not ITstCommand tstCommand)
            {
                throw new CommandServiceException("Could not create command.");
            }

            // The wrapper gives the ITstCommand the IBaseCommand shape, and its Dispose does
            // nothing.
            return new BaseCommandWrapper(tstCommand, _keyboardService);
        }

        // Reached for types that implement neither interface. IBaseCommand is checked first, so a
        // type implementing both is created without a wrapper.
        throw new NotImplementedException();
    }

    public void RaiseContextChanged()
    {
        ContextChanged?.Invoke();
    }

    public event Action ContextChanged;

    private sealed class BaseCommandWrapper : UiCommandWrapper, IBaseCommand
    {
        public BaseCommandWrapper(ITstCommand command, IKeyboardService keyboardService) : base(command, keyboardService)
        {
        }

        public void Dispose()
        {

        }
    }
}
