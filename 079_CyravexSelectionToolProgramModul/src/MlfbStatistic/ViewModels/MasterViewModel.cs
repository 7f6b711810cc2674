/*
 * Loads statistic text files chosen by the user, turns each into a Core.StatisticObject and shows
 * the results with a global summary. Files are parsed in parallel tasks: read lines, pick out the
 * "Product:", "Orders:", "First entry:" and "Last entry:" values, then add product text and device
 * types from the product service. Prices come back later through an asynchronous callback on the
 * commercial service, which fills in the same objects and rebuilds the summary. StatisticObjects,
 * PriceRequestRunning and CommercialState are the shared state the view binds to. A separate
 * command fetches prices for every article and writes them to a text file and an Excel workbook.
 */
using Cyravex.Base.Prism.SelectionTool.Export;
using Cyravex.Base.Web;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.IO;
using Cyravex.IO.Excel;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Program.Modules.MlfbStatistic.ViewModels
{
	public class MasterViewModel : DialogViewModelBase
	{
		public const string ApplikationModuleName = @"MlfbStatistic";

		#region Declarations

		private ICommercialService _commercialService;
		private string _commercialState;
		private ICsvService _csvService;
		private IDialogService _dialogService;
		private string _globalStatistic;
		private bool _priceRequestRunning;
		private IProductService _productService;
		private ObservableCollection<Core.StatisticObject> _statisticObjects;
		private IInfoWaitingPopUpService _infoWaitingPopupService;
		private IExcelFile _excelFile;
		private readonly IConnectionService _connectionService;

		#endregion

		/// <summary>
		/// Every service except the dialog service comes from the ServiceLocator. The commercial
		/// state is set first, then the summary, which only shows the no-data text because the
		/// collection is still empty. Commands are registered last.
		/// </summary>
		public MasterViewModel(IDialogService dialogService) : base(ApplikationModuleName)
		{
			_commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
			_connectionService = ServiceLocator.Current.GetInstance<IConnectionService>();
			_dialogService = dialogService;
			_productService = ServiceLocator.Current.GetInstance<IProductService>();
			_csvService = ServiceLocator.Current.GetInstance<ICsvService>();
			_infoWaitingPopupService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
			_excelFile = ServiceLocator.Current.GetInstance<IExcelFile>();

			CheckCommercialMallState();

			DefineGlobalStatistic();
			RegistCommands();
		}

		#region Commands

		public DelegateCommand AllMlfbPricesCommand { get; set; }

		public DelegateCommand CaptureFilesCommand { get; set; }

		public DelegateCommand ClearStatisticObjectsCommand { get; set; }

		public string CommercialState
		{
			get { return _commercialState; }
			set
			{
				_commercialState = value;
				RaisePropertyChanged("CommercialState");
			}
		}

		public string GlobalStatistic
		{
			get { return _globalStatistic; }
			set
			{
				_globalStatistic = value;
				RaisePropertyChanged("GlobalStatistic");
			}
		}

		public bool PriceRequestRunning
		{
			get { return _priceRequestRunning; }
			set
			{
				_priceRequestRunning = value;
				RaisePropertyChanged("PriceRequestRunning");
			}
		}

		public DelegateCommand SaveStatisticObjectsCommand { get; set; }

		public ObservableCollection<Core.StatisticObject> StatisticObjects => _statisticObjects ?? (_statisticObjects = new ObservableCollection<Core.StatisticObject>());

		#endregion

		#region Methods

		/// <summary>
		/// Checks the price source in a fixed order and stops at the first failure, leaving a
		/// matching German message in CommercialState. Only the last branch returns true, so a true
		/// result means the service exists, the internet is reachable, the client is signed in and
		/// it is a member.
		/// </summary>
		private bool CheckCommercialMallState()
		{
			if (_commercialService == null)
			{
				CommercialState = "Mall-Server wurde nicht instanziert -> keine Preise";
				return false;
			}

			if (!_connectionService.CheckInternetConnection())
			{
				CommercialState = "Verbindung zum Internet abgebrochen -> keine Preise";
				return false;
			}

			if (!_commercialService.IsSignedInToMall())
			{
				CommercialState = "Mall-Server NICHT verbunden -> keine Preise";
				return false;
			}

			if (!_commercialService.IsMember())
			{
				CommercialState = "Mall-Server als NICHT-Member gestartet -> keine Preise";
				return false;
			}

			CommercialState = "Mall-Server ist aktiv.";
			return true;
		}

		/// <summary>
		/// Builds the CSV export table with five fixed columns plus one DeviceType column per
		/// device type of the item with the most. For example, items with 2 and 3 device types give
		/// columns Mlfb…Summe and DeviceType1 to DeviceType3, eight in all; the first item's last
		/// cell stays null. An empty input returns a table with no columns.
		/// </summary>
		private DataTable ConvertToDataTable(IEnumerable<Core.StatisticObject> statisticObjects)
		{
			// Materialises the sequence once so that Any, Max and the loop do not enumerate it
			// again.
			var list = statisticObjects as IList<Core.StatisticObject> ?? statisticObjects.ToList();

			if (!list.Any())
			{
				return new DataTable();
			}

			var dataTable = new DataTable();

			dataTable.Columns.Add(new DataColumn("Mlfb"));
			dataTable.Columns.Add(new DataColumn("Text"));
			dataTable.Columns.Add(new DataColumn("Einzelpreis"));
			dataTable.Columns.Add(new DataColumn("Anzahl"));
			dataTable.Columns.Add(new DataColumn("Summe"));

			var biggestDeviceTypesCount = list.Max(item => item.DeviceTypes.Count());

			for (var deviceTypeIndex = 0; deviceTypeIndex < biggestDeviceTypesCount; deviceTypeIndex++)
			{
				dataTable.Columns.Add(new DataColumn("DeviceType" + (deviceTypeIndex + 1)));
			}

			var columnsCount = dataTable.Columns.Count;

			foreach (var item in list)
			{
				var row = new object[columnsCount];

				row[0] = item.Mlfb;
				row[1] = item.MlfbText;
				// A missing CommercialData writes 0 for both the unit price and the sum. The sum
				// is whatever GetPrice returns for OrdersCount.
				row[2] = item.CommercialData?.GetPrice(1) ?? 0;
				row[3] = item.OrdersCount;
				row[4] = item.CommercialData?.GetPrice(item.OrdersCount) ?? 0;

				var columnIndex = 5;

				foreach (var deviceType in item.DeviceTypes)
				{
					row[columnIndex] = deviceType;
					columnIndex++;
				}

				dataTable.Rows.Add(row);
			}

			return dataTable;
		}

		/// <summary>
		/// Parses five dot-separated fields (year.month.day.hour.minute) with the invariant
		/// culture. A value that does not match marks the object with CouldNotConvertTimeStamp and
		/// yields null, the same result as an empty value.
		/// </summary>
		private DateTime? ConvertToDateTime(Core.StatisticObject statisticObject, string dateTimeValue)
		{
			if (string.IsNullOrEmpty(dateTimeValue))
			{
				return null;
			}

			try
			{
				return DateTime.ParseExact(dateTimeValue, "yyyy.MM.dd.HH.mm", System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				statisticObject.ErrorType = Core.ErrorTypes.CouldNotConvertTimeStamp;
				return null;
			}
		}

		/// <summary>
		/// Rebuilds the summary text from StatisticObjects and must be called after every change to
		/// the collection or its prices.
		/// </summary>
		private void DefineGlobalStatistic()
		{
			if (!StatisticObjects.Any())
			{
				GlobalStatistic = "Globale Statistik:\n\n- keine Daten geladen";

				return;
			}

			var sb = new StringBuilder();

			sb.AppendLine("Globale Statistik:\n");

			// Runs the full commercial check again, network test included, so the total price
			// appears only when prices can currently be fetched.
			if (CheckCommercialMallState())
			{
				sb.AppendLine($"- Gesamtpreis:\t{StatisticObjects.Sum(item => item.CommercialData?.GetPrice(item.OrdersCount) ?? 0)}");
			}

			sb.AppendLine($"- Gesamtartikel:\t{StatisticObjects.Sum(item => item.OrdersCount)}");
			// Objects without a timestamp are filtered out. If none has one, Min and Max over the
			// nullable values give null and the line ends empty.
			sb.AppendLine($"- Bestell-Zeitraum, von:\t{StatisticObjects.Where(item => item.FirstEntry.HasValue).Min(item => item.FirstEntry)}");
			sb.AppendLine($"- Bestell-Zeitraum, bis:\t{StatisticObjects.Where(item => item.LastEntry.HasValue).Max(item => item.LastEntry)}");

			var errorStatistic = StatisticObjects.Where(item => item.ErrorType.HasValue).ToList();

			if (errorStatistic.Any())
			{
				sb.AppendLine($"- Fehlerhafte Dateien:\t{errorStatistic.Count}\n\t-> Infos unter \"Statistik_Error_Log.txt\"");

				var errorStatisticSb = new StringBuilder();

				errorStatistic.ForEach(item =>
				{
					errorStatisticSb.AppendLine($"Mlfb: {item.Mlfb} | Count: {item.OrdersCount} ==> ERROR: {item.ErrorType}");
				});

				// Writes to the working directory and overwrites any earlier log. When there are
				// no errors the old file is left unchanged.
				File.WriteAllText("Statistik_Error_Log.txt", errorStatisticSb.ToString());
			}

			GlobalStatistic = sb.ToString();
		}

		/// <summary>
		/// The base is disposed first, then commands and service references are dropped.
		/// _connectionService is readonly and stays set.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			UnregistCommands();
			_commercialService = null;
			_dialogService = null;
			_productService = null;
			_csvService = null;
			CommercialState = null;
			StatisticObjects.Clear();
			_statisticObjects = null;
			_infoWaitingPopupService = null;
			_excelFile = null;
		}

		/// <summary>
		/// Scans every line for the four prefixes. Matching is case-sensitive, and a key that
		/// appears twice keeps its last value. An empty product value stops parsing at once. Other
		/// empty values set an error and continue. Because ErrorType holds one value, a later error
		/// replaces an earlier one.
		/// </summary>
		private void FilterFileContent(Core.StatisticObject statisticObject)
		{
			if (statisticObject == null
			|| !statisticObject.FileContent.Any())
			{
				return;
			}

			foreach (var line in statisticObject.FileContent)
			{
				if (line.StartsWith("Product:"))
				{
					var mlfb = line.Replace("Product:", string.Empty).Trim();

					if (string.IsNullOrEmpty(mlfb))
					{
						statisticObject.ErrorType = Core.ErrorTypes.CouldNotReadMlfb;
						return;
					}

					statisticObject.Mlfb = mlfb;
				}
				else if (line.StartsWith("Orders:"))
				{
					var orderCount = line.Replace("Orders:", string.Empty).Trim();

					if (string.IsNullOrEmpty(orderCount))
					{
						statisticObject.ErrorType = Core.ErrorTypes.CouldNotReadOrders;

						continue;
					}

					// A non-numeric value throws here. Inside a capture task this faults the task,
					// and that file is dropped from the results.
					statisticObject.OrdersCount = Convert.ToInt32(orderCount);
				}
				else if (line.StartsWith("First entry:"))
				{
					var firstEntryValue = line.Replace("First entry:", string.Empty).Trim();

					if (string.IsNullOrEmpty(firstEntryValue))
					{
						statisticObject.ErrorType = Core.ErrorTypes.CouldNotReadOrders;

						continue;
					}

					statisticObject.FirstEntry = ConvertToDateTime(statisticObject, firstEntryValue);
				}
				else if (line.StartsWith("Last entry:"))
				{
					var lastEntryValue = line.Replace("Last entry:", string.Empty).Trim();

					if (string.IsNullOrEmpty(lastEntryValue))
					{
						statisticObject.ErrorType = Core.ErrorTypes.CouldNotReadOrders;

						continue;
					}

					statisticObject.LastEntry = ConvertToDateTime(statisticObject, lastEntryValue);
				}
			}
		}

		/// <summary>
		/// A read failure only sets CouldNotReadFile. The caller checks FileContent next.
		/// </summary>
		private void GetFileContent(Core.StatisticObject statisticObject)
		{
			if (string.IsNullOrEmpty(statisticObject?.FilePath))
			{
				return;
			}

			try
			{
				statisticObject.FileContent = File.ReadAllLines(statisticObject.FilePath);
			}
			catch (Exception)
			{
				statisticObject.ErrorType = Core.ErrorTypes.CouldNotReadFile;
			}
		}

		/// <summary>
		/// Looks up the German text and the device types for the parsed article number. Objects
		/// without an Mlfb are left untouched.
		/// </summary>
		private void GetMlfbInformations(Core.StatisticObject statisticObject)
		{
			if (string.IsNullOrEmpty(statisticObject?.Mlfb))
			{
				return;
			}

			if (_productService == null)
			{
				statisticObject.ErrorType = Core.ErrorTypes.ProductServiceIsNull;

				return;
			}

			var mlfbText = _productService.GetIdText(statisticObject.Mlfb, new System.Globalization.CultureInfo("de"), false);

			// A lookup that returns the id itself counts as not found, as an empty text does.
			if (string.IsNullOrEmpty(mlfbText)
			|| mlfbText == statisticObject.Mlfb)
			{
				statisticObject.ErrorType = Core.ErrorTypes.ColudNotFindLocalText;
			}
			else
			{
				statisticObject.MlfbText = mlfbText;
			}

			// Duplicates are removed. If the list is empty, an error is set and any earlier
			// DeviceTypes value is kept.
			var deviceTypes = _productService.GetDeviceTypeIdsForArticle(statisticObject.Mlfb, EditionsFilterMode.AllEditions).Distinct().ToList();

			if (!deviceTypes.Any())
			{
				statisticObject.ErrorType = Core.ErrorTypes.ColudNotFindLocalDeviceTypes;

				return;
			}

			statisticObject.DeviceTypes = deviceTypes;
		}

		/// <summary>
		/// Only a List&lt;StatisticObject&gt; is accepted; any other sequence type returns
		/// silently. The callback gets the same list, so the prices land on the objects the caller
		/// adds to StatisticObjects.
		/// </summary>
		private void GetPriceInformations(IEnumerable<Core.StatisticObject> statisticObjects)
		{
			if (!(statisticObjects is List<Core.StatisticObject> statisticObjectList)
			|| !statisticObjectList.Any())
			{
				return;
			}

			// Unlike CheckCommercialMallState, this skips the internet test and does not update
			// CommercialState.
			if (_commercialService == null
			|| !_commercialService.IsMember()
			|| !_commercialService.IsSignedInToMall())
			{
				return;
			}

			var mlfbList = statisticObjectList.Where(item => !string.IsNullOrEmpty(item.Mlfb)).Select(item => item.Mlfb).ToList();

			if (!mlfbList.Any())
			{
				return;
			}

			PriceRequestRunning = true;

			// Returns before prices arrive. OnPriceCallback clears PriceRequestRunning.
			_commercialService.GetCommercialDataAsync(mlfbList, commercialDatas => OnPriceCallback(commercialDatas, statisticObjects));
		}

		/// <summary>
		/// Returns null only for an empty path. Every other failure comes back as an object
		/// carrying an ErrorType, so it can still appear in the error log.
		/// </summary>
		private Core.StatisticObject InvestigateFileContent(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				return null;
			}

			var result = new Core.StatisticObject
			{
				FilePath = filePath,
			};

			if (!File.Exists(filePath))
			{
				result.ErrorType = Core.ErrorTypes.CouldNotFindFile;

				return result;
			}

			GetFileContent(result);

			if (!result.FileContent.Any())
			{
				result.ErrorType = Core.ErrorTypes.FileIsEmpty;

				return result;
			}

			FilterFileContent(result);

			GetMlfbInformations(result);

			return result;
		}

		/// <summary>
		/// Requests prices for every article. The article list is read outside the try, so an
		/// exception there reaches the caller without closing the popup.
		/// </summary>
		private void OnAllMlfbPricesCommandExecute()
		{
			var mlfbList = _productService.GetAllMlfb(EditionsFilterMode.AllEditions).ToList();

			try
			{
				if (!_commercialService.IsSignedInToMall())
				{
					_dialogService.ShowMessageBox(this, "Sie müssen sich erst anmelden, bevor sie die Preis abfragen können.", "Preis-Abfrage nicht möglich", MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}

				PriceRequestRunning = true;
				_infoWaitingPopupService.StartWaitingPopUp("Artikel-Preis-Abfragen", $"Preise für {mlfbList.Count} Artikel ermitteln ... ");
				// The progress handler is subscribed before the request starts. It is removed in
				// both the callback and the catch, so repeated runs do not stack handlers.
				_commercialService.ProgressChanged += OnAllMlfbPricesChanged;
				_commercialService.GetCommercialDataAsync(mlfbList, OnAllMlfbPricesCallback);
			}
			catch (Exception ex)
			{
				_infoWaitingPopupService.StopWaitingPopUp();
				PriceRequestRunning = false;
				_commercialService.ProgressChanged -= OnAllMlfbPricesChanged;
				_dialogService.ShowMessageBox(this, "Fehler in der Preis-Abfrage. Mehr Details im Log vorhanden.", "Preis-Abfrage abgrochen", MessageBoxButton.OK, MessageBoxImage.Error);
				GLog.Error(this, new Exception($"Product prices could not be determined. Look at inner exception: {ex}", ex));
			}
		}

		/// <summary>
		/// Closes the popup, unsubscribes and clears the running flag before any early return, so
		/// an empty or null result still ends the wait state.
		/// </summary>
		private void OnAllMlfbPricesCallback(IEnumerable<CommercialData> data)
		{
			var result = data?.ToList() ?? [];

			_infoWaitingPopupService.StopWaitingPopUp();
			_commercialService.ProgressChanged -= OnAllMlfbPricesChanged;
			PriceRequestRunning = false;

			if (!result.Any())
			{
				return;
			}
			// Keeps the first entry per article number and sorts by it before building the
			// two-column table.
			result = result.DistinctBy(d => d.Mlfb).OrderBy(d => d.Mlfb).ToList();

			var resultTable = new DataTable("Artikel-Preis");

			resultTable.Columns.Add(new DataColumn("Artikelnummer", typeof(string)));
			resultTable.Columns.Add(new DataColumn("Preis [€]", typeof(double)));

			foreach (var commercialData in result)
			{
				var row = resultTable.NewRow();

				row.ItemArray = [commercialData.Mlfb, commercialData.Price];
				resultTable.Rows.Add(row);
			}

			try
			{
				var sb = new StringBuilder();

				foreach (DataRow row in resultTable.Rows)
				{
					sb.AppendLine($"{row[0]}\t{row[1]}");
				}

				// A tab-separated copy goes to the working directory before the Excel dialog is
				// shown.
				File.WriteAllText("AllMlfbPrices.txt", sb.ToString());

				// The Windows Forms save dialog runs on its own thread set to STA, because such
				// dialogs need a single-threaded apartment. This callback is not required to be on
				// one.
				var t = new Thread(() =>
				{
					var currentDate = DateTime.Now;
					var saveFileDialog = _dialogService?.CreateSaveFileDialog("xlsx", "Excel-Arbeitsmappe");

					if (saveFileDialog == null)
					{
						return;
					}

					// Date parts are not zero-padded, so month 3 gives "_3_" in the suggested
					// name.
					saveFileDialog.FileName = $"ArticlePreise_{currentDate.Year}_{currentDate.Month}_{currentDate.Day}";
					var dialogResult = saveFileDialog.ShowDialog();
					var fileName = saveFileDialog.FileName;

					if (dialogResult != System.Windows.Forms.DialogResult.OK)
					{
						return;
					}

					var writeSettings = new WriteExcelSettings(FileType.Excel, resultTable)
					{
						TargetPath = fileName
					};

					_excelFile.Write(writeSettings);
				});

				t.SetApartmentState(ApartmentState.STA);
				t.Start();
			}
			catch (Exception ex)
			{
				GLog.Error(this, new Exception($"Commercial data could not write. Look at inner exception:{ex}", ex));
			}
		}

		private void OnAllMlfbPricesChanged(Cyravex.Business.SelectionTool.Services.Commercial.CommercialChangedEventArgs args)
		{
			_infoWaitingPopupService?.SetInfoText($"{args.CurrentCount} von {args.TotalCount} Artikeln abgearbeitet ...");
		}

		/// <summary>
		/// Blocks until every selected file has been parsed in its own task. Only tasks that
		/// completed contribute objects; faulted ones are written to the console and skipped.
		/// </summary>
		private void OnCaptureFilesCommandExecute()
		{
			var dialogResult = (OpenFileDialog)_dialogService.CreateOpenFileDialog(string.Empty, string.Empty);

			dialogResult.Multiselect = true;
			dialogResult.DefaultExt = ".txt";
			dialogResult.Filter = "Statistik Dateien|*.txt";

			var result = dialogResult.ShowDialog();

			if (result != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}

			var files = dialogResult.FileNames.ToList();

			var statisticObjects = new List<Core.StatisticObject>();

			// Pairs each index with its file name, so each task parses exactly one file.
			var taskList = files.Select((_, counter) => new
			{
				counter,

				file = files[counter]
			})
			.Select(t =>
				Task<Core.StatisticObject>.Factory.StartNew(() =>
				{
					return InvestigateFileContent(t.file);
				})
			).ToList();

			try
			{
				Task[] tasks = taskList.ToArray();

				Task.WaitAll(tasks);
			}
			catch (AggregateException ae)
			{
				foreach (Exception e in ae.InnerExceptions)
				{
					Console.WriteLine("-------------------------------------------------{0}", e);
				}
			}

			statisticObjects.AddRange(taskList.Where(task => task.Status == TaskStatus.RanToCompletion).Select(task => task.Result));

			// Started before the objects are added. The callback fills them in place and then
			// rebuilds the summary.
			GetPriceInformations(statisticObjects);

			// Appends this batch, so repeated captures add up until the collection is cleared.
			StatisticObjects.Add(statisticObjects);

			// Refreshing enables Save and Clear now that the collection may hold items.
			RefreshCommands();
			DefineGlobalStatistic();
		}

		private bool OnClearStatisticObjectsCommandCanExecute()
		{
			return StatisticObjects.Any();
		}

		private void OnClearStatisticObjectsCommandExecute()
		{
			StatisticObjects.Clear();

			RefreshCommands();
			DefineGlobalStatistic();
		}

		private void OnCloseCommandExecute()
		{
			RaiseCommandSignal(CommandSignals.Cancel, false);
		}

		/// <summary>
		/// Matches prices to objects by article number after removing duplicate article numbers.
		/// Objects without a match are skipped. The commercial description fills MlfbText only when
		/// the local lookup found nothing. Price is set from GetPrice(1), the unit price.
		/// </summary>
		private void OnPriceCallback(IEnumerable<CommercialData> commercialData, IEnumerable<Core.StatisticObject> statisticObjects)
		{
			PriceRequestRunning = false;

			// The flag is cleared before the empty check, so an empty answer still ends the
			// running state.
			IList<CommercialData> commercialDataList = commercialData as IList<CommercialData> ?? commercialData.ToList();

			if (!commercialDataList.Any())
			{
				return;
			}

			commercialDataList = commercialDataList.DistinctBy(item => item.Mlfb).ToList();

			if (!(statisticObjects is List<Core.StatisticObject> statisticObjectList)
			|| !statisticObjectList.Any())
			{
				return;
			}

			foreach (var statisticObject in statisticObjectList)
			{
				var commercialDataForStatisticObject = commercialDataList.FirstOrDefault(item => item.Mlfb == statisticObject.Mlfb);

				if (commercialDataForStatisticObject == null)
				{
					continue;
				}

				if (string.IsNullOrEmpty(statisticObject.MlfbText))
				{
					statisticObject.MlfbText = commercialDataForStatisticObject.Description;
				}

				statisticObject.CommercialData = commercialDataForStatisticObject;
				statisticObject.Price = commercialDataForStatisticObject.GetPrice(1);
			}

			DefineGlobalStatistic();
		}

		private bool OnSaveStatisticObjectsCommandCanExecute()
		{
			return StatisticObjects.Any();
		}

		/// <summary>
		/// Suggests "Statistiken_" plus the current year and month. Cancelling or getting no dialog
		/// ends without writing.
		/// </summary>
		private void OnSaveStatisticObjectsCommandExecute()
		{
			if (_csvService == null)
			{
				return;
			}

			var dialogResult = _dialogService?.CreateSaveFileDialog(string.Empty, string.Empty);

			if (dialogResult == null)
			{
				return;
			}

			dialogResult.Filter = @"CSV-Datei|*.csv";

			var year = DateTime.Now.ToString("yyyy_MM");

			dialogResult.FileName = "Statistiken_" + year;

			var result = dialogResult.ShowDialog();

			var filePath = result == System.Windows.Forms.DialogResult.OK
				? dialogResult.FileName
				: string.Empty;

			if (string.IsNullOrEmpty(filePath))
			{
				return;
			}

			var dataTable = ConvertToDataTable(StatisticObjects);

			// Exports the same table that ConvertToDataTable builds, so an empty collection
			// produces a table without columns.
			CsvOrderExport.CreateCvsFile(_csvService, dataTable, filePath, true);
		}

		/// <summary>
		/// Re-evaluates CanExecute after the collection changes. AllMlfbPricesCommand has no
		/// CanExecute predicate, so it stays enabled.
		/// </summary>
		public override void RefreshCommands()
		{
			ClearStatisticObjectsCommand?.RaiseCanExecuteChanged();
			SaveStatisticObjectsCommand?.RaiseCanExecuteChanged();
			AllMlfbPricesCommand?.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Sealed because the constructor calls it. Save and Clear depend on the collection holding
		/// items.
		/// </summary>
		public sealed override void RegistCommands()
		{
			CaptureFilesCommand = new DelegateCommand(OnCaptureFilesCommandExecute);
			CloseCommand = new DelegateCommand(OnCloseCommandExecute);
			SaveStatisticObjectsCommand = new DelegateCommand(OnSaveStatisticObjectsCommandExecute, OnSaveStatisticObjectsCommandCanExecute);
			ClearStatisticObjectsCommand = new DelegateCommand(OnClearStatisticObjectsCommandExecute, OnClearStatisticObjectsCommandCanExecute);
			AllMlfbPricesCommand = new DelegateCommand(OnAllMlfbPricesCommandExecute);
		}

		private void UnregistCommands()
		{
			CaptureFilesCommand = null;
			CloseCommand = null;
			ClearStatisticObjectsCommand = null;
			SaveStatisticObjectsCommand = null;
			AllMlfbPricesCommand = null;
		}
		#endregion
	}

}
