/*
 * Renders content built by a factory into a byte array; the resolution defaults to 96.
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing;

public interface IControlRenderer
{
    byte[] RenderToByteArray(Func<object> contentFactory, double resolution = 96);
}
