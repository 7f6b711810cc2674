/*
 * Creates the rack for a signal converter device with order quantity 0 and automatic rack length,
 * and generates slot names.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;


namespace Cyravex.Business.SelectionTool.Specific.SignalConverter;

public static class SignalConverterHelper
{
    public const int DefaultSlotQuantity = 10;
    public const int ModifSlotCount = 5;


    public static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
    {
        var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
        rack.ProposedOrderQuantity = 0;
        rack.SetProperty("RackLength", "Auto", true);
        return rack;
    }


    /// <summary>
    /// Names are decimal indexes from 0, so quantity 3 yields "0", "1", "2", and zero or a negative
    /// quantity yields nothing.
    /// </summary>
    public static IEnumerable<string> CreateSlotNames(int quantity = DefaultSlotQuantity)
    {
        for (var i = 0; i < quantity; i++)
        {
            yield return $"{i:d}";
        }
    }
}
