using System;

namespace Cyravex.Talnedor.Product.ProductsConfigurator
{
	/// <summary>
	/// <see cref="Exception">Exception</see> for situations that are either caused
	/// by un-configured library users, or programmer errors, i.e. calling the library wrong.
	/// </summary>
	public class ProductsConfiguratorException : Exception
	{
		/// <summary>
		/// Default constructor for exceptions.
		/// </summary>
		public ProductsConfiguratorException()
		{
		}

		/// <summary>
		/// Exceptions constructor with a specific error message.
		/// </summary>
		/// <param name="message"> Message why this exception was thrown. </param>
		public ProductsConfiguratorException( string message ) : base(message)
		{
		}

		/// <summary>
		/// Exceptions constructor with a specific error message and an inner exception.
		/// </summary>
		/// <param name="message"> Message why this exception was thrown. </param>
		/// <param name="inner"> The inner exception for this exception, in case this exception was thrown
		/// when catching another one and a full Exception Stack is needed. </param>
		public ProductsConfiguratorException( string message, Exception inner ) : base(message, inner)
		{
		}
	}
}
