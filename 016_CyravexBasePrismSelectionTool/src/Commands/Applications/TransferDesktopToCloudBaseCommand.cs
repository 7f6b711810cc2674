/*
 * Builds a temporary HTML page that holds a hidden multipart form and a script that submits the
 * form once the page loads. The form posts to the URL service's base URL with an edition query
 * parameter. Derived classes supply EditionName and call SendHtml with their form input markup and
 * optional script. SendHtml wraps the redirect message, form and script in fixed head and closing
 * markup. It writes the page to a temp path chosen at construction and starts a process on that
 * file only if the write succeeded. Dispose or the finalizer then cleans that path up.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Web;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications;

public abstract class TransferDesktopToCloudBaseCommand : ApplicationCommand, IDisposable
{
	private const char UrlSeparator = '/';
	private const string StartElement = @"<!DOCTYPE html>
<html lang=""en"">
<head>
    <meta charset=""UTF-8"">
<style>
    .hide {
        display: none;
    }

    .container {
        display: flex;
        justify-content: center;
        align-items: center;
        height: 100vh;
    }

    .message {
        display: flex;
        flex-direction: column;
        justify-content: center;
        text-align: center;
        padding: 3rem;
        border-radius: 1rem;
        box-shadow: 0 0 1rem rgba(0, 0, 0, 0.1);
    }

    .message__header {
        font-size: 1.5rem;
        font-weight: 700;
        margin-bottom: 1rem;
    }
</style>
</head>
<body>";
	private const string EndElement = @"</body>
</html>";

	/// <summary>
	/// Created once per instance, so every SendHtml call rewrites this same file.
	/// </summary>
	private readonly string _htmlFilePath = FileExportHelper.CreateTempFilePath("DesktopToCloud", "html");
	private readonly IUrlService _urlService = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IUrlService>();
	private bool _disposed;

	protected abstract string EditionName { get; }

	/// <summary>
	/// Recomputed on every read, so the URL service is queried each time; building one page reads
	/// it three times.
	/// </summary>
	private string BaseUrl => GetBaseUrl();

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	~TransferDesktopToCloudBaseCommand()
	{
		Dispose(false);
	}

	/// <summary>
	/// The _disposed guard makes the temp path cleanup run at most once, whichever of Dispose or
	/// the finalizer arrives first.
	/// </summary>
	protected virtual void Dispose(
		bool disposing)
	{
		if (_disposed)
		{
			return;
		}

		FileExportHelper.DeleteTempFolderPath(_htmlFilePath);
		_disposed = true;
	}

	protected async Task SendHtml(
		string formInputElements,
		string additionalScriptLogic = "")
	{
		var formElement = CreateFormElement(BaseUrl, EditionName, formInputElements);
		var scriptElement = CreateScriptElement(additionalScriptLogic);
		var html = CreateHtml(formElement, scriptElement);

		// The process is started only when the write returned true; a failed write ends the call
		// quietly.
		if (await CreateFile(_htmlFilePath, html))
		{
			ProcessHelper.StartProcess(_htmlFilePath);
		}
	}

	private static async Task<bool> CreateFile(
		string filePath,
		string content)
	{
		// DeleteFile sits outside the try, so an exception while deleting reaches the caller
		// instead of producing false.
		DeleteFile(filePath);

		try
		{
			await File.WriteAllTextAsync(filePath, content);

			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	private string GetBaseUrl()
	{
		var baseUrl = _urlService.GetRootUrlPathWithTstSuffix();

		return !baseUrl.EndsWith(UrlSeparator)
			? baseUrl + UrlSeparator
			: baseUrl;
	}

	private static void DeleteFile(
		string filePath)
	{
		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}
	}

	private string CreateHtml(
		string formElement,
		string scriptElement)
	{
		return $"""
		        {StartElement}
		        {GetMessageElement()}
		        {formElement}
		        {scriptElement}
		        {EndElement}
		        """;
	}

	private string GetMessageElement()
	{
		return $"""
		        <div class="container">
		           <div class="message">
		               <span class="message__header">You are being redirected to <a href="{BaseUrl}">{BaseUrl}</a></span>
		               <span>Please wait...</span>
		           </div>
		        </div>
		        """;
	}

	private static string CreateFormElement(
		string baseUrl,
		string editionName,
		string formInputElements)
	{
		// The hide class keeps the form invisible, so only the redirect message shows while the
		// script submits it.
		return $"""
		        <form id="uploadForm" action="{baseUrl}?edition={editionName}" method="post" enctype="multipart/form-data" class="hide">
		            {formInputElements}
		        </form>
		        """;
	}

	private static string CreateScriptElement(
		string additionalScriptLogic = "")
	{
		// The $$ raw string keeps single braces as literal JavaScript and interpolates only
		// double-braced values; the caller's logic runs before the form is submitted.
		return $$"""
		        <script>
		           document.addEventListener('DOMContentLoaded', function () {
		               {{additionalScriptLogic}}
		               document.getElementById('uploadForm').submit();
		           });
		        </script>
		        """;
	}
}
