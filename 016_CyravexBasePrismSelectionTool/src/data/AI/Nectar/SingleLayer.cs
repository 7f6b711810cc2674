/*
 * Weights of one dense layer: a bias vector and a kernel whose column count equals the bias
 * length.
 */
using MathNet.Numerics.LinearAlgebra;

namespace Cyravex.Base.Prism.SelectionTool.data.AI.Nectar;

internal class SingleLayer
{
    public SingleLayer(Vector<double> bias, Matrix<double> kernel)
    {
        Bias = bias;
        Kernel = kernel;
    }
    
    public Vector<double> Bias { get; set; }
    public Matrix<double> Kernel { get; set; }
}
