/*
 * Controller contract for the consumer groups of a 24 V control electronics device. It lists the
 * groups and the parent multi-axis group name, and it can create, delete and reset groups, move
 * consumers between them and set additional consumption. Groups are addressed by article id.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.CE.UI.Backend.ControlElectronicsControllers;

public interface IConsumerGroupsForCe24VController : IController
{
    event EventHandler? OnChanged;

    event EventHandler? OnMultiAxisGroupNameChanged;

    IList<ConsumerGroupForCe24V> Groups { get; }

    string ParentMultiAxisGroupName { get; }

    void UpdateAdditionalConsumption(string articleId, NumericInputValue additionalConsumption);

    void CreateConsumerGroup();

    void DeleteConsumerGroup(string articleId);

    void MoveConsumerToConsumerGroup(string articleId, string consumerId);

    void ResetConsumerGroups();
}
