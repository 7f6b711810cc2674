/*
 * Holds the hidden layers and the output layer and runs a forward pass through them in that order,
 * applying ReLU after each hidden layer and nothing after the output layer.
 */
using Cyravex.Collections;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace Cyravex.Base.Prism.SelectionTool.data.AI.Nectar;

internal class LayerModel
{
    public IList<SingleLayer> HiddenLayer { get; set; } = new List<SingleLayer>();
    public SingleLayer OutputLayer { get; set; }
    public IEnumerable<SingleLayer> AllLayer => HiddenLayer.Concat(OutputLayer.Yield());

    private double ReLu(double numberA, double numberB = 0) => Math.Max(numberA, numberB);

    private Vector<double> DenseLayer(Vector<double> input, SingleLayer nextLayer, Func<double,double,double>? activation = null)
    {
        // The input acts as a 1-by-n row times the n-by-m kernel, so the bias must have m entries.
        var matrix = input.ToRowMatrix().Multiply(nextLayer.Kernel);
        var biasMatrix = nextLayer.Bias.ToRowMatrix();
        matrix = matrix.Add(biasMatrix);
        if (activation is null)
            return matrix.Row(0);

        matrix.MapInplace(f => activation(f, 0));
        var activatedMatrix = matrix;
        return activatedMatrix.Row(0);
    }
    
    public Vector<double> ForwardPass(Vector<double> inputLayer)
    {
        var currentInput = inputLayer;
        foreach (var singleLayer in AllLayer)
        {
            // The output layer is found by reference, so its result stays unbounded for the
            // sigmoid that the Nectar comparer applies.
            var activation = singleLayer == OutputLayer ? null : ((Func<double, double, double>)ReLu);
            currentInput = DenseLayer(currentInput, singleLayer, activation);
        }

        return currentInput;
    }
}
