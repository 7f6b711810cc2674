/*
 * Holds an input and an output address-space value, each with its unit, set once by the
 * constructor and read-only afterwards.
 */
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;

internal class AddressSpacePair
{
    public AddressSpacePair(ValueWithUnit input, ValueWithUnit output)
    {
        Output = output;
        Input = input;
    }

    public ValueWithUnit Input { get; private set; }

    public ValueWithUnit Output { get; private set; }
}
