/*
 * Loads a full IVdma from a stream or the built-in source, or reads only its VdmaInfo from a
 * stream.
 */
using System.IO;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

public interface IVdmaLoader
{
    IVdma Load(Stream stream);

    IVdma LoadBuiltIn();

    VdmaInfo LoadInfo(Stream stream);
}
