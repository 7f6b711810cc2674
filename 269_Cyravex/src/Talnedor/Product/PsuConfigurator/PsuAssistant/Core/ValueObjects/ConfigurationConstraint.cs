/*
 * Collects the options and pages that a configuration check found incorrect, along with a
 * localized error text. AddOptions sorts each option into either list options or optional values
 * and throws for any other type. AddPages appends pages unchanged. The three Incorrect properties
 * return what was collected without duplicates, so adding the same option twice is harmless. None
 * returns null to signal no constraint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

internal class ConfigurationConstraint : IConfigurationConstraint
{
    public static ConfigurationConstraint None => null;

    private readonly IList<UserSelectionConfiguratorList> _listOptions = new List<UserSelectionConfiguratorList>();
    private readonly IList<UserSelectionConfiguratorOptionalValueBase> _options = new List<UserSelectionConfiguratorOptionalValueBase>();
    private readonly IList<UserSelectionConfiguratorComposition> _pages = new List<UserSelectionConfiguratorComposition>();

    public void AddOptions(params UserSelectionConfiguratorBusinessObject[] incorrectOptions)
    {
        foreach (var option in incorrectOptions)
        {
            if (option is UserSelectionConfiguratorList list)
            {
                _listOptions.Add(list);
            }
            else if (option is UserSelectionConfiguratorOptionalValueBase optionalValue)
            {
                _options.Add(optionalValue);
            }
            else
            {
                throw new Exception($"This is not a UserSelection option. (type:'{option.GetType()}')");
            }
        }
    }

    public void AddPages(params UserSelectionConfiguratorComposition[] incorrectPages)
    {
        _pages.AddRange(incorrectPages);
    }

    public string LocalizedErrorText { get; set; }

    /// <summary>
    /// Distinct runs lazily on each enumeration, so additions made after this property was read
    /// still appear.
    /// </summary>
    public IEnumerable<UserSelectionConfiguratorList> IncorrectListOptions => _listOptions.Distinct();

    public IEnumerable<UserSelectionConfiguratorOptionalValueBase> IncorrectOptions => _options.Distinct();

    public IEnumerable<UserSelectionConfiguratorComposition> IncorrectPages => _pages.Distinct();
}
