/*
 * Deserializes a CurveFileModel from a file path, UTF-8 bytes or a JSON string, and records the
 * outcome in ReadOperationWasSuccessfull and ExceptionMessage instead of throwing. The path and
 * byte constructors read at once, and an empty path or null array skips the read and leaves the
 * flag false. Both ReadFile overloads turn their input into text and pass it to ReadJsonString.
 */
using Siemens.Dalrilin.CurveDataLib.JSON;
using Siemens.Dalrilin.CurveDataLib.Model;
using System.Text;
using System.Text.Json;

namespace Siemens.Dalrilin.CurveDataLib.JSON
{
	public class DalrilinJsonReader
	{
		/// <summary>
		/// Starts as an empty model; a failed read leaves the previous value in place because
		/// Deserialize throws before the assignment.
		/// </summary>
		private CurveFileModel m_Data = new CurveFileModel();

		public bool ReadOperationWasSuccessfull
		{
			get;
			private set;
		}

		public string? ExceptionMessage
		{
			get;
			private set;
		}

		public CurveFileModel? Model => m_Data;

		public DalrilinJsonReader()
		{
		}

		public DalrilinJsonReader(string fileName)
		{
			if (!string.IsNullOrEmpty(fileName))
			{
				ReadFile(fileName);
			}
		}

		public DalrilinJsonReader(byte[] fileAsByteArr)
		{
			if (fileAsByteArr != null)
			{
				ReadFile(fileAsByteArr);
			}
		}

		public void ReadJsonString(string str)
		{
			try
			{
				// A JSON literal null yields a null Model while the flag still reports success.
				m_Data = JsonSerializer.Deserialize<CurveFileModel>(str, DalrilinJsonOptions.Options);
				ReadOperationWasSuccessfull = true;
			}
			catch (Exception ex)
			{
				ReadOperationWasSuccessfull = false;
				ExceptionMessage = ex.Message;
			}
		}

		private void ReadFile(string fileName)
		{
			string text = string.Empty;
			// Set first so that an earlier failure does not block this read; ExceptionMessage is
			// not cleared and keeps the last failure's text.
			ReadOperationWasSuccessfull = true;
			try
			{
				text = File.ReadAllText(fileName);
			}
			catch (Exception ex)
			{
				ReadOperationWasSuccessfull = false;
				ExceptionMessage = ex.Message;
			}

			if (ReadOperationWasSuccessfull)
			{
				ReadJsonString(text);
			}
		}

		private void ReadFile(byte[] fileAsByteArr)
		{
			string text = string.Empty;
			ReadOperationWasSuccessfull = true;
			try
			{
				text = Encoding.UTF8.GetString(fileAsByteArr);
			}
			catch (Exception ex)
			{
				ReadOperationWasSuccessfull = false;
				ExceptionMessage = ex.Message;
			}

			if (ReadOperationWasSuccessfull)
			{
				ReadJsonString(text);
			}
		}
	}
}
