namespace Siemens.Dalrilin.CPD.Common;

using System;

using Cyravex.Plugin;

/// <summary>
/// Represents the interface of the CPD plugin commands.
/// </summary>
public interface ICpdPluginCommand
{
    /// <summary>
    /// Executes the command with a new transaction.
    /// </summary>
    void ExecuteAsNewPluginCommand();

    /// <summary>
    /// Executes the command with a new transaction.
    /// </summary>
    /// <param name="thenAction">Execute this action after the transaction.</param>
    void ExecuteAsNewPluginCommand(Action<IGraph> thenAction);

    /// <summary>
    /// Executes the command with a new transaction.
    /// Uses <see cref="transactionId"/> as transaction ID.
    /// </summary>
    /// <param name="transactionId">The transaction Id.</param>
    void ExecuteAsNewPluginCommand(string transactionId);

    /// <summary>
    /// Executes the command with a new transaction.
    /// Uses <see cref="transactionId"/> as transaction ID.
    /// </summary>
    /// <param name="transactionId">The transaction Id.</param>
    /// <param name="thenAction">Execute this action after the transaction.</param>
    void ExecuteAsNewPluginCommand(string transactionId, Action<IGraph> thenAction);

    /// <summary>
    /// Executes the command.
    /// </summary>
    /// <param name="graph">Graph used for the command execution.</param>
    void Execute(IGraph graph);
}
