/*
 * Describes a constraint through the lists, options and pages it marks as incorrect, plus a
 * localized error text.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects
{
    internal interface IConfigurationConstraint
    {
        IEnumerable<UserSelectionConfiguratorList> IncorrectListOptions { get; }

        IEnumerable<UserSelectionConfiguratorOptionalValueBase> IncorrectOptions { get; }

        IEnumerable<UserSelectionConfiguratorComposition> IncorrectPages { get; }

        string LocalizedErrorText { get; }
    }
}
