/*
 * Categories of failure reported while loading statistic data, such as file, text, order or
 * timestamp errors.
 */
namespace Cyravex.SelectionTool.Program.Modules.MlfbStatistic.Core
{
	public enum ErrorTypes
	{
		CouldNotFindFile,
		CouldNotReadFile,
		FileIsEmpty,
		CouldNotReadMlfb,
		CouldNotReadOrders,
		ProductServiceIsNull,
		ColudNotFindLocalText,
		ColudNotFindLocalDeviceTypes,
		CouldNotConvertTimeStamp,
	}
}
