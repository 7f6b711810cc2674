/*
 * Builds a bindable view of one 24 V consumer group. The constructor turns the group's four
 * consumer collections into consumer elements, sorted by name within each collection, then totals
 * their draw together with an editable additional current. Changing the additional current
 * recomputes the total and raises a change event. The drop and delete commands leave the group
 * unchanged and only raise events, carrying either the dropped element or the article id, so that
 * an owner can act on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.CE.UI.Backend.Models;

public sealed class ConsumerGroupForCe24VModel : BindableBase
{
    private string _name;

    private NumericOutputValue? _allConsumptionRated;

    private NumericInputValue _additionalConsumption;

    private const double MinConsumption = 0d;

    /// <summary>
    /// This is the upper bound of the additional-consumption input in amperes; the lower bound is
    /// zero.
    /// </summary>
    private const double MaxConsumption = 40d;

    public string ArticleId { get; }

    public event EventHandler? OnAdditionalConsumptionChanged;

    public event EventHandler? OnConsumerGroupDeleted;

    public event EventHandler<ConsumerGroupElement>? OnConsumerMoved;

    public bool DeleteEnabled
    {
        get => _deleteEnabled;
        set => SetProperty(ref _deleteEnabled, value);
    }

    private bool _deleteEnabled = true;

    public ICommand DeleteCommand { get; }

    public IList<ConsumerGroupElement> Consumers { get; } = [];

    public ICommand PreviewDropCommand { get; }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public NumericOutputValue? AllConsumption
    {
        get => _allConsumptionRated;
        set => SetProperty(ref _allConsumptionRated, value);
    }

    public NumericInputValue AdditionalConsumption
    {
        get => _additionalConsumption;
        set
        {
            // SetProperty returns false when the value is unchanged, so assigning the same value
            // again triggers no recalculation and no event.
            if (SetProperty(ref _additionalConsumption, value))
            {
                SetAllConsumption();
                OnAdditionalConsumptionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public ConsumerGroupForCe24VModel(ConsumerGroupForCe24V group, int counter)
    {
        ArgumentNullException.ThrowIfNull(group, nameof(group));

        ArticleId = group.Id;
        // The display name comes from the caller's counter; for example, counter 3 gives Group3.
        Name = $"Group{counter}";

        DeleteCommand = new DelegateCommand(OnDeleteGroupExecute);

        PreviewDropCommand = new DelegateCommand<object>(HandlePreviewDrop);

        AddConsumers(group.ControlUnits);
        AddConsumers(group.TerminalModules);
        AddConsumers(group.Smcs);
        AddConsumers(group.DriveCliqHubs);
        // This assigns the field rather than the property, so no change event fires during
        // construction. It must run before SetAllConsumption, which reads it.
        _additionalConsumption = new NumericInputValue(group.AdditionalConsumption, UnitId.A, UnitGroupId.Current24V, MinConsumption, MaxConsumption);

        SetAllConsumption();
    }

    private void AddConsumers(IEnumerable<IConsumer24V> consumers)
    {
        foreach (var consumer in consumers.OrderBy(x => x.Name))
        {
            var consumption = consumer.OwnConsumption;

            List<ConsumerGroupElement> elements = [];
            // A consumer with sub-items gets a child row for itself plus one row per sub-item, and
            // its own total includes the sub-items' draw. For example, 0.5 A of its own plus two
            // sub-items at 0.2 A each gives 0.9 A.
            if (consumer is ISub24VConsumerHolder subProvider && subProvider.Smes.Any())
            {
                elements.Add(new ConsumerGroupElement(consumer.Id, consumer.Name, consumer.OwnConsumption));
                foreach (var sme in subProvider.Smes)
                {
                    elements.Add(new ConsumerGroupElement(sme.Id, sme.Name, sme.OwnConsumption));

                    consumption += sme.OwnConsumption;
                }
            }

            var con = new ConsumerGroupElement(consumer.Id, consumer.Name, consumption);
            foreach (var element in elements)
            {
                con.SubConsumers.Add(element);
            }

            Consumers.Add(con);
        }
    }

    private void HandlePreviewDrop(object? inObject)
    {
        if (inObject is not DataObject dataObject)
        {
            return;
        }

        if (dataObject.GetData(typeof(ConsumerGroupElement)) is not ConsumerGroupElement elem)
        {
            return;
        }

        // Containment is checked by reference. Dropping an element that is already in this group
        // does nothing; only elements from elsewhere raise OnConsumerMoved.
        if (Consumers.Contains(elem))
        {
            return;
        }

        OnConsumerMoved?.Invoke(this, elem);
    }

    private void SetAllConsumption()
    {
        double value = 0;
        // Only top-level consumers are summed, because each one already includes its sub-items.
        // Consumers without a value are skipped.
        foreach (var item in Consumers.Where(c => c.Consumption.DomainValue.HasValue).Select(c => c.Consumption))
        {
            value += item.DomainValue!.Value!.Value;
        }

        value += _additionalConsumption.DomainValue!.Value!.Value;

        AllConsumption = new NumericOutputValue(value, UnitGroupId.Current24V, null);
    }

    private void OnDeleteGroupExecute()
    {
        // The event sender is the article id string, not this model.
        OnConsumerGroupDeleted?.Invoke(ArticleId, EventArgs.Empty);
    }
}
