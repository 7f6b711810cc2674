/*
 * Lets a device-specific plugin report a device's configured articles and whether it is expanded,
 * and create or hide summary and detail content objects that send property change notifications.
 */
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

public interface IOtherDevicePlugin
{
	IEnumerable<IReadOnlyArticle> ConfiguredArticles(IReadOnlyDevice device);
	void Hide(System.ComponentModel.INotifyPropertyChanged content);
	bool IsExpanded(IReadOnlyDevice device);
	System.ComponentModel.INotifyPropertyChanged ShowDetails(IReadOnlyDevice device);
	System.ComponentModel.INotifyPropertyChanged ShowSummary(IReadOnlyDevice device);
}
