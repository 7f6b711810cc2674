using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryChangeAdapter;

/// <summary>
/// Holds the accessory choices per device type in ServiceWrapper.SelectedDeviceTypeAccessories,
/// keyed by device type id and then by option Key. Derived classes only decide how an option maps
/// to its name through GetOptionName.
/// </summary>
internal abstract class SelectionValueChanged : TriggeredAction
{
    /// <inheritdoc cref="TriggeredAction.TriggeredAction(ServiceWrapper)"/>
    protected SelectionValueChanged(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    /// <summary>
    /// Adds an entry for a new device type id with a containing range value option, selected option and option key.
    /// </summary>
    /// <remarks>
    /// Add the entry parameterless<br/>
    /// <br/>
    /// If the device type id is not present in the <paramref name="accessorySelection"/> dictionary, the device type id is added to it. <br/>
    /// and the containing range value option with the given name and selected option are inserted to it.<br/>
    /// <br/>
    /// This approach is used for an initial user selection.<br/>
    /// </remarks>
    /// <param name="deviceTypeId">The id for the Device type.</param>
    /// <param name="optionName">The name of the option</param>
    /// <param name="selectedOption">The option that has been selected by the user.</param>
    /// <param name="prefix">The prefix</param>
    /// <param name="accessorySelection">The accessory selection to the according device type.</param>
    private void AddDeviceTypeEntry(string deviceTypeId, string optionName, string prefix, string selectedOption, IDictionary<string, Dictionary<Key, string>> accessorySelection)
    {
        // Dictionary.Add throws on a duplicate device type id, so this is only reached after
        // SetValues has checked that the id is absent.
        accessorySelection.Add(deviceTypeId, new Dictionary<Key, string> { new KeyValuePair<Key, string>(new(optionName, prefix), selectedOption) });
    }

    /// <summary>
    /// Adds an entry for an existing device type id with a containing range value option, selected option and option key.
    /// </summary>
    /// <remarks>
    /// Change the entry parameterless<br/>
    /// <br/>
    /// If the device type id is present in the <paramref name="accessorySelection"/> dictionary, an existing entry for the option is replaced. <br/>
    /// The method goes into the containing dictionary with the device type id as a key and it add the option name and the value of the option to this dictionary. <br/>
    /// <br/>
    /// This approach is used for a further user selection to change an not initial value.<br/>
    /// </remarks>
    /// <param name="deviceTypeId">The id for the Device type.</param>
    /// <param name="optionName">The name of the option</param>
    /// <param name="selectedOption">The option that has been selected by the user.</param>
    /// <param name="prefix">The prefix</param>
    /// <param name="accessorySelection">The accessory selection to the according device type id.</param>
    private void AddOptionEntryWithNewValue(string deviceTypeId, string optionName, string prefix, string selectedOption, IDictionary<string, Dictionary<Key, string>> accessorySelection)
    {
        // Throws KeyNotFoundException when the device type id is absent. SetValues only calls this
        // method after it has checked that the id is present.
        Dictionary<Key, string> entry = GetEntry(accessorySelection, deviceTypeId);
        // The match is on Name alone, so an entry stored under the same name with a different
        // prefix is still found and replaced. SingleOrDefault throws if two keys share the name,
        // which keeps at most one entry per option name.
        KeyValuePair<Key, string> pair = entry.SingleOrDefault(p => p.Key.Name == optionName);
        // KeyValuePair is a struct, so "not found" shows up as a default pair whose Key is null
        // rather than as a null pair.
        if (pair.Key != null)
        {
            // The old key is removed before adding because its prefix may differ from the new one.
            // Dictionary.Add would also throw if an equal key were still present.
            entry.Remove(pair.Key);
        }
        // The collection initializer style Add with a KeyValuePair needs an Add(KeyValuePair)
        // overload, which the imported Cyravex.Collections.Generic presumably supplies, since
        // Dictionary has none of its own.
        entry.Add(new KeyValuePair<Key, string>(new(optionName, prefix), selectedOption));
    }

    /// <summary>
    /// Returns the <see cref="Dictionary{TKey,TValue}"/> with the device type id as a key in the <paramref name="dictionary"/>
    /// </summary>
    /// <param name="dictionary">The dictionary to found the device type id entry.</param>
    /// <param name="deviceTypeId">the device type id.</param>
    /// <returns>a <see cref="Dictionary{TKey,TValue}"/></returns>
    /// <exception cref="KeyNotFoundException">Will be thrown if the device type id is not present in the <paramref name="dictionary"/></exception>
    private Dictionary<Key, string> GetEntry(IDictionary<string, Dictionary<Key, string>> dictionary, string deviceTypeId)
    {
        // ContainsKey is checked first so that the thrown exception carries the device type id in
        // its message, which the indexer's own exception does not.
        if (dictionary.ContainsKey(deviceTypeId))
        {
            return dictionary[deviceTypeId];
        }

        throw new KeyNotFoundException("Could not find entry for device type id " + deviceTypeId);
    }

    /// <summary>
    /// Gets the selected option of the <paramref name="changedOptions"/> and calls the <see cref="SetValues"/> method.
    /// </summary>
    /// <param name="deviceTypeId">The device type id of the <paramref name="changedOptions"/>.</param>
    /// <param name="changedOptions">The options for the according device type id</param>
    /// <param name="prefix">The prefix to identify the according option.</param>
    /// <exception cref="InvalidOperationException">Will be thrown if no option name could be found for an option with a value.</exception>
    protected void SetSelectedAccessory(string deviceTypeId,
                                     IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions, string? prefix = null)
    {
        // Each changed option overwrites any earlier value stored under the same option name. When
        // a name repeats in the input, the last one wins.
        foreach (UserSelectionConfiguratorBusinessObject option in changedOptions)
        {
            UserSelectionConfiguratorOptionalValueBase? opt = option as UserSelectionConfiguratorOptionalValueBase;
            // Options that are not optional values, and optional values without a value, are
            // skipped silently, so clearing a choice never removes an entry that is already
            // stored.
            if (opt == null || !opt.HasValue)
            {
                continue;
            }

            // A valued option that the derived class cannot name is an error rather than a skip,
            // because storing it under a null name would break the lookup by name.
            string optionName = GetOptionName(opt) ?? throw new InvalidOperationException("Could not find option " + opt.Name);

            // The name is resolved before the value, so an unknown option fails without any value
            // being read or stored.
            string selectedOption = GetOptionValue(opt);
            SetValues(deviceTypeId, optionName, prefix, selectedOption);
        }
    }

    /// <summary>
    /// Gets the option name which will be used as an id for the according device type id entry.
    /// </summary>
    /// <remarks>
    /// Note: depending on which device type is used the option name must be unique.
    /// </remarks>
    /// <param name="option">The option which will be send for recalculation.</param>
    /// <returns>The name of the option matched a known options.</returns>
    protected abstract string GetOptionName(UserSelectionConfiguratorOptionalValueBase option);

    /// <summary>
    /// Gets the option value depending on the type. 
    /// </summary>
    /// <remarks>
    /// The option is either an optional string or an optional bool.
    /// </remarks>
    /// <param name="option">The selected option.</param>
    /// <returns>The real value for the option.</returns>
    private string GetOptionValue(UserSelectionConfiguratorOptionalValueBase option)
    {
        UserSelectionConfiguratorOptionalString? stringValue = option as UserSelectionConfiguratorOptionalString;
        // Anything that is not an optional string is cast to an optional bool. Any other subtype
        // throws InvalidCastException here. A bool is stored as "True" or "False".
        return stringValue != null ? AccessoryCreationHelper.GetRealValue(stringValue, ServiceWrapper.LocalSolutionGraph) : ((UserSelectionConfiguratorOptionalBool)option).Value.ToString();
    }

    /// <summary>
    /// Sets the selected option for the device type filter if the device type id is present else a new entry will be created.
    /// </summary>
    /// <remarks>
    /// If the device type id is not present in the <see cref="ServiceWrapper.SelectedDeviceTypeAccessories"/> dictionary, the device type will be added in the <see cref="AddDeviceTypeEntry"/> method.<br/>
    /// If the device type id is present, the procedure continues in the <see cref="AddOptionEntryWithNewValue"/> method.<br/>
    /// </remarks>
    /// <param name="deviceTypeId">The device type id which will be used as a key for the <see cref="ServiceWrapper.SelectedDeviceTypeAccessories"/></param>
    /// <param name="optionName">The name of the option.</param>
    /// <param name="prefix">The Prefix to identify the  option if required.</param>
    /// <param name="selectedOption">The option the user has selected already.</param>
    private void SetValues(string deviceTypeId, string optionName, string? prefix, string selectedOption)
    {
        // This dictionary is shared state on the ServiceWrapper, so the changes made here are
        // visible to every other user of that wrapper.
        IDictionary<string, Dictionary<Key, string>> accessorySelection = ServiceWrapper.SelectedDeviceTypeAccessories;
        // The first choice for a device type creates its inner dictionary. Later choices add to it
        // or replace entries by option name.
        if (!accessorySelection.ContainsKey(deviceTypeId))
        {
            AddDeviceTypeEntry(deviceTypeId, optionName, prefix, selectedOption, accessorySelection);
        }
        else
        {
            AddOptionEntryWithNewValue(deviceTypeId, optionName, prefix, selectedOption, accessorySelection);
        }
    }
}
