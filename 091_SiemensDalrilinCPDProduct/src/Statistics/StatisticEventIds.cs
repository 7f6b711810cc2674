using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Statistics
{
	/// <summary>
	/// The numbers are set explicitly and are not in sequence. Changing one changes the id recorded
	/// for that event, so add new events with unused numbers.
	/// </summary>
	public enum StatisticEventIds
	{
		//FeederStatisticValues
		/// <summary>
		/// Occurs when a new LoadFeeder has been newly created via the "New Feeder" dialog.
		/// </summary>
		CreatedLoadFeeder = 1,

		/// <summary>
		/// Occurs when the user has clicked on the "Calculate" button in the infeed header context bar or the feeder.
		/// </summary>
		ClickedCalculate = 2,

		/// <summary>
		/// Occurs when the user has clicked on the "Calculate" button in an infeed but without the infeed giving a calculation result.
		/// </summary>
		ClickedCalculateNoResult = 9,

		//InfeedStatisticValues
		/// <summary>
		/// Occurs when a new Infeed has been newly created via the "New Infeed" dialog.
		/// </summary>
		CreatedInfeed = 101,

		/// <summary>
		/// Occurs when the user has copy-pasted a LoadFeeder.
		/// </summary>
		CopyPastedLoadFeeder = 103,

		//Accessory Events
		/// <summary>
		/// Occurs when a CpdAccessory has been newly created via the result of a feeder calculation.
		/// </summary>
		AutoCreatedCpdAccessories = 201,

		/// <summary>
		/// Occurs when a CpdAccessory has been newly added via the CpdAccessoryDialog by the user.
		/// </summary>
		UserAddedCpdAccessory = 202,

		/// <summary>
		/// Occurs when a CpdAccessory has been removed from the Article by the user.
		/// </summary>
		UserRemovedCpdAccessory = 203,

		/// <summary>
		/// Occurs when a CpdReport is being generated (this event doesn't mean that a project overview or a technical documentation has been generated, just that it IS getting generated, the PdfStatusService is responsible for that)
		/// </summary>
		CreatedCpdReport = 26,

		/// <summary>
		/// Occurs when the user has opened the CpdAssistant
		/// </summary>
		CpdAssistantOpened = 31,
		/// <summary>
		/// Occurs when the user has executed an action in the CpdAssistant
		/// </summary>
		CpdAssistantActionExecuted = 32, 
		
		/// <summary>
		/// Occurs when a project is opened in the Desktop Product and is a cloud project
		/// </summary>
		CloudProjectOpenedInDesktop = 41
	}
}
