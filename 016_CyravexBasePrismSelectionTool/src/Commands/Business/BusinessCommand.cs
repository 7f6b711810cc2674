using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Identifiable = Cyravex.Business.SelectionTool.Model.Identifiable;
using IdentifiableAssociation = Cyravex.Business.SelectionTool.Model.IdentifiableAssociation;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Basisklasse für ein Command welches den Aufbau, Manipulation oder Löschung des Business Graphen kapselt
/// </summary>
public abstract class BusinessCommand : BaseCommand
{
    private IAccessoryTypeService _accessoryTypeService;
    private IDeviceFactoryService _deviceFactoryService;
    private IExtensibleGroupRepository _extensibleGroupRepository;
    private IPluginGraphAccessorFactory _pluginGraphAccessorFactory;
    private IPluginRepository _pluginRepository;
    private IProductService _productService;
    private ISolutionGraphAppComponent _solutionGraphAppComponent;
    private ITextAppComponent _textAppComponent;
    private IViolationReceiver _violationReceiver;
    private IUndoRedoService _undoRedoService;

    /// <summary>
    ///     Kontextinformation der Aktion, mit der die Transaktion geöffnet wird.
    /// </summary>
    protected abstract string CommandActionContext { get; }

    /// <summary>
    ///     Prüft, ob das Command ausgeführt werden kann.
    /// </summary>
    /// <param name="parameter">Der Parameter des Commands.</param>
    /// <returns>True, wenn ja, sonst false.</returns>
    protected abstract bool CanExecuteInternal(object parameter);

    /// <summary>
    ///     Prüft den Parameter vor der Ausführung.
    /// </summary>
    /// <param name="parameter">Der Parameter des Commands.</param>
    /// <returns>True, wenn der Parameter gültig ist, sonst false.</returns>
    protected abstract bool CheckExecuteParameter(object parameter);

    /// <summary>
    ///     Führt das Command innerhalb der Transaktion aus.
    /// </summary>
    /// <param name="parameter">Der Parameter des Commands.</param>
    /// <returns>Das Ergebnis des Commands.</returns>
    protected abstract CommandResult ExecuteInternal(object parameter);

    /// <summary>
    ///     Getter für die <see cref="IAccessoryTypeService" />
    /// </summary>
    protected IAccessoryTypeService AccessoryTypeService =>
        _accessoryTypeService ?? (_accessoryTypeService = ServiceLocator.GetInstance<IAccessoryTypeService>());

    /// <summary>
    ///     Getter für die <see cref="IExtensibleGroupRepository" />
    /// </summary>
    protected IExtensibleGroupRepository ExtensibleGroupRepository =>
        _extensibleGroupRepository ?? (_extensibleGroupRepository = ServiceLocator.GetInstance<IExtensibleGroupRepository>());

    /// <summary>
    ///     Getter für die <see cref="IPluginGraphAccessorFactory" />
    /// </summary>
    protected IPluginGraphAccessorFactory PluginGraphAccessorFactory =>
        _pluginGraphAccessorFactory ?? (_pluginGraphAccessorFactory = ServiceLocator.GetInstance<IPluginGraphAccessorFactory>());

    /// <summary>
    ///     Getter für die <see cref="IPluginRepository" />
    /// </summary>
    protected IPluginRepository PluginRepository =>
        _pluginRepository ?? (_pluginRepository = ServiceLocator.GetInstance<IPluginRepository>());

    /// <summary>
    ///     Getter für den <see cref="IDeviceFactoryService" />
    /// </summary>
    protected IDeviceFactoryService DeviceFactoryService =>
        _deviceFactoryService ?? (_deviceFactoryService = ServiceLocator.GetInstance<IDeviceFactoryService>());

    /// <summary>
    ///     Getter für den <see cref="IProductService" />.
    /// </summary>
    protected IProductService ProductService
    {
        // Resolved lazily from the service locator on first use; the setter lets a caller inject a
        // replacement that is then used instead.
        get => _productService ?? (_productService = ServiceLocator.GetInstance<IProductService>());
        set => _productService = value;
    }

    /// <summary>
    ///     Getter für den <see cref="ISolutionGraphAppComponent" />
    /// </summary>
    protected ISolutionGraphAppComponent SolutionGraphAppComponent
    {
        // Resolved lazily like the other services; the setter lets a caller supply the component
        // instead of the locator.
        get { return _solutionGraphAppComponent ?? (_solutionGraphAppComponent = ServiceLocator.GetInstance<ISolutionGraphAppComponent>()); }
        set { _solutionGraphAppComponent = value; }
    }

    /// <summary>
    ///     Getter für einen <see cref="IProjectTreeExecuteHandler" />, der das Pluginverhalten von ExtensibleGroup Projekten
    ///     abbildet.
    /// </summary>
    /// <param name="extensibleGroup">Das zu ermittelnde Projekt.</param>
    /// <returns>Der ermittelte <see cref="IProjectTreeExecuteHandler" />.</returns>
    protected IProjectTreeExecuteHandler GetTreeModifierForProject(ExtensibleGroup extensibleGroup)
    {
        return BusinessCommandHelper.GetTreeModifierForProject(extensibleGroup, ExtensibleGroupRepository, PluginGraphAccessorFactory);
    }

    /// <summary>
    ///     Ermittelt <see cref="IDevicePermission" /> für das übergebene Gerät.
    /// </summary>
    /// <param name="device">Das Gerät.</param>
    /// <returns>Die Rechte als <see cref="IDevicePermission" />.</returns>
    protected IDevicePermission GetDevicePermission(Device device)
    {
        if (device == null)
        {
            return new DefaultDevicePermission();
        }

        var bg = (IReadOnlyDevice) PluginGraphAccessorFactory.CreateAccessor(device);
        IDevicePermission permissions = PluginRepository.GetPluginDeviceType(device.DeviceTypeId)?.ProjectTreePermissions(bg);

        return permissions ?? new DefaultDevicePermission();
    }

    /// <summary>
    ///     Ermittelt <see cref="IExtensibleGroupPermission" /> für die übergebene Gruppe.
    /// </summary>
    /// <param name="group">Die Gruppe.</param>
    /// <returns>Die Rechte als <see cref="IExtensibleGroupPermission" />.</returns>
    protected IExtensibleGroupPermission GetExtensibleGroupPermission(ExtensibleGroup group)
    {
        if (group == null)
        {
            return new DefaultExtensibleGroupPermission();
        }

        var bg = (IReadOnlyExtensibleGroup) PluginGraphAccessorFactory.CreateAccessor(group);
        IExtensibleGroupPermission permissions = ExtensibleGroupRepository.GetGroupType(group)?.ProjectTreePermissions(bg);

        return permissions ?? new DefaultExtensibleGroupPermission();
    }

    /// <summary>
    ///     Getter für einen Tree Execute Handler, wenn Modifikationen an der Projektstruktur vorgenommen werden.
    /// </summary>
    /// <param name="group">Das ExtensibleGroup Projekt</param>
    /// <returns>Der Handler, der die gewünschten Modifikationen an der Projektstruktur vornimmt.</returns>
    protected IProjectTreeExecuteHandler GetExtensibleGroupTreeExecuteHandler(ExtensibleGroup group)
    {
        if (group == null)
        {
            return new DefaultProjectTreeHandler();
        }

        var bg = (IReadOnlyExtensibleGroup) PluginGraphAccessorFactory.CreateAccessor(group);
        IProjectTreeExecuteHandler ret = ExtensibleGroupRepository.GetGroupType(group)?.GetTreeExecuteHandler(bg);

        return ret ?? new DefaultProjectTreeHandler();
    }

    /// <summary>
    ///     Getter für einen Tree Execute Handler, wenn Modifikationen an der Kindelementen einer Projektstruktur vorgenommen
    ///     werden.
    /// </summary>
    /// <param name="group">Das ExtensibleGroup Projekt</param>
    /// <param name="child">Ein Kindelement eines Projekts.</param>
    /// <returns>Der Handler, der die gewünschten Modifikationen an der Projektstruktur vornimmt.</returns>
    protected IProjectTreeExecuteHandler GetExtensibleGroupChildTreeExecuteHandler(ExtensibleGroup group, IProjectTreeItem child)
    {
        if (group == null)
        {
            return new DefaultProjectTreeHandler();
        }

        var bg = (IReadOnlyExtensibleGroup) PluginGraphAccessorFactory.CreateAccessor(group);
        // The child default handler needs the group accessor, unlike the parent default handler;
        // when the group is null it falls back to the parent default instead.
        return ExtensibleGroupRepository.GetGroupType(group)?.GetChildTreeExecuteHandler(bg, child) ?? new DefaultChildProjectTreeHandler(bg);
    }

    /// <summary>
    ///     Getter für den <see cref="ITextAppComponent" />
    /// </summary>
    protected ITextAppComponent TextAppComponent =>
        _textAppComponent ?? (_textAppComponent = ServiceLocator.GetInstance<ITextAppComponent>());

    /// <summary>
    ///     Getter für den <see cref="IViolationReceiver" />
    /// </summary>
    protected IViolationReceiver ViolationReceiver =>
        _violationReceiver ?? (_violationReceiver = ServiceLocator.GetInstance<IViolationReceiver>());

    /// <summary>
    ///     Getter für den <see cref="IUndoRedoService" />
    /// </summary>
    protected IUndoRedoService UndoRedoService =>
        _undoRedoService ?? (_undoRedoService = ServiceLocator.GetInstance<IUndoRedoService>());

    /// <summary>
    ///     Gibt die Menge allen Fakten zurück.
    /// </summary>
    /// <returns>Die Menge der Facts, die für das Command ausgegeben wird.</returns>
    protected HashSet<object> ExtendsFacts(HashSet<object> baseFacts)
    {
        var extendsFacts = new HashSet<object>();

        foreach (object basisFact in baseFacts)
        {
            // These types are already aggregate roots for the rules. Adding them again is harmless
            // because the set ignores duplicates.
            if (basisFact is global::Cyravex.Business.SelectionTool.Model.Solution || basisFact is global::Cyravex.Business.SelectionTool.Model.Network.Network
                || basisFact is Project || basisFact is Device || basisFact is ArticleContainer || basisFact is ConfigurationOption ||
                basisFact is ConfigurationOptionContainer)
            {
                extendsFacts.Add(basisFact);
            }
            else if (basisFact is NetworkInterface networkInterface)
            {
                // Either lookup may find nothing for an interface detached from the graph; only
                // the ones found are added.
                Network network = NetworkHelper.GetNetwork(SolutionGraph, networkInterface);
                Device device = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, networkInterface);

                if (network != null)
                    extendsFacts.Add(network);

                if (device != null)
                    extendsFacts.Add(device);
            }
            else if (basisFact is OrderDelta orderDelta)
            {
                Device device = SolutionGraph.GetDevice(orderDelta);
                // An order delta belongs to a device or, failing that, to an article container. If
                // neither exists, nothing is added for it.
                if (null == device)
                {
                    ArticleContainer articleContainer = SolutionGraph.GetParent<ArticleContainer>(orderDelta);
                    if (null != articleContainer)
                    {
                        extendsFacts.Add(articleContainer);
                    }
                }
                else
                {
                    extendsFacts.Add(device);
                }
            }
            else
            {
                // Any other model object contributes only its parent Device. An object that is
                // both Identifiable and IdentifiableAssociation is looked up twice, and the set
                // keeps a single entry.
                if (basisFact is Identifiable identifiable)
                {
                    Device device = SolutionGraph.GetParent<Device>(identifiable);
                    if (null != device)
                    {
                        extendsFacts.Add(device);
                    }
                }

                if (basisFact is IdentifiableAssociation association)
                {
                    Device device = SolutionGraph.GetParent<Device>(association);
                    if (null != device)
                    {
                        extendsFacts.Add(device);
                    }
                }
            }
        }

        // Extensions are collected separately and merged afterwards because a HashSet cannot be
        // changed while it is being enumerated.
        baseFacts.UnionWith(extendsFacts);
        return baseFacts;
    }

    /// <inheritdoc />
    public sealed override bool CanExecute(object parameter)
    {
        return CanExecuteInternal(parameter);
    }

    /// <summary>
    ///     Abschlie0en der Transaktion. Ist das transaction Context null, wird CloseTransaction gerufen sonst immer diese
    ///     Methode mit dem context und im der Changetracker noch die changes abholt, sofern es nicht der letzte Context ist.
    /// </summary>
    /// <param name="commandResult">Command Result mit transaction context</param>
    /// <param name="noContext">wenn Result nicht im Transaction Context küber!</param>
    private void CloseTransaction(CommandResult commandResult, bool noContext)
    {
        // The context-free overload is used when the command produced no transaction context.
        if (noContext)
        {
            SolutionGraphAppComponent.CloseTransaction();
        }
        else
        {
            SolutionGraphAppComponent.CloseTransaction(commandResult.TransactionContext);
        }
    }

    /// <inheritdoc />
    public sealed override void Execute(object parameter)
    {
        // These are programmer ( not user ) expectations
        // Execute method shall be invoked only if the command itself canExecute = true
        if (!CheckExecuteParameter(parameter))
        {
            return;
        }

        OpenTransaction();

        CommandResult commandResult;
        try
        {
            commandResult = ExecuteInternal(parameter);
        }
        catch
        {
            RollbackTransaction();
            throw;
        }
        // A command that asks for rollback itself returns here without firing rules or publishing
        // anything, not even rule violations.
        if (commandResult.Rollback)
        {
            RollbackTransaction();
            return;
        }

        // Without a transaction context there is nothing to fire rules on or report.
        // TryFireAllRules then returns true, PublishRuleConstraints does nothing, and
        // CloseTransaction uses the overload without a context.
        bool noContext = null == commandResult.TransactionContext;
        // Undo and UndoWithRedoClear skip the rule engine entirely and always count as passed, so
        // restoring an earlier state cannot be blocked by a rule that the earlier state violates.
        // Redo is not exempted and fires the rules like a normal command.
        bool ruleEngineResult;
        try
        {
            ruleEngineResult = IsUndoCommand() || TryFireAllRules(commandResult, noContext);
        }
        catch
        {
            RollbackTransaction();
            throw;
        }

        // A rule failure rolls back the transaction but still publishes the violations, so the
        // user sees why the change was refused. The result message is not published in this case.
        if (!ruleEngineResult)
        {
            RollbackTransaction();

            PublishRuleConstraints(commandResult, noContext);
            return;
        }

        // Order matters: the transaction is closed before the result message is published, then
        // the follow-up action runs, and violations are sent last. Subscribers of the message
        // therefore see the committed graph.
        CloseTransaction(commandResult, noContext);

        PublishTransactionContextAction(commandResult);

        ActionAfterTransactionContextAction();
        PublishRuleConstraints(commandResult, noContext);
    }

    private bool IsUndoCommand()
    {
        string c = CommandActionContext;
        const string undo = "Undo";
        const string undoWithRedoClear = "UndoWithRedoClear";
        bool undo1 = c == undo || c == undoWithRedoClear;

        return undo1;
    }

    private bool IsRedoCommand()
    {
        return CommandActionContext == "Redo";
    }

    /// <summary>
    ///     Fires all rules for the facts of the command result.
    /// </summary>
    /// <param name="commandResult">The CommandResult with all relevant data.</param>
    /// <param name="noContext">Does ChangeTracker use transaction context.</param>
    /// <returns>True, if the rules passed or were not fired, otherwise false.</returns>
    private bool TryFireAllRules(CommandResult commandResult, bool noContext)
    {
        // No context means no tracked changes, so the rules are treated as passed.
        if (noContext)
            return true;

        // A command may opt out of the rules for its own result; this also counts as passed.
        if (commandResult.DisableRuleEngine)
            return true;

        return SolutionGraphAppComponent.TryFireAllRules(commandResult.Facts.ToArray());
    }

    /// <summary>
    ///     Zusätzliche Aktionen auszuführen nachdem der Transaktionskontext geschlossen wurde
    /// </summary>
    protected abstract void ActionAfterTransactionContextAction();

    /// <summary>
    ///     Öffnet eine Transaktion im <see cref="SolutionGraphAppComponent" />
    /// </summary>
    private void OpenTransaction()
    {
        if (string.IsNullOrEmpty(CommandActionContext))
        {
            throw new CommandException(
                "'CommandActionContext' is null or empty. 'ChangeTracking.Manager' needs context information.");
        }

        SolutionGraphAppComponent.OpenTransaction(CommandActionContext);
    }

    /// <summary>
    ///     Veröffentlicht alle Regelverstöße für die Instanz
    /// </summary>
    /// <param name="commandResult">resultprüfung auf regelverstösse</param>
    /// <param name="noContext">ist der Context für den ChangeTracking vorhanden</param>
    private void PublishRuleConstraints(CommandResult commandResult, bool noContext)
    {
        if (noContext)
            return;

        SolutionGraphAppComponent.SendRuleConstraintViolations(
            commandResult.UnhandleErrors,
            commandResult.Facts.OfType<global::Cyravex.IIdentifiable<string>>().Distinct().ToArray());
    }

    /// <summary>
    ///     Veröffentlicht den Ergebniscontext des Commands
    /// </summary>
    /// <param name="commandResult">Ergebniscontext des Commands</param>
    private void PublishTransactionContextAction(CommandResult commandResult)
    {
        if (commandResult.TransactionContext == null)
            return;

        // With no messenger, or an action that is not an IdentifiableMessage, the result is
        // silently not published. The transaction is already closed by then.
        IMessenger messenger = Messenger;
        if (messenger == null)
            return;
        var msg = commandResult.TransactionContext.Action as IdentifiableMessage;

        if (msg == null)
            return;

        messenger.Publish(msg);
    }

    /// <summary>
    ///     Abbruch der Transaktion
    /// </summary>
    private void RollbackTransaction()
    {
        SolutionGraphAppComponent.RollbackTransaction();
    }
}
