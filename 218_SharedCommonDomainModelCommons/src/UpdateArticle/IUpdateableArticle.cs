namespace Shared.Common.DomainModel.Commons.UpdateArticle;

using System;
using System.Threading;

/// <summary>
/// Represents an article that can be updated.
/// </summary>
public interface IUpdateableArticle : ICloneable<IUpdateableArticle>, IEquatable<IUpdateableArticle>
{
	/// <summary>
	/// Gets the name of the axis that the device is represented on.
	/// </summary>
	string AxisName { get; }

	/// <summary>
	/// Gets the ID of the device.
	/// </summary>
	string DeviceId { get; }

	/// <summary>
	/// Gets the config input of the device.
	/// </summary>
	ConfigInput ConfigInput { get; }

	/// <summary>
	/// Updates the article with the specified cancellation token.
	/// </summary>
	/// <param name="cancellationToken">The cancellation token to cancel the update operation.</param>
	/// <returns>
	/// A tuple containing the updated device articles and a list of any warnings that occurred during the update.
	/// </returns>
	(UpdatedDeviceArticles UpdatedDeviceArticles, System.Collections.Generic.List<string> ErrorList) UpdateArticle(CancellationToken cancellationToken);
}
