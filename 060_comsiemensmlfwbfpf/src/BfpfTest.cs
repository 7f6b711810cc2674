/*
 * Runs each fixed request in TEST_ARGS through request preparation and then the brute-force
 * search. For each request it writes the request, the prepared string and the response, or the
 * error, to a UTF-8 text file, and it reports progress and total run time on the console. Main
 * builds the model factory from a folder argument or a default resource path and hands it to
 * writeTestResults, which passes it to every search. A failing request is recorded and the loop
 * moves on to the next one.
 */
namespace  com.siemens.mlfw.bfpf
{
	
	using com.siemens.pridarex.logikleser.modell;

/*
 * Created on 30.11.2006
 *
 */


using System;

	
/**
 * Tests the classes for Bfpf (preparation, brut force, shortlist)
 * @deprecated Tests will be moved to services
 */
	public class  BfpfTest
	{
		/// <summary>
		/// The inputs include empty and wildcard-only strings, bracket ranges, options with + and
		/// ~, duplicated options, and unbalanced or trailing brackets, so both prepared results and
		/// error messages reach the output.
		/// </summary>
		public static readonly string[] TEST_ARGS = new string[]{"", "1", "1,", ",F", ",", ",,", ",,,,", ",,,,,", "1,,,,", "1LH", "1LM,", "1LM,,", "1LM1", "1LM1,,,", "1LM1[01]", "1LM1[0123]", "1LM1[0123],,", "1L[MLPQHN]1222-3AB73-2AA0+K20", "1L[MLPQHN]1222-3AB73-2AA0[+K20]", "1,L1222-3AB73-2AA0+K20", "1,L1222-3AB73-2AA0[+K20]", "1,[MLPQHN]1222-3AB73-2AA0+K20", "1,[MLPQHN]1222-3AB73-2AA0[+K20]", "K20", "+K20", "1LM+K20", "1LM122+K20", "1LQ122,-3AB72-2,,", "1LM1222-3AB72-2,,,", "1LQ122,-3AB72-2[ABCD],", "1LM1222-3AB72-2,,[01234]", "1LM1222-3AB72-2,,[ABCD]", "1LM1222-3AB73-,AA", "1LM1222-3A[B]73-,AA0", "1LM1222-3A[BC]73-,AA0", "1LM1222-3A[BCD]73-,AA0", "1LM1222-3A[BCDEF]73-,AA0", "1LM1222-3A[BCDEF]7,-2", "1LM122,-,,B72-2AA,+dfz", "1LM1222-3AB73-,AA0+K20[+K20]", "1LM1222-3AB73-,ABA0+K20", "1LM1222-3AB73-2AA0+K20", "1LM1222-3AB73-2AA0[+K20]", "1LM1222-3AB73-,AA0[+K20]", "1L[ML]1222-3AB73-,AA0", "1L[ML]1222-3AB73-,AA0[+K20]", "1L[ML]1222-3AB73-,AA0+K20", "1LM1222-3AB73-,AA0+D74[+K20]", "1LM1222-3AB73-,AA0+D74+K20", "1LM1222-3AB73-1AA0+D74[+K20]", "1LM122,-,,B72-2AA,", "1LM122,-,,B72-2AA,+B20[+D73]", "1LM122,-,,B72-2AA,[+D73+D74]", "1LM122,-,,B72-2AA[+D73+D74]", "1LM122,-,,B72-2AA,+B20[+D73+K20+D74+D72]", "1LM122,-,,B72-2AA,+B20+C10+[+D73+K20+B38+D74+D72]", "1LM122,-,,B72-2,A,+B20+C10[+M59+D73+K20+B38+D74+D72]", "1LM122,-,,B72-1,A,+B20+C10[+D73+K20+B38+D74+D72]", "1LM122,-,,B72-1A+D73[+K20+D74]", "1[LM][PQHN]1222-3AB73-,AA0~igel+K20+B20", "1LM1222-3AB73-,AA0~igel+K20[+N83+Q84]+B20+D83", "1LH1222-3AB73-,AA0~igel+K20+N83+Q84+B20+D83[+X02+X03+A25]", "1LH1222-3AB73-,AA0+K20~igel[+N83+Q84]+B20+D83[+X02~affe+X03+A25]", "1LH1222-3AB73-,AA0+K20+D83[+X02+X03+A25]", "1LH1222-3AB73-,AA0+K20+D83[+X02+X03][+A25]", "1LH1222-3AB73-,AA0+K20+D83[+X02+X03][+A25", "1LH1222-3AB73-,AA0+K20+D83[+X02+X03][+A25][", "1LH1222-3AB73-,AA0+K20+D83[+X02+X03][+A25][+", "1LM1222-[34]AB73-,AA0", "1LM1222-[345]AB73-,AA0", "1LM1222-3AB73-,AA0~igel+K20+B20", "1LM1222-3AB73-,AA0+K20", "1LM1222-3AB73-,AA0+K20+B20", "1LM1222-[234]AB73-,AA0+K20+B20", "1LM1222-[234]AB73-,AA0+K20+B20", "1LM1222-3AB73-,AA0+", "1LM1222-3AB73-,AA0+~", "1LM1222-3AB73-,AA0+K20~", "1LM1222-3AB73-,AA0+K20+B20+", "1LM1222-3AB73-,AA0+K20+B20~", "1LM1222-3AB73-,AA0+K20+B20~+", "1LM1222-3AB73-,AA0++K20+~[+B20]", "1LM1222-3AB73-,AA0+K20~+", "1LM1222-3AB73-,AA0++K20", "1LM1222-3AB73-,AA0+++K20+~", "1LM1222-3AB73-,,,0", "1LM1222-3A[]B73-,,,0", "1LM1222-3[]B73-,,,0", "1LM1222-3[]73-,,,0", "1LM1222-3[]B73-,,,", "1LN1222-3AB73-2AA0+D71+", "1LM1222-3AB73-2AA0[+A12+D74+K20+X99+dfg]", "1LM1222-3AB73-2AA0+[+A12+D74+K20+X99+dfg]", "1LM1222-3AB73-2AA0+D73[+A12+D74+K20+X99+dfg]", "1LM1222-3AB73-2AA0+D73+[+A12+D74+K20+X99+dfg]", "1LN1222-3AB73-2AA0+D714", "1LE1,,,-0B,23-4,[[+L51]", "1LE1,,,-0B,23-4,+L51]", "1LE1,,,-0B,23-4AA,[L50+L51]", "1LQ1202-3AB74-2AA3+"};
		
		
		
		

		/*
		*
		* Function for the JUnit-Tests no JUnit test implemented
		*
		* @param filename the name of the document
		* @param test_args the string of requests
		* @param mf the model factory
		* @throws IOException
		*/
		private static  void  writeTestResults(string  filename, string [] test_args, com.siemens.pridarex.logikleser.modell.Modellfabrik mf)
		{
			System.Console.WriteLine("Erzeuge Datei: " + filename);
			System.Console.WriteLine("Anzahl der Testfälle: " + test_args.Length);
            // FileMode.Create truncates an existing file, so each run replaces the previous
            // results instead of appending to them.
            System.IO.FileStream fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter ausg = new System.IO.StreamWriter(fileStream, System.Text.Encoding.UTF8);
			foreach (string request in TEST_ARGS)
			{
				System.Console.Write("\tBearbeite Argument: " + request);
				try
				{
					// Each stage's label is written before that stage runs, so when a call throws,
					// the ERROR or FATAL ERROR text follows on the same line as the unfinished
					// label.
					ausg.Write("request =     ");
					ausg.Write(request);
					ausg.Write("\r\n");
					ausg.Write("preparation = ");
					// Preparation strips spaces and hyphens and uppercases the request, so
					// "1LM1222-3AB73-2AA0+K20" becomes "1LM12223AB732AA0+K20" before it is split
					// into its product and option parts.
					string  preparation = BfpfPreparation.requestPreparation(request);
					ausg.Write(preparation);
					ausg.Write("\r\n");
					ausg.Write("response =    ");
					// Only a successfully prepared string reaches the search, together with the
					// shared model factory and fixed arguments that are passed unchanged.
					string  response = BfpfBruteForce.possibilities(preparation, mf, 50000, new BfpfDebugStuff(BfpfDebugStuff.NOTHING), 2);
					ausg.Write(response);
					ausg.Write("\r\n\r\n");
				}
				catch (BfpfException ex)
				{
					// A BfpfException marks a rejected request and is recorded in the file only.
					ausg.Write("ERROR: " + ex.Message + "\r\n\r\n");
				}
				catch (Exception ex)
				{
					// Any other exception is flagged on the console with its stack trace as well
					// as in the file, and the loop then continues with the next request.
					System.Console.WriteLine("\t\tFATAL ERROR!");
					ausg.Write("FATAL ERROR: " + ex.Message + "\r\n\r\n");
					System.Console.WriteLine(ex.ToString());
					System.Console.Write(ex.StackTrace);
				}
				System.Console.WriteLine();
			}
			// Closing flushes the buffered writer and closes the underlying file stream; without
			// it, the end of the output can be lost.
			ausg.Close();
		}

		/*
		* entry point
		*
		* @param args function is not supported
		* @deprecated JUnit Tests should be used instead
		*/
		public static  void  Main(string [] args)
		{
			System.Console.WriteLine("START");
			// The start time is in milliseconds; the elapsed difference is divided by 1000D, so
			// 2500 ms is printed as 2.5 s.
			long startzeit = DateTimeHelper.CurrentUnixTimeMillis();
			// The integer argument 2 and the path are passed unchanged to the model factory.
			// A model folder given as argument is read as text files (the resource source reads nothing).
			Modellfabrik mf = args.Length > 0 ? new Modellfabrik(Modellfabrik.TEXTDATEI, args[0]) : new Modellfabrik(2, "com/siemens/mlfw/siemens/");
			BfpfTest.writeTestResults("testergebnisse.txt", TEST_ARGS, mf);
			System.Console.WriteLine("ENDE. Dauer: " + ((DateTimeHelper.CurrentUnixTimeMillis() - startzeit) / 1000D) + " s");
		}
	}
} // Ende Package bfpf
