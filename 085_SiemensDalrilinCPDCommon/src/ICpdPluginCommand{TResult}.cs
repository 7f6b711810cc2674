namespace Siemens.Dalrilin.CPD.Common;

using System;

using Cyravex.Plugin;

/// <summary>
/// Defines the interface of the cpd plugin command with return value.
/// </summary>
/// <typeparam name="TResult">The return value.</typeparam>
public interface ICpdPluginCommand<out TResult> : ICpdPluginCommand
{
    /// <summary>
    /// Executes the command with a new transaction.
    /// </summary>
    /// <returns>Command execution result.</returns>
    new TResult ExecuteAsNewPluginCommand();

    /// <summary>
    /// Executes the command with a new transaction.
    /// </summary>
    /// <param name="thenAction">Execute this action after the transaction.</param>
    /// <returns>Command execution result.</returns>
    new TResult ExecuteAsNewPluginCommand(Action<IGraph> thenAction);

    /// <summary>
    /// Executes the command with a new transaction.
    /// </summary>
    /// <param name="thenAction">Execute this action after the transaction.</param>
    /// <returns>Command execution result.</returns>
    TResult ExecuteAsNewPluginCommand(Action<IGraph, TResult> thenAction);

    /// <summary>
    /// Executes the command with a new transaction.
    /// Uses <see cref="transactionId"/> as transaction ID.
    /// </summary>
    /// <param name="transactionId">The transaction Id.</param>
    /// <returns>Command execution result.</returns>
    new TResult ExecuteAsNewPluginCommand(string transactionId);

    /// <summary>
    /// Executes the command with a new transaction.
    /// Uses <see cref="transactionId"/> as transaction ID.
    /// </summary>
    /// <param name="transactionId">The transaction Id.</param>
    /// <param name="thenAction">Execute this action after the transaction.</param>
    /// <returns>Command execution result.</returns>
    new TResult ExecuteAsNewPluginCommand(string transactionId, Action<IGraph> thenAction);

    /// <summary>
    /// Executes the command with a new transaction.
    /// </summary>
    /// <param name="transactionId">The transaction Id.</param>
    /// <param name="thenAction">Execute this action after the transaction.</param>
    /// <returns>Command execution result.</returns>
    TResult ExecuteAsNewPluginCommand(string transactionId, Action<IGraph, TResult> thenAction);

    /// <summary>
    /// Executes the command.
    /// </summary>
    /// <param name="graph">Graph used for the command execution.</param>
    /// <returns>Command execution result.</returns>
    new TResult Execute(IGraph graph);
}
