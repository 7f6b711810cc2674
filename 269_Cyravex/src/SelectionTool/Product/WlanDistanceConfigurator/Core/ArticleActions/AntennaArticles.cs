/*
 * Builds the order lines, each an article number with a quantity, for the antennas chosen for the
 * two participants. It also adds the termination impedances that cap the participant's antenna
 * connectors that no antenna uses. GetArticles is a lazy iterator that reads the model only when
 * it is enumerated, and it yields nothing while the graphics page is hidden. Per participant it
 * yields the antenna line first, then, only when a device is also chosen, the termination line
 * from AddTerminationImpediances. The termination quantity is the participant's connector count
 * minus antenna amount times antenna connectors, rounded up to whole package units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.ArticleActions;

internal class AntennaArticles : WlanDistanceArticleActions
{
    
    private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

    public AntennaArticles(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
    {
        _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
    }

    /// <summary>
    /// Returns the termination article and how many packages of it are needed. An unset amount
    /// stays 0, and int.TryParse also leaves 0 for text it cannot parse, so in both cases every
    /// participant connector counts as free.
    /// </summary>
    private Tuple<string?, int> AddTerminationImpediances(UserSelectionConfiguratorOptionalString antennaAmountOption, string participantMlfb, string? antennaMlfb)
    {
        var amount = 0;
        if (antennaAmountOption.HasValue)
        {
            int.TryParse(antennaAmountOption.Value, out amount);
        }

        // With no antenna article the antenna contributes 0 connectors, so remainingConnections
        // equals the participant's full count.
        var antennaCount = !string.IsNullOrEmpty(antennaMlfb) ? _wlanDistanceConfiguratorMetaInfos.GetIntPropertyValue(antennaMlfb, "AntennaConnectionsCount") : 0;
        var participanCount = _wlanDistanceConfiguratorMetaInfos.GetIntPropertyValue(participantMlfb, "AntennaConnectionsCount");
        var connectionType = _wlanDistanceConfiguratorMetaInfos.ProductService.GetPropertyValueById(participantMlfb, "AntennaConnectionType");
        // The termination must have the counterpart of the participant's connector type, not the
        // same type.
        var connectionTypeImpediance = WlanDistanceCalculatorHelper.GetConnectionCounterPart(connectionType);
        var remainingConnections = participanCount - amount * antennaCount;

        // Takes the first member of the termination group whose connector type equals that
        // counterpart, so the group's member order decides between several matches.
        var terminationMlfb = _wlanDistanceConfiguratorMetaInfos.ProductService
            .GetArticleGroupMembers("IWLAN_DistanceCalculator", EditionsFilterMode.Use, Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup.TerminationImpediance)
            .FirstOrDefault(mlfb => _wlanDistanceConfiguratorMetaInfos.ProductService.GetPropertyValueById(mlfb, "AntennaConnectionType").AsString() == connectionTypeImpediance);
        // With no matching termination the line is (null, 0), and GetArticles still yields it, so
        // consumers can receive a line without an article number.
        if (terminationMlfb == null)
        {
            return new Tuple<string?, int>(null, 0);
        }
        var packageUnit = OrderHelper.GetPackageUnit(_wlanDistanceConfiguratorMetaInfos.ProductService, terminationMlfb);
        // Ceiling division that never goes below zero. With 3 participant connectors and 1 antenna
        // of 1 connector, 2 remain; a package unit of 1 gives 2, and a unit of 5 gives 0 + 1 = 1.
        // If the antennas cover all connectors or more, the result is 0.
        var finalAmount = remainingConnections <= 0 ? 0 : remainingConnections / packageUnit + (remainingConnections % packageUnit == 0 ? 0 : 1);

        return new Tuple<string?, int>(terminationMlfb, finalAmount);
    }

    /// <summary>
    /// Unlike the termination amount, the antenna amount defaults to 1 when the option is unset. A
    /// set but unparsable value still becomes 0 through int.TryParse.
    /// </summary>
    private Tuple<string, int> GetAntennaArticle(UserSelectionConfiguratorOptionalString mlfbOption, UserSelectionConfiguratorOptionalString antennaAmountOption)
    {
        var mlfb = mlfbOption.Value;
        var amount = 1;
        if (antennaAmountOption.HasValue)
        {
            int.TryParse(antennaAmountOption.Value, out amount);
        }

        return new Tuple<string, int>(mlfb, amount);
    }

    /// <summary>
    /// The yield order is antenna 1, termination 1, antenna 2, termination 2, with each termination
    /// present only when its antenna is.
    /// </summary>
    public override IEnumerable<Tuple<string?, int>> GetArticles(Cyravex.Graph.IGraph model)
    {
        
        var graphicsPage = UserSelectionStructureHelper.GetPage(model, "GraphicsPage");
        if (!graphicsPage.Visible)
        {
            yield break;
        }

        var deviceMlfbOption1 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant1);
        var mlfbOption1 = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);
        var antennaAmountOption1 = WlanDistanceStructureHelper.GetAntennaAmountOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna1);


        // Without an antenna article neither line is yielded for this participant, even when a
        // device is chosen.
        if ( mlfbOption1.HasValue)
        {
            yield return GetAntennaArticle(mlfbOption1, antennaAmountOption1);
            if (deviceMlfbOption1.HasValue)
            {
                yield return AddTerminationImpediances(antennaAmountOption1, deviceMlfbOption1.Value, mlfbOption1.Value);
            }
        }
        
        var deviceMlfbOption2 = WlanDistanceStructureHelper.GetDeviceMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.DevicePage.NameParticipant2);
        var mlfbOption2 = WlanDistanceStructureHelper.GetAntennaMlfbOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);
        var antennaAmountOption2 = WlanDistanceStructureHelper.GetAntennaAmountOption(model, WlanDistanceConfigurator.WlanDistanceStructureNames.AntennaPage.NameAntenna2);


        if (mlfbOption2.HasValue)
        {
            yield return GetAntennaArticle(mlfbOption2, antennaAmountOption2);
            if (deviceMlfbOption2.HasValue)
            {
                yield return AddTerminationImpediances(antennaAmountOption2, deviceMlfbOption2.Value, mlfbOption2.Value);
            }
        }
    }
}
