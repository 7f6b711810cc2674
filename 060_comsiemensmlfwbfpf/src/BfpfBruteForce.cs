/*
 * Narrows a partly fixed MLFB pattern down to the characters that actually yield products.
 * possibilities loads the logic models, splits the product range into allowed characters per
 * position and known options, and parses the pattern into a character pool per position plus set
 * and pool option strings. permutation then walks every combination depth-first, asks the
 * existence model about each one and marks the pool characters of each combination whose existence
 * value lies between 1 and allowedExistence. Each unaccepted pool option gets its own extra run,
 * whose marks are merged into the first run's marks. The marked characters are written back in
 * bracket form, and DELAYERROR is raised before any search whose combination count exceeds
 * maxTries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.siemens.pridarex.logikleser.modell;
using com.siemens.pridarex.logikleser.mlfbvorbehandlung2;

namespace com.siemens.mlfw.bfpf
{
	/// <summary>
	/// Brute force products by possibilities.
	/// </summary>
	public class BfpfBruteForce
	{

		/// <summary>
		/// Replaces first occurence of a string in another string.
		/// </summary>
		/// <param name="text">Original string</param>
		/// <param name="search">Search string</param>
		/// <param name="replace">Replace string</param>
		/// <returns>Result</returns>
		public static string ReplaceFirst(string text, string search, string replace)
		{
			// Used below to drop the '#' that option tokenizing puts before the first '+' or '~':
			// "+A~B" becomes "#+A#~B", this call makes it "+A#~B", and Split('#') then gives "+A"
			// and "~B".
			int pos = text.IndexOf(search);
			if (pos < 0)
			{
				return text;
			}
			return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
		}

		/// <summary>
		/// Permute mlfb characters and ask for product existence.
		/// </summary>
		/// <param name="modellExistence">Model "existence"</param>
		/// <param name="modellProductCodeVerbose">Model "productCodeVerbose"</param>
		/// <param name="mlfbPool">MLFB pool characters</param>
		/// <param name="mlfbPoolTotal">MLFB pool characters is total full</param>
		/// <param name="mlfbPositionTotal">Current permutation index per MLFB position</param>
		/// <param name="position">MLFB position to permute</param>
		/// <param name="constOptionSet">Option string appended to each MLFB</param>
		/// <param name="allowedExistence">Largest existence code value for a product to be allowed</param>
		private static void permutation(Modell modellExistence, Modell modellProductCodeVerbose,
			char[][] mlfbPool, bool[][] mlfbPoolTotal, int[] mlfbPositionTotal, int position, string constOptionSet,
			long allowedExistence)
		{
			// Positions below the array length still need a character, so each pool index is tried
			// in turn and the method recurses; reaching the length means mlfbPositionTotal holds
			// one complete combination. Pools [A,B] and [1,2] yield A1, A2, B1 and B2 in that
			// order.
			if (position < mlfbPositionTotal.Length)
			{
				// The index is reset on entry because one array is shared by all recursion levels
				// and by later calls, and it holds the pool length when the loop ends. An empty
				// pool lets the loop run zero times, so no combination through it is asked and
				// nothing is marked.
				mlfbPositionTotal[position] = 0;
				// All possibilities for this position
				while (mlfbPositionTotal[position] < mlfbPool[position].Length)
				{
					permutation(modellExistence, modellProductCodeVerbose, mlfbPool, mlfbPoolTotal, mlfbPositionTotal, position + 1, constOptionSet,
						allowedExistence);
					mlfbPositionTotal[position]++;
				} // All possibilities for this position
			}
			else
			{
				// If mlfb permutation is checked against all mlfb means already existing, skip
				bool checkedAll = true;
				// A query can only add marks, so a combination whose characters are all marked
				// already cannot change the result and is skipped. After A1 exists, A2 is still
				// asked because 2 is unmarked.
				for (int i = 0; i < mlfbPositionTotal.Length; i++)
				{
					if (mlfbPoolTotal[i][mlfbPositionTotal[i]] == false)
					{
						checkedAll = false;
					}
				}
				if (checkedAll)
				{
					return;
				}
				// Prepare new mlfb to ask
				string[] variantAffecting = null;
				char[] mlfb = new char[mlfbPositionTotal.Length];
				for (int i = 0; i < mlfbPositionTotal.Length; i++)
				{
					mlfb[i] = mlfbPool[i][mlfbPositionTotal[i]];
				}
				// Ask
				string existence;
				// Any failure in preprocessing or lookup is swallowed, and the combination counts
				// as no product.
				try
				{
					// 1. vorbehandeln
					string[] mlfbRepresentation = MlfbVorbehandlung2.vorbehandlungServerPerform(
						new string(mlfb) + constOptionSet,
						null, null, null, modellProductCodeVerbose, variantAffecting);
					// Only the first representation returned by the preprocessing is looked up.
					existence = modellExistence.getWert(mlfbRepresentation[0]);
				}
				catch (Exception)
				{
					return;
				}
				// Only existence values from 1 to allowedExistence count as a product: with
				// allowedExistence 2, values 1 and 2 mark the combination, while 0 and 3 do not.
				if (Convert.ToInt64(existence) > 0 && Convert.ToInt64(existence) <= allowedExistence)
				{
					// Each chosen character is flagged in its position's array, which the caller
					// reads to build the filtered pattern.
					for (int i = 0; i < mlfbPositionTotal.Length; i++)
					{
						mlfbPoolTotal[i][mlfbPositionTotal[i]] = true;
					}
				}
			} // If not everything is checked
			return;
		}

		/// <summary>
		/// Calculates all possible mlfb permutations of a partly set mlfb.
		/// Second step: Checks if permutations produce a product.
		/// </summary>
		/// <param name="preparedMuster">Prepared MLFB pueie+pool<br/>
		/// Examples: "6SL3210#-1TE23#-1*##", "6SL3210#-1TE[2,3]#-1A##"</param>
		/// <param name="modellfabrik">Modell Factory</param>
		/// <param name="maxTries">Crash after maximum request number</param>
		/// <param name="debugstuff">Debug options</param>
		/// <param name="allowedExistence">Largest existence code value for a product to be allowed</param>
		/// <returns>Filtered MLFB pattern of the possible products</returns>
		public static string possibilities(string preparedMuster, Modellfabrik modellfabrik, long maxTries,
			BfpfDebugStuff debugstuff, long allowedExistence)
		{
			// Interface to logic
			Modell modellExistence;
			Modell modellProductCodeVerbose;
			string productRange;
			int modellInfoMlfbLength;
			try
			{
				// existence is required. productCodeVerbose is optional and becomes null when its
				// load fails with ErrorType 1 or 11.
				modellExistence = modellfabrik.get("existence");
				try
				{
					modellProductCodeVerbose = modellfabrik.get("productCodeVerbose");
				}
				catch (UnladbarException ex)
				{
					if (ex.ErrorType == 1 || ex.ErrorType == 11)
					{
						modellProductCodeVerbose = null;
					}
					else
					{
						// Rethrown to the outer handler, which maps it to UNLOADABLE.
						throw ex;
					}
				}
				// Both lookups are keyed by the raw pattern. Spaces and dashes are removed from
				// the range so that its tab-separated fields hold only brackets and characters.
				productRange = modellfabrik.get("sizer/productRangeMlfwConfigEngine").getWert(preparedMuster).Replace(" ", "").Replace("-", "");
				modellInfoMlfbLength = int.Parse(modellfabrik.get("mlfbLength").getWert(preparedMuster));
			}
			catch (UnladbarException)
			{
				throw new BfpfException(BfpfError.UNLOADABLE);
			}
			catch (NichtDefiniertException)
			{
				throw new BfpfException(BfpfError.UNSUPPORTED);
			}
			catch (MehrfachDefiniertException)
			{
				throw new BfpfException(BfpfError.LOGICERROR);
			}
			catch (AllgemeineException)
			{
				throw new BfpfException(BfpfError.LOGICERROR);
			}
			catch (Exception)
			{
				throw new BfpfException(BfpfError.UNKNOWN);
			}
			// Muster
			string[] mlfbSplit = productRange.Trim().Split('\t');
			// Removing '[' and splitting on ']' turns "[AB][12]" into "AB", "12" and a trailing
			// empty string, one entry per position.
			string[] supportedPosSplit = mlfbSplit[0].Replace("[", "").Split(']');
			string[] mlfbAllArray = new string[16];
			// mlfbAllArray always has 16 entries, so the check below raises RANGEERROR for any
			// mlfbLength other than 16.
			System.Array.Copy(supportedPosSplit, mlfbAllArray, 16);
			if (mlfbAllArray.Length != modellInfoMlfbLength)
			{
				throw new BfpfException(BfpfError.RANGEERROR);
			}
			// Options
			string[] optionsSetAll = null;
			Dictionary<string, string> optionsSetDict = new Dictionary<string, string>();
			if (mlfbSplit.Length > 1)
			{
				// The options are split into tokens that start with '+' or '~'. The dictionary
				// serves as a set for the membership tests below.
				optionsSetAll = ReplaceFirst(mlfbSplit[1].Replace("+", "#+").Replace("~", "#~"), "#", "").Split('#');
				foreach (string str in optionsSetAll)
				{
					optionsSetDict[str] = str;
				}
			}
			string[] optionsPoolAll = null;
			Dictionary<string, string> optionsPoolDict = new Dictionary<string, string>();
			if (mlfbSplit.Length > 2)
			{
				optionsPoolAll = ReplaceFirst(mlfbSplit[2].Replace("+", "#+").Replace("~", "#~"), "#", "").Split('#');
				foreach (string str in optionsPoolAll)
				{
					optionsPoolDict[str] = str;
				}
			}
			// Add additional possible options
			bool addPlus = false;
			bool addHash = false;
			// Should the set options +/~ (at end of string) be added to pool options at the end of string
			if (preparedMuster.EndsWith("+~", StringComparison.Ordinal))
			{
				addPlus = true;
				addHash = true;
				preparedMuster = preparedMuster.Substring(0, preparedMuster.Length - 2);
			}
			else if (preparedMuster.EndsWith("+", StringComparison.Ordinal))
			{
				addPlus = true;
				preparedMuster = preparedMuster.Substring(0, preparedMuster.Length - 1);
			}
			else if (preparedMuster.EndsWith("~", StringComparison.Ordinal))
			{
				addHash = true;
				preparedMuster = preparedMuster.Substring(0, preparedMuster.Length - 1);
			}
			// Permute mlfb
			int mlfbPositionCounter = 0;
			int mlfbForwardCounter = 0;
			bool mlfbParCompleted = true;
			bool mlfbOutPar = false;
			// optionParCompleted is true while inside a bracket group of one position.
			// mlfbImpossibleAll flags positions given as one bare character, which the result
			// writes without brackets.
			bool optionParCompleted = false;
			List<List<char>> mlfbPoolList = new List<List<char>>();
			StringBuilder mlfbSetOptionsBuilder = new StringBuilder();
			StringBuilder mlfbPoolOptionsBuilder = new StringBuilder();
			bool[] mlfbImpossibleAll = new bool[modellInfoMlfbLength];
			while (mlfbForwardCounter < preparedMuster.Length)
			{
				char muster = preparedMuster[mlfbForwardCounter];
				if (muster == '+' || muster == '~')
				{
					mlfbParCompleted = false;
				}
				else
				{
					char nextmuster;
					try
					{
						// At the last character there is no next one, so '!' is used, which
						// matches neither '+' nor '~'.
						nextmuster = preparedMuster[mlfbForwardCounter + 1];
					}
					catch (IndexOutOfRangeException)
					{
						nextmuster = '!';
					}
					if (muster == '[')
					{
						// A '[' directly followed by '+' or '~' opens the pool option group, so
						// the '[' is skipped and position parsing ends.
						if (nextmuster == '+' || nextmuster == '~')
						{
							mlfbParCompleted = false;
							mlfbOutPar = true;
							mlfbForwardCounter++;
							continue;
						}
					}
				}
				if (mlfbParCompleted)
				{
					// Another position character after all mlfbLength positions are filled means
					// the pattern is too long.
					if (mlfbPositionCounter >= modellInfoMlfbLength)
					{
						throw new BfpfException(BfpfError.MLFB_TOO_LONG);
					}
					List<char> mlfbPoolActual;
					try
					{
						// A position's pool is created the first time the position is reached, and
						// the same list is extended afterwards.
						mlfbPoolActual = mlfbPoolList[mlfbPositionCounter];
					}
					catch (ArgumentOutOfRangeException)
					{
						mlfbPoolActual = new List<char>();
						mlfbPoolList.Add(mlfbPoolActual);
					}
					// '[' opens a group of alternative characters for the current position; ']'
					// closes it and moves to the next position.
					if (muster == '[')
					{
						optionParCompleted = true;
						mlfbForwardCounter++;
					}
					else if (muster == ']')
					{
						optionParCompleted = false;
						mlfbPositionCounter++;
						mlfbForwardCounter++;
					}
					else if (muster == ',')
					{
						// A bare ',' accepts every allowed character at this position, but inside
						// a group it is an error.
						if (optionParCompleted)
						{
							throw new BfpfException(BfpfError.MLFB_COMMA_PAR, BfpfError.Excerpt(preparedMuster, mlfbForwardCounter));
						}
						foreach (char allpossiblecharacter in mlfbAllArray[mlfbPositionCounter].ToCharArray())
						{
							mlfbPoolActual.Add(allpossiblecharacter);
						}
						mlfbPositionCounter++;
						mlfbForwardCounter++;
					}
					else
					{
						// A character listed twice in a group is added only once.
						bool alreadyInPool = false;
						foreach (char mlfbActual in mlfbPoolActual)
						{
							if (muster == mlfbActual)
							{
								alreadyInPool = true;
								break;
							}
						}
						if (alreadyInPool)
						{
							// Character is already in the pool of this position
							mlfbForwardCounter++;
							continue;
						}
						bool possible = false;
						foreach (char allpossiblecharacter in mlfbAllArray[mlfbPositionCounter].ToCharArray())
						{
							if (muster == allpossiblecharacter)
							{
								possible = true;
							}
						}
						// A character not allowed at this position is dropped without error,
						// although a bare one still uses up its position.
						if (possible)
						{
							mlfbPoolActual.Add(muster);
						}
						mlfbForwardCounter++;
						// Outside a group a single character fixes its position: it is flagged and
						// the position advances. With "[AB],X", position 0 gets A and B, position
						// 1 every allowed character, and position 2 gets X if X is allowed there.
						if (!optionParCompleted)
						{
							mlfbImpossibleAll[mlfbPositionCounter] = true;
							mlfbPositionCounter++;
						}
					}
				}
				else if (mlfbOutPar)
				{
					if (muster == ',')
					{
						throw new BfpfException(BfpfError.OPTION_COMMA, BfpfError.Excerpt(preparedMuster, mlfbForwardCounter));
					}
					// ']' ends the whole parse, so anything after the pool option group is
					// ignored.
					if (muster == ']')
					{
						break;
					}
					mlfbPoolOptionsBuilder.Append(muster);
					mlfbForwardCounter++;
				}
				else
				{
					if (muster == ',')
					{
						throw new BfpfException(BfpfError.OPTION_COMMA, BfpfError.Excerpt(preparedMuster, mlfbForwardCounter));
					}
					// A '[' after set options opens the pool option group.
					if (muster == '[')
					{
						mlfbOutPar = true;
					}
					else
					{
						mlfbSetOptionsBuilder.Append(muster);
					}
					mlfbForwardCounter++;
				}
			} // Permute mlfb
			string mlfbOptionsSetStr = mlfbSetOptionsBuilder.ToString();
			string mlfbOptionsPoolStr = mlfbPoolOptionsBuilder.ToString();
			string[] mlfbOptionsSetAll;
			// Mlfb set option string is empty
			if (mlfbOptionsSetStr.Length == 0)
			{
				mlfbOptionsSetAll = new string[0];
			}
			else
			{
				// Single options
				mlfbOptionsSetAll = ReplaceFirst(mlfbOptionsSetStr.Replace("+", "#+").Replace("~", "#~"), "#", "").Split('#');
				// Sanity
				foreach (string one in mlfbOptionsSetAll)
				{
					string value;
					optionsSetDict.TryGetValue(one, out value);
					string small;
					optionsPoolDict.TryGetValue(one, out small);
					if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(small))
					{
						throw new BfpfException(BfpfError.UNKNOWN_SET_OPTION, one);
					}
				}
			} // Mlfb set option string is empty
			// Mlfb pool option string is empty
			if (mlfbOptionsPoolStr.Length != 0)
			{
				string[] optionsPoolStr = ReplaceFirst(mlfbOptionsPoolStr.Replace("+", "#+").Replace("~", "#~"), "#", "").Split('#');
				foreach (string one in optionsPoolStr)
				{
					string value;
					optionsSetDict.TryGetValue(one, out value);
					string small;
					optionsPoolDict.TryGetValue(one, out small);
					if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(small))
					{
						throw new BfpfException(BfpfError.UNKNOWN_POOL_OPTION, one);
					}
				}
			} // Mlfb pool option string is empty
			/*
			 * ADD OPTIONS
			 */
			if (addPlus | addHash)
			{
				// The new pool option string is built only from the range lists and replaces any
				// pool options parsed from the pattern. Contains is a substring test against the
				// whole set option string.
				List<string> mlfbOptionsAdd = new List<string>();
				// Add +
				if (addPlus)
				{
					if (optionsSetAll != null)
					{
						foreach (string one in optionsSetAll)
						{
							if (!mlfbOptionsSetStr.Contains(one) && one.StartsWith("+", StringComparison.Ordinal))
							{
								mlfbOptionsAdd.Add(one);
							}
						}
					}
					if (optionsPoolAll != null)
					{
						foreach (string one in optionsPoolAll)
						{
							if (!mlfbOptionsSetStr.Contains(one) && one.StartsWith("+", StringComparison.Ordinal))
							{
								mlfbOptionsAdd.Add(one);
							}
						}
					}
				}
				// Add ~
				if (addHash)
				{
					if (optionsSetAll != null)
					{
						foreach (string one in optionsSetAll)
						{
							if (!mlfbOptionsSetStr.Contains(one) && one.StartsWith("~", StringComparison.Ordinal))
							{
								mlfbOptionsAdd.Add(one);
							}
						}
					}
					if (optionsPoolAll != null)
					{
						foreach (string one in optionsPoolAll)
						{
							if (!mlfbOptionsSetStr.Contains(one) && one.StartsWith("~", StringComparison.Ordinal))
							{
								mlfbOptionsAdd.Add(one);
							}
						}
					}
				}
				if (mlfbOptionsAdd.Count > 1)
				{
					// Sorting keeps the option order fixed, so the same options always produce the
					// same string.
					mlfbOptionsAdd.Sort();
				}
				mlfbPoolOptionsBuilder = new StringBuilder();
				foreach (string one in mlfbOptionsAdd)
				{
					mlfbPoolOptionsBuilder.Append(one);
				}
				mlfbOptionsPoolStr = mlfbPoolOptionsBuilder.ToString();
			} // ADD OPTIONS
			// Fill empty mlfb position
			for (int i = mlfbPoolList.Count; i < modellInfoMlfbLength; i++)
			{
				List<char> mlfbPoolActual = new List<char>();
				mlfbPoolList.Add(mlfbPoolActual);
				foreach (char allpossiblecharacter in mlfbAllArray[i].ToCharArray())
				{
					mlfbPoolActual.Add(allpossiblecharacter);
				}
			} // Fill empty mlfb position
			// Prepare permutation
			char[][] mlfbPool = new char[modellInfoMlfbLength][];
			bool[][] mlfbPoolTotal = new bool[modellInfoMlfbLength][];
			for (int i = 0; i < modellInfoMlfbLength; i++)
			{
				List<char> mlfbPoolActual = mlfbPoolList[i];
				// Sorting puts each position's characters in order in the result. mlfbPoolTotal is
				// a parallel array of flags, all false at first, that permutation fills.
				mlfbPoolActual.Sort();
				mlfbPool[i] = new char[mlfbPoolActual.Count];
				for (int j = 0; j < mlfbPoolActual.Count; j++)
				{
					mlfbPool[i][j] = mlfbPoolActual[j];
				}
				mlfbPoolTotal[i] = new bool[mlfbPoolActual.Count];
			}
			// Debug output
			if (debugstuff.debuglevel >= BfpfDebugStuff.ALL)
			{
				Console.Write("MLFB-Pool:   ");
				for (int i = 0; i < mlfbPool.Length; i++)
				{
					Console.Write("[");
					foreach (char c in mlfbPool[i])
					{
						Console.Write(c);
					}
					Console.Write("]");
				}
				Console.WriteLine();
				Console.WriteLine("O/PO-Set:    " + mlfbOptionsSetStr);
				Console.WriteLine("O/PO-Pool:   " + mlfbOptionsPoolStr);
			}
			// Count tries
			long tries = 1;
			for (int i = 0; i < modellInfoMlfbLength; i++)
			{
				tries *= mlfbPool[i].Length;
			}
			int[] mlfbPermutationPositions = new int[modellInfoMlfbLength];
			string constOptionsPoolStr = "";
			// No pool options in mlfb
			if (mlfbOptionsPoolStr.Length == 0)
			{
				// Brute force
				if (debugstuff.debuglevel >= BfpfDebugStuff.LITTLE && debugstuff.debuglevel < BfpfDebugStuff.MORE)
				{
					Console.WriteLine("Tries:       " + tries);
				}
				else if (debugstuff.debuglevel >= BfpfDebugStuff.MORE)
				{
					Console.WriteLine("Tries:       " + tries + " (" + tries + " tries/thread)");
				}
				debugstuff.tries = tries;
				// The limit is checked before searching, so an oversized search raises DELAYERROR
				// without any query.
				if (tries > maxTries)
				{
					throw new BfpfException(BfpfError.DELAYERROR);
				}
				permutation(modellExistence, modellProductCodeVerbose, mlfbPool, mlfbPoolTotal, mlfbPermutationPositions, 0,
					mlfbOptionsSetStr, allowedExistence);
			} // No pool options in mlfb
			else
			{
				// Search for pool optionstring characters that break down a product
				string[] optionsPoolStr = ReplaceFirst(mlfbOptionsPoolStr.Replace("+", "#+").Replace("~", "#~"), "#", "").Split('#');

				// Options known from the pool list are accepted at once. Options known only as set
				// options must be probed to see whether they yield any product.
				bool[] optionsPoolCompleted = new bool[optionsPoolStr.Length];
				int optionsPoolCompletedCount = 0;
				for (int i = 0; i < optionsPoolStr.Length; i++)
				{
					string optionSmall;
					optionsPoolDict.TryGetValue(optionsPoolStr[i], out optionSmall);
					string option;
					optionsSetDict.TryGetValue(optionsPoolStr[i], out option);
					// Found small stuff
					if (!string.IsNullOrEmpty(optionSmall))
					{
						optionsPoolCompleted[i] = true;
						optionsPoolCompletedCount++;
					}
					else if (string.IsNullOrEmpty(option))
					{
						throw new BfpfException(BfpfError.UNKNOWN_POOL_OPTION, optionsPoolStr[i]);
					}
				}
				// Debug output
				if (debugstuff.debuglevel >= BfpfDebugStuff.ALL)
				{
					Console.Write("O/PO-Pool!!: ");
					for (int i = 0; i < optionsPoolStr.Length; i++)
					{
						if (!optionsPoolCompleted[i])
						{
							Console.Write(optionsPoolStr[i]);
						}
					}
					Console.WriteLine();
				}
				// Calc new tries
				int triesModifier = optionsPoolStr.Length + 1 - optionsPoolCompletedCount;
				tries *= triesModifier;
				// Brute force
				if (debugstuff.debuglevel >= BfpfDebugStuff.LITTLE && debugstuff.debuglevel < BfpfDebugStuff.MORE)
				{
					Console.WriteLine("Tries:       " + tries);
				}
				else if (debugstuff.debuglevel >= BfpfDebugStuff.MORE)
				{
					Console.WriteLine("Tries:       " + tries + " (" + tries + " tries/thread)");
				}
				debugstuff.tries = tries;
				if (tries > maxTries)
				{
					throw new BfpfException(BfpfError.DELAYERROR);
				}
				// The base run uses only the set options.
				permutation(modellExistence, modellProductCodeVerbose, mlfbPool, mlfbPoolTotal, mlfbPermutationPositions, 0,
					mlfbOptionsSetStr, allowedExistence);
				// Search for pool optionstring characters that break down a product,
				// but are neccessary in an option context
				for (int i = 0; i < optionsPoolStr.Length; i++)
				{
					if (!optionsPoolCompleted[i])
					{
						// Each remaining option gets fresh flags, so combinations the base run
						// already marked are asked again with this option added to the sorted set
						// options.
						bool[][] mlfbPoolTotal2 = new bool[modellInfoMlfbLength][];
						for (int j = 0; j < modellInfoMlfbLength; j++)
						{
							mlfbPoolTotal2[j] = new bool[mlfbPoolTotal[j].Length];
						}
						List<string> optionsSmalllist = new List<string>();
						for (int j = 0; j < mlfbOptionsSetAll.Length; j++)
						{
							optionsSmalllist.Add(mlfbOptionsSetAll[j]);
						}
						optionsSmalllist.Add(optionsPoolStr[i]);
						optionsSmalllist.Sort();
						StringBuilder optionsSmallsb = new StringBuilder();
						foreach (string one in optionsSmalllist)
						{
							optionsSmallsb.Append(one);
						}
						permutation(modellExistence, modellProductCodeVerbose, mlfbPool, mlfbPoolTotal2, mlfbPermutationPositions, 0,
							optionsSmallsb.ToString(), allowedExistence);
						// If a new option breaks down a product, update mlfbPoolTotal (OR with first result)
						for (int j = 0; j < modellInfoMlfbLength; j++)
						{
							for (int k = 0; k < mlfbPoolTotal[j].Length; k++)
							{
								if (mlfbPoolTotal2[j][k])
								{
									mlfbPoolTotal[j][k] = true;
									optionsPoolCompleted[i] = true;
								}
							}
						}
					}
				}
				// Construct options string
				foreach (bool one in optionsPoolCompleted)
				{
					if (one)
					{
						StringBuilder optionPoolCompletednsb = new StringBuilder("[");
						for (int i = 0; i < optionsPoolStr.Length; i++)
						{
							if (optionsPoolCompleted[i])
							{
								optionPoolCompletednsb.Append(optionsPoolStr[i]);
							}
						}
						optionPoolCompletednsb.Append("]");
						constOptionsPoolStr = optionPoolCompletednsb.ToString();
						break;
					}
				}
			} // Pool options in mlfb
			  // Filtered mlfb pool, mlfb_temp = mlfb_final
			StringBuilder sb_mlfb_temp = new StringBuilder();
			// Free positions are written as a group of their marked characters, so pool [A,B] with
			// only A marked gives "[A]". A fixed position writes its character bare once it has
			// been marked.
			for (int i = 0; i < modellInfoMlfbLength; i++)
			{
				if (!mlfbImpossibleAll[i])
				{
					sb_mlfb_temp.Append("[");
				}
				for (int j = 0; j < mlfbPool[i].Length; j++)
				{
					if (mlfbPoolTotal[i][j])
					{
						sb_mlfb_temp.Append(mlfbPool[i][j]);
					}
				}
				if (!mlfbImpossibleAll[i])
				{
					sb_mlfb_temp.Append("]");
				}
			}
			sb_mlfb_temp.Append(mlfbOptionsSetStr);
			sb_mlfb_temp.Append(constOptionsPoolStr);
			string mlfb_temp = sb_mlfb_temp.ToString();
			// Check if there are products
			if (mlfb_temp.Contains("[]") || mlfb_temp.StartsWith("[", StringComparison.Ordinal) || mlfb_temp.StartsWith("+", StringComparison.Ordinal))
			{
				throw new BfpfException(BfpfError.NOPRODUCT);
			}
			// Found
			return mlfb_temp;
		}
	}
}
