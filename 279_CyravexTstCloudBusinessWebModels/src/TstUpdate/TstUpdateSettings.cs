/*
 * Init-only settings that give each of three update environments an app name plus its live and
 * stage values.
 */
namespace Cyravex.TstCloud.Business.Web.Models.TstUpdate;

public class TstUpdateSettings
{
	public TstUpdateEnvironment Tst { get; init; }
	public TstUpdateEnvironment TstSignature { get; init; }
	public TstUpdateEnvironment TstUpdater { get; init; }
}

public class TstUpdateEnvironment
{
	public string AppName { get; init; }
	public string Live { get; init; }
	public string Stage { get; init; }
}
