namespace  com.siemens.mlfw.bfpf
{
	
	
/*
 * Created on 01.12.2006
 *
 */
	
	
/**
 * Prepares and interpretes the bfpf request. Wildcards for brute force preparation and options will be converted
 * Wildcards: "?" -> ","
 */
	public class  BfpfPreparation
	{
		
		/*
		* takes the request and converts it into a request,
		* that can be processed by the brute force algorithm
		*
		* @param rohmuster the request
		* @return the request which can be processed by the brute force algorithm
		* @throws BfpfException if any error occurs, while preparing
		*
		*/
		public static  string  requestPreparation(string  rohMuster)
		{
			// Spaces and dashes are dropped and "?" becomes ",", so "1LM1222-3AB73-?AA0" reaches
			// the parser as "1LM12223AB73,AA0". A null request throws here, before any validation.
			string  work_request = rohMuster.Replace(" ", "").Replace("-", "").Replace("?", ",");
			//option-wildcard is temporarily represented by #
			if (rohMuster.Contains("#"))
			{
				// "#" and "!" are rejected on the raw request because later steps use "#" as a
				// split marker; a "#" in the input would create bogus parts.
				throw new BfpfException(BfpfError.INVALID_CHAR, "#");
			}
			//temporary not-manaation-symbol is !
			if (rohMuster.Contains("!"))
			{
				throw new BfpfException(BfpfError.INVALID_CHAR, "!");
			}
			System.Text.StringBuilder upper_request = new System.Text.StringBuilder();
			bool uppercase = true;
			// Characters from "~" up to the next "+" keep their case, so excluded-option text like
			// "~igel" stays lower case while the order code and "+" options are upper-cased.
			for (int i = 0; i < work_request.ToCharArray().Length; i++)
			{
				if (work_request.ToCharArray()[i] == '~')
				{
					uppercase = false;
				}
				else if (work_request.ToCharArray()[i] == '+')
				{
					uppercase = true;
				}
				if (uppercase)
				{
					upper_request.Append(char.ToUpper(work_request.ToCharArray()[i]));
				}
				else
				{
					upper_request.Append(work_request.ToCharArray()[i]);
				}
			}
			string  request = upper_request.ToString();
			//must be true at the start, otherwise no parenthesis mustn't be used at the start
			bool mlfb = true;
			//must be true at the start, otherwise no parenthesis mustn't be used at the start
			bool csr = true;
			System.Text.StringBuilder MLFB = new System.Text.StringBuilder();
			System.Text.StringBuilder CSR = new System.Text.StringBuilder();
			System.Text.StringBuilder Options = new System.Text.StringBuilder();
			// A single trailing "[" is dropped, so "...[+A25][" is parsed like "...[+A25]".
			if (request.EndsWith("[", System.StringComparison.Ordinal))
			{
				request = request.Substring(0, (request.Length - 1) - (0));
			}
			/***
			* iterates through all chars in the request
			* if the cr option part starts, it starts writing into the option part
			* if the mlfb part hasn't finished, it writes to the mlfb stringbuilder
			* if the mlfb part has finished and the csr part starts, it writes chars into the kom stringbuilder
			* if the csr part has finished, it writes chars into the rest stringbuilder
			*/
			char[] charArray = request.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				if (mlfb)
				{
					// The first "+" or "~" outside brackets ends the order-code part; that
					// character and everything up to the next "[" go to CSR.
					if (charArray[i] == '+' || charArray[i] == '~')
					{
						mlfb = false;
						CSR.Append(charArray[i]);
					}
					else
					{
						if (charArray[i] == '[')
						{
							// A "[" directly followed by "+" or "~" opens the options block rather
							// than a position range. A "[" as the very last character would read
							// past the end, which is prevented only by the trailing-"[" trim
							// above.
							if (charArray[i + 1] == '+' || charArray[i + 1] == '~')
							{
								mlfb = false;
								csr = false;
								continue;
							}
						}
						MLFB.Append(charArray[i]);
					}
				}
				else if (csr)
				{
					if (charArray[i] == '[')
					{
						csr = false;
					}
					else
					{
						CSR.Append(charArray[i]);
					}
				}
				else if (!csr)
				{
					// Bracketed option blocks cannot nest; a second "[" before "]" is rejected.
					if (charArray[i] == '[')
					{
						throw new BfpfException(BfpfError.INVALID_PAR, "Right parenthesis is missing");
					}
					else if (charArray[i] == ']')
					{
						// After "]" the parser returns to CSR mode, so text between two option
						// blocks is added to the main options, not to the pool.
						csr = true;
					}
					else
					{
						Options.Append(charArray[i]);
					}
				}
			}
			/***
			* iterates through the mlfb-stringbuilder
			* if the left parenthesis appears remember it and towards the right,
			* if the right parenthesis ]
			* checks that digits and characters are not mixed inside the parenthesis
			*/
			bool parenthesis = false;
			bool digit = false;
			bool character = false;
			charArray = MLFB.ToString().ToCharArray();
			foreach (var t in charArray)
			{
				if (t == '[')
				{
					if (parenthesis)
					{
						throw new BfpfException(BfpfError.INVALID_PAR, "Right parenthesis is missing");
					}
					parenthesis = true;
				}
				else if (t == ']')
				{
					if (!parenthesis)
					{
						throw new BfpfException(BfpfError.INVALID_PAR, "Left parenthesis is missing");
					}
					parenthesis = false;
					digit = false;
					character = false;
				}
				//not a digit and not a character and inside [ ]
				if (parenthesis && !digit && !character)
				{
					if (t >= '0' && t <= '9')
					{
						digit = true;
					}
					else if (t >= 'A' && t <= 'Z')
					{
						character = true;
					}
				}
				else
				{
					//if a digit or something else was found before and another character arrives
					if (digit && t >= 'A' && t <= 'Z')
					{
						throw new BfpfException(BfpfError.RANGEERROR, "Numbers and Characters in MLFB position mixed");
					}
					else if (character && t >= '0' && t <= '9')
					{
						throw new BfpfException(BfpfError.RANGEERROR, "Numbers and Characters in MLFB position mixed");
					}
				}
			}
			// An unclosed position range at the end of the order code is closed automatically
			// rather than rejected.
			if (parenthesis)
			{
				MLFB.Append("]");
			}
			charArray = CSR.ToString().ToCharArray();
			foreach (char c in charArray)
			{
				if (c == ']')
				{
					throw new BfpfException(BfpfError.INVALID_PAR, "Left parenthesis is missing");
				}
			}
			request = MLFB.ToString() + CSR.ToString();
			if (request.Contains("+++"))
			{
				throw new BfpfException(BfpfError.INVALID_SUB_STRING, "+++");
			}
			if (request.EndsWith("++", System.StringComparison.Ordinal))
			{
				throw new BfpfException(BfpfError.INVALID_SUB_STRING, "++");
			}
			if (request.Contains("~~~"))
			{
				throw new BfpfException(BfpfError.INVALID_SUB_STRING, "~~~");
			}
			if (request.EndsWith("~~", System.StringComparison.Ordinal))
			{
				throw new BfpfException(BfpfError.INVALID_SUB_STRING, "~~");
			}
			//tests whether "add anything" at the right request's end
			string  request_vorher = request;
			// "++" becomes "+" and "+~" becomes "~"; a shorter string afterwards, including a
			// dropped trailing "+", marks that a "+" must be appended to the result.
			request = request.Replace("++", "+").Replace("+~", "~");
			//if empty values must be added -> mark
			if (request.EndsWith("+", System.StringComparison.Ordinal))
			{
				request = request.Substring(0, (request.Length - 1) - (0));
			}
			//empty values must be added to the request
			bool empty_1_haengen = false;
			//check if request was really changed
			if (request_vorher.Length != request.Length)
			{
				empty_1_haengen = true;
			}
			string  vorher = request;
			// The same normalisation for "~"; here a length change requests a trailing "~".
			request = request.Replace("~~", "~").Replace("~+", "+");
			//if empty values must be added -> mark
			if (request.EndsWith("~", System.StringComparison.Ordinal))
			{
				request = request.Substring(0, (request.Length - 1) - (0));
			}
			bool empty_haengen = false;
			if (vorher.Length != request.Length)
			{
				empty_haengen = true;
			}
			//checks the three main parts of the request (MLFB, PO, CR)
			System.Text.StringBuilder mainPart = new System.Text.StringBuilder();
			System.Text.StringBuilder poPart = new System.Text.StringBuilder();
			bool poReached = false;
			charArray = request.ToCharArray();
			// Text after each "~" up to the next "+" forms the excluded-option part; everything
			// else stays in the main part.
			foreach (var t in charArray)
			{
				if (t == '~')
				{
					poReached = true;
				}
				if (t == '+')
				{
					poReached = false;
				}
				if (poReached)
				{
					poPart.Append(t);
				}
				else
				{
					mainPart.Append(t);
				}
			}
			string  poRequest = poPart.ToString();
			// Inserting "#" before each "+" and then splitting keeps the "+" on each option, so
			// "1LM1+K20+B20" gives ["1LM1", "+K20", "+B20"].
			string[] mainRequestArray = mainPart.ToString().Replace("+", "#+").Split('#');
			string sMainRequest;
			//exception if mlfb part is empty
			if (mainRequestArray[0].Contains("[]"))
			{
				throw new BfpfException(BfpfError.NOPRODUCT);
			}
			//'I', 'O' are invalid request parts
			if (mainRequestArray[0].Contains("I"))
			{
				throw new BfpfException(BfpfError.INVALID_CHAR, "I");
			}
			if (mainRequestArray[0].Contains("O"))
			{
				throw new BfpfException(BfpfError.INVALID_CHAR, "O");
			}
			//possible options must cover 4 Characters
			for (int i = 1; i < mainRequestArray.Length; i++)
			{
				// Every option, with its leading "+", must be four characters long, such as
				// "+K20".
				if (mainRequestArray[i].Length != 4)
				{
					throw new BfpfException(BfpfError.INVALID_OPTION_LENGTH, mainRequestArray[i]);
				}
			}
			foreach (char c in poRequest.ToCharArray())
			{
				// Excluded options accept only ASCII characters, because they were not
				// upper-cased.
				if (c > 127)
				{
					throw new BfpfException(BfpfError.INVALID_CHAR, c.ToString());
				}
			}
			//check for multiple options
			System.Collections.Generic.List<string> sortedChoice = new System.Collections.Generic.List<string>();
			for (int i = 1; i < mainRequestArray.Length; i++)
			{
				sortedChoice.Add(mainRequestArray[i]);
			}
			// Sorting brings duplicates next to each other and also fixes the order in which the
			// options are appended to the result.
			sortedChoice.Sort();
			for (int i = 1; i < sortedChoice.Count; i++)
			{
				if (sortedChoice[i - 1].Equals(sortedChoice[i]))
				{
					throw new BfpfException(BfpfError.MULTIPLE_OPTION, sortedChoice[i]);
				}
			}
			//check for multiple options
			System.Collections.Generic.List<string> sortedPoChoice = new System.Collections.Generic.List<string>();
			string[] poRequestArray = poRequest.ToString().Replace("~", "#~").Split('#');
			// Index 0 is the empty text before the first "~"; each real entry needs at least "~"
			// plus one character.
			for (int i = 1; i < poRequestArray.Length; i++)
			{
				if (poRequestArray[i].Length < 2)
				{
					throw new BfpfException(BfpfError.INVALID_OPTION_LENGTH, poRequestArray[i]);
				}
			}
			foreach (string requestArray in poRequestArray)
			{
				sortedPoChoice.Add(requestArray);
			}
			sortedPoChoice.Sort();
			for (int i = 1; i < sortedPoChoice.Count; i++)
			{
				if (sortedPoChoice[i - 1].Equals(sortedPoChoice[i]))
				{
					throw new BfpfException(BfpfError.MULTIPLE_OPTION, sortedPoChoice[i]);
				}
			}
			//endproduct to be processed
			System.Text.StringBuilder result_request = new System.Text.StringBuilder(mainRequestArray[0]);
			//add options
			foreach (string s in sortedChoice)
			{
				if (!s.Equals(""))
				{
					result_request.Append(s);
				}
			}
			//append po_result
			if (sortedPoChoice.Count > 1)
			{
				for (int i = 1; i < sortedPoChoice.Count; i++)
				{
					if (!sortedPoChoice[i].Equals(""))
					{
						result_request.Append(sortedPoChoice[i]);
					}
				}
			}
			//POOL preparaton
			//concat chunks from eintrag.cr to one string
			string vormerkung = Options.ToString();
			// Pool options go through the same "+" and "~" normalisation as the main request, and
			// set the same append flags.
			vormerkung = vormerkung.Replace("++", "+").Replace("+~", "~");
			if (vormerkung.EndsWith("+", System.StringComparison.Ordinal))
			{
				vormerkung = vormerkung.Substring(0, (vormerkung.Length - 1) - (0));
			}
			if (vormerkung.Length != Options.ToString().Length)
			{
				empty_1_haengen = true;
			}
			string before = vormerkung;
			vormerkung = vormerkung.Replace("~~", "~").Replace("~+", "+");
			if (vormerkung.EndsWith("~", System.StringComparison.Ordinal))
			{
				vormerkung = vormerkung.Substring(0, (vormerkung.Length - 1) - (0));
			}
			if (before.Length != vormerkung.Length)
			{
				empty_haengen = true;
			}
			sMainRequest = result_request.ToString();
			string[] poParts = vormerkung.Replace("+", "#+").Replace("~", "#~").Split('#');
			//Option contains an divider forbidden character
			foreach (string poOption in poParts)
			{
				// Commas mark wildcard positions, so pool options must not contain any.
				if (poOption.Contains(","))
				{
					throw new BfpfException(BfpfError.OPTION_COMMA, poOption);
				}
			}
			System.Collections.Generic.List<string> rest_shortlist = new System.Collections.Generic.List<string>();
			foreach (string poOption in poParts)
			{
				if (!poOption.Equals(""))
				{
					if (poOption.StartsWith("+", System.StringComparison.Ordinal))
					{
						if (poOption.Length != 4)
						{
							throw new BfpfException(BfpfError.INVALID_OPTION_LENGTH, poOption);
						}
						rest_shortlist.Add(poOption);
					}
					else if (!poOption.StartsWith("~", System.StringComparison.Ordinal))
					{
						throw new BfpfException(BfpfError.UNKNOWN_POOL_OPTION, poOption);
					}
				}
			}
			//check if duplicate options
			rest_shortlist.Sort();
			System.Text.StringBuilder rest_munch = new System.Text.StringBuilder();
			foreach (string s in rest_shortlist)
			{
				// A pool option may not also appear among the main options; because Contains is
				// used, a substring match also counts.
				if (sMainRequest.Contains(s))
				{
					throw new BfpfException(BfpfError.MULTIPLE_OPTION, s);
				}
				rest_munch.Append(s);
			}
			System.Collections.Generic.List<string> notinclude_shortlist = new System.Collections.Generic.List<string>();
			foreach (string poOption in poParts)
			{
				if (!poOption.Equals(""))
				{
					if (!poOption.StartsWith("+", System.StringComparison.Ordinal))
					{
						if (poOption.StartsWith("~", System.StringComparison.Ordinal))
						{
							if (poOption.Length == 1)
							{
								throw new BfpfException(BfpfError.INVALID_OPTION_LENGTH, poOption);
							}
							notinclude_shortlist.Add(poOption);
						}
						else
						{
							throw new BfpfException(BfpfError.UNKNOWN_POOL_OPTION, poOption);
						}
					}
				}
			}
			//check if duplicate options
			notinclude_shortlist.Sort();
			System.Text.StringBuilder notinclude_munch = new System.Text.StringBuilder();
			foreach (string s in notinclude_shortlist)
			{
				if (sMainRequest.Contains(s))
				{
					throw new BfpfException(BfpfError.MULTIPLE_OPTION, s);
				}
				notinclude_munch.Append(s);
			}
			//add pool options to final request
			if (rest_munch.Length > 0 || notinclude_munch.Length > 0)
			{
				result_request.Append("[");
				result_request.Append(rest_munch);
				result_request.Append(notinclude_munch);
				result_request.Append("]");
			}
			if (empty_1_haengen)
			{
				result_request.Append("+");
			}
			if (empty_haengen)
			{
				result_request.Append("~");
			}
			//plausi check for options
			//suche Z.b "1PH2[0-9],"
			string  check;
			// If the first four characters of the order code contain a wildcard or range, or the
			// code is shorter than four characters, any options at all are rejected.
			if (mainRequestArray[0].Length >= 4)
			{
				check = mainRequestArray[0].Substring(0, (4) - (0));
			}
			else
			{
				check = ",";
			}
			if (check.Contains(",") || check.Contains("["))
			{
				//falls eine option definiert wurde, aber nicht an die richtige Stelle gesetzt wurde
				if (result_request.Length != mainRequestArray[0].Length)
				{
					throw new BfpfException(BfpfError.OPTION_IMPOSSIBLE);
				}
			}
			return result_request.ToString();
		}
	}
} // Ende Package bfpf
