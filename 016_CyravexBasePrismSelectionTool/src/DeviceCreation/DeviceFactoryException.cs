using System;


namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

/// <summary>
/// An exception thrown when creating a device fails or produces unexpected results.
/// </summary>
public class DeviceFactoryException : Exception
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceCreation.DeviceFactoryException"/> class.
	/// </summary>
	public DeviceFactoryException()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceCreation.DeviceFactoryException"/> class with the specified
	/// error message.
	/// </summary>
	/// <param name="message">The exception message.</param>
	public DeviceFactoryException(string message)
		: base(message)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceCreation.DeviceFactoryException"/> class with the specified
	/// error message and inner exception.
	/// </summary>
	/// <param name="message">The exception message.</param>
	/// <param name="inner">The inner exception.</param>
	public DeviceFactoryException(string message, Exception inner)
		: base(message, inner)
	{
	}
}
