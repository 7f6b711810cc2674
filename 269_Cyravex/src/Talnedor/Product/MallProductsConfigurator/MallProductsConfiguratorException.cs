// MallProductsConfiguratorException: raised when a configurator's response cannot be read.
using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator
{
	/// <summary>
	/// <see cref="Exception">Exception</see> for a configurator result that cannot be processed.
	/// </summary>
	public class MallProductsConfiguratorException : Exception
	{
		public MallProductsConfiguratorException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
