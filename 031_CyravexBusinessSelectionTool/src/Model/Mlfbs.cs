namespace Cyravex.Business.SelectionTool.Model
{
    using System.Collections.Generic;
    using System.Linq;

    using Business.SelectionTool.Services;

    using ServiceLocation;

    /// <summary>
    /// Holds all names of static mlfbs.
    /// </summary>
    public class Mlfbs
    {
        #region Public Fields

        /// <summary>
        /// Gets Key = infeed article, Value = corresponding non infeed article.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> MlfbMappingInfeedNoInfeed = new Dictionary<string, string>
                                                                                                       {
                                                                                                           {
                                                                                                               "6ES7193-6BP20-0DA0"
                                                                                                               , "6ES7193-6BP20-0BA0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6BP00-0DA0"
                                                                                                               , "6ES7193-6BP00-0BA0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6BP40-0DA1"
                                                                                                               , "6ES7193-6BP40-0BA1"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6BP00-0DA1"
                                                                                                               , "6ES7193-6BP00-0BA1"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6BP20-0DC0"
                                                                                                               , "6ES7193-6BP20-0BC1"
                                                                                                               },
                                                                                                           {
                                                                                                                               "3RK1908-0AP00-0DP0"
                                                                                                                               , "3RK1908-0AP00-0AP0"
                                                                                                                               },
                                                                                                           {
                                                                                                                               "3RK1908-0AP00-0FP0"
                                                                                                                               , "3RK1908-0AP00-0AP0"
                                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6BP00-0BU0"
                                                                                                               , "6ES7193-6BP00-0DU0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6BP00-2BU0"
                                                                                                               , "6ES7193-6BP00-2DU0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6UP00-0BP1"
                                                                                                               , "6ES7193-6UP00-0DP1"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6UP00-0BP2"
                                                                                                               , "6ES7193-6UP00-0DP2"
                                                                                                               },
                                                                                                           {
                                                                                                               "6AG1193-6BP00-7BA0"
                                                                                                               , "6AG1193-6BP00-7DA0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6AG2193-6BP00-4BA0"
                                                                                                               , "6AG2193-6BP00-4DA0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6AG1193-6BP20-7BA0"
                                                                                                               , "6AG1193-6BP20-7DA0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6AG2193-6BP20-4BA0"
                                                                                                               , "6AG2193-6BP20-4DA0"
                                                                                                               },
                                                                                                           {
                                                                                                               "6AG1193-6BP00-7BA1"
                                                                                                               , "6AG1193-6BP00-7DA1"
                                                                                                               },
                                                                                                           {
                                                                                                               "6AG1193-6BP40-7BA1"
                                                                                                               , "6AG1193-6BP40-7DA1"
                                                                                                               },
                                                                                                           {
                                                                                                               "6ES7193-6BP60-0BA0"
                                                                                                               , "6ES7193-6BP60-0DA0"
                                                                                                               }
                                                                                                       };

        /// <summary>
        /// Key is a failsafe motor starter base unit and Value is its partner. Both values also
        /// occur as keys in MlfbMappingInfeedNoInfeed, where they both map to "3RK1908-0AP00-0AP0".
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> MlfbMappingFailsafeMotorstarterBaseUnits =
            new Dictionary<string, string>
            {
                { "3RK1908-0AP00-0CP0", "3RK1908-0AP00-0DP0" }, { "3RK1908-0AP00-0EP0", "3RK1908-0AP00-0FP0" }
            };

        /// <summary>
        /// Gets Key = singleBU which have OrderQuantity = 10 and "..." = 1
        /// Value = singleBU which have OrderQuantity = 10 and "..." = 10 (the mlfb has the same number as the current value of OrderQuantity for the wished order amount)
        /// </summary>
        public static readonly IReadOnlyCollection<KeyValuePair<string, string>> MlfbMappingOptimizedOrderQuantityEt200Sp = new Dictionary<string, string> { { "6ES7131-6BF00-0AA0", "6ES7131-6BF00-2AA0" }, { "6ES7131-6BF00-0BA0", "6ES7131-6BF00-2BA0" }, { "6ES7131-6BH00-0BA0", "6ES7131-6BH00-2BA0" }, { "6ES7132-6BD20-0BA0", "6ES7132-6BD20-2BA0" }, { "6ES7132-6BF00-0BA0", "6ES7132-6BF00-2BA0" }, { "6ES7132-6BF00-0AA0", "6ES7132-6BF00-2AA0" }, { "6ES7132-6BH00-0BA0", "6ES7132-6BH00-2BA0" }, { "6ES7193-6BP00-0BA0", "6ES7193-6BP00-2BA0" }, { "6ES7193-6BP00-0DA0", "6ES7193-6BP00-2DA0" }, { "6ES7193-6BP20-0BA0", "6ES7193-6BP20-2BA0" }, { "6ES7193-6BP20-0DA0", "6ES7193-6BP20-2DA0" } };

        /// <summary>
        /// Key is the cable pre-assembled on one end, and Value is the same cable pre-assembled on
        /// both ends. See Et200Al.Accessories. Read by GetMappedEt200AlPreAssembledTwice.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> MlfbMappingPreAssembledTwice =
            new Dictionary<string, string>
                {
                        {
                            "6ES7194-2LH20-1AC0",
                            "6ES7194-2LH20-1AA0"
                        },
                        {
                            "6ES7194-2LH50-1AC0",
                            "6ES7194-2LH50-1AA0"
                        },
                        {
                            "6ES7194-2LN10-1AC0",
                            "6ES7194-2LN10-1AA0"
                        },
                        {
                            "6ES7194-2LH20-0AC0",
                            "6ES7194-2LH20-0AA0"
                        },
                        {
                            "6ES7194-2LH50-0AC0",
                            "6ES7194-2LH50-0AA0"
                        },
                        {
                            "6ES7194-2LN10-0AC0",
                            "6ES7194-2LN10-0AA0"
                        }
                };

        /// <summary>
        /// Gets Key = Original Articlenumber, Value = 3rd Party Aricle.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> MlfbMappingForeignProducts = new Dictionary<string, string> { { "020570-B", "ThirdPartyProduct_1" }, { "021620", "ThirdPartyProduct_2" }, { "1-STEP-DRIVE-5A-48V", "ThirdPartyProduct_3" } };
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Checks the specified MLFB.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <param name="mlfbContainsBlank">if set to <c>true</c> [MLFB contains blank].</param>
        /// <returns>Validity</returns>
        public static bool Check(string mlfb, bool mlfbContainsBlank = false)
        {
            // Accepted before any length or layout test, so a string with this prefix is valid
            // whatever follows it. A null argument throws here, and this overload of StartsWith
            // compares using the current culture.
            if (mlfb.StartsWith("A5E00"))
            {
                return true;
            }

            // This broader prefix also covers the line above, so any string starting with these
            // four characters passes without the positional checks.
            if (mlfb.StartsWith("A5E0"))
            {
                return true;
            }

            // Every positional test below reads at most index 8, so nine characters is the least
            // length that can be checked without an index exception.
            if (mlfb.Length < 9)
            {
                return false;
            }

            // Layout of the leading block: a digit, two non-digits, then a digit. For
            // "6ES7193-6BP20-0BA0" these are '6', 'E', 'S' and '7'.
            if (!char.IsNumber(mlfb[0]))
            {
                return false;
            }

            if (char.IsNumber(mlfb[1]))
            {
                return false;
            }

            if (char.IsNumber(mlfb[2]))
            {
                return false;
            }

            if (!char.IsNumber(mlfb[3]))
            {
                return false;
            }

            // There are two accepted layouts. With a blank, index 4 is whitespace, indexes 5 to 7
            // are digits and the dash sits at index 8, as in "6ES7 193-...". Without a blank,
            // indexes 4 to 6 are digits and the dash sits at index 7.
            if (mlfbContainsBlank)
            {
                if (!char.IsWhiteSpace(mlfb[4]))
                {
                    return false;
                }

                if (!char.IsNumber(mlfb[5]))
                {
                    return false;
                }

                if (!char.IsNumber(mlfb[6]))
                {
                    return false;
                }

                if (!char.IsNumber(mlfb[7]))
                {
                    return false;
                }

                if (mlfb[8] != '-')
                {
                    return false;
                }
            }
            else
            {
                if (!char.IsNumber(mlfb[4]))
                {
                    return false;
                }

                if (!char.IsNumber(mlfb[5]))
                {
                    return false;
                }

                if (!char.IsNumber(mlfb[6]))
                {
                    return false;
                }

                // For "6ES7193-6BP20-0BA0", indexes 4 to 6 are "193" and index 7 is '-'. Only the
                // first group is checked, so the rest of the string may take any form.
                if (mlfb[7] != '-')
                {
                    return false;
                }
            }

            // Reached only when every positional rule for the chosen layout has held.
            return true;
        }

        /// <summary>
        /// Formats the mlfb for TST if not formatted properly.
        /// </summary>
        /// <param name="unformattedMlfb">The mlfb.</param>
        /// <returns>The formatted MLFB or the unformatted if invalid</returns>
        public static string FormatMlfbForTst(string unformattedMlfb)
        {
            // Formatting is tried only on strings that fail Check. A string that already passes is
            // returned unchanged.
            if (!Check(unformattedMlfb))
            {
                // Insert throws ArgumentOutOfRangeException when the input is shorter than 7
                // characters. For a 15-character input such as "6ES71936BP200BA", this gives
                // "6ES7193-6BP200BA".
                string result = unformattedMlfb.Insert(7, "-"); // Format for MLFBs with 15 and Compact Plus 16 chars

                // For 16 characters, the first insert makes the length 17, and a second dash at
                // index 13 splits the middle block. For example, "6ES71936BP200BA0" becomes
                // "6ES7193-6BP200BA0" and then "6ES7193-6BP20-0BA0".
                if (unformattedMlfb.Length == 16)
                {
                    result = result.Insert(13, "-"); // Format for MLFBs with Compact Plus 16 chars
                }

                // The inserted dashes are kept only if the result now passes Check. Otherwise the
                // caller gets the input back untouched, never a half-formatted value.
                if (Check(result))
                {
                    return result;
                }
            }

            return unformattedMlfb;
        }

        /// <summary>
        /// Looks up both ways. A key returns its mapped value, and otherwise a matching value
        /// returns its key. With no match, FirstOrDefault yields a default KeyValuePair whose Key
        /// is null, so the method returns null. A null argument throws from ContainsKey. Two keys
        /// share the value "3RK1908-0AP00-0AP0", so a reverse lookup of that value returns only one
        /// of them.
        /// </summary>
        public static string GetMappedBaseUnitMlfbByInfeed(string mlfb)
        {
            // The forward lookup runs first, so an article that is both a key and some other
            // entry's value always resolves through its key.
            return MlfbMappingInfeedNoInfeed.ContainsKey(mlfb)
                 ? MlfbMappingInfeedNoInfeed[mlfb]
                 : MlfbMappingInfeedNoInfeed.FirstOrDefault(k => k.Value == mlfb).Key;
        }

        /// <summary>
        /// Returns the mapped ET 200 AL article with the full length (2m) for a given ET 200 AL article already attached to another ET 200 AL.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns>The mapped mlfb or null if there is no mapping for the given mlfb.</returns>
        public static string GetMappedEt200AlPreAssembledTwice(string mlfb)
        {
            // Keys are the cables pre-assembled on one end (…-1AC0 / …-0AC0), and values are the
            // matching two-ended cables (…-1AA0 / …-0AA0). For example, "6ES7194-2LH20-1AC0" gives
            // "6ES7194-2LH20-1AA0". A value passed in returns null because there is no reverse
            // lookup.
            return MlfbMappingPreAssembledTwice.ContainsKey(mlfb)
                       ? MlfbMappingPreAssembledTwice[mlfb]
                       : null;
        }

        /// <summary>
        /// Get Rack MLFBs for a given devicetype.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <param name="productService">The product service.</param>
        /// <returns>Raeck MLFBS or empty string if no racks are avialble.</returns>
        public static IEnumerable<string> GetRacksForDeviceType(string deviceType, IProductService productService)
        {
            // This is an iterator, so nothing here runs until the result is enumerated. For a null
            // or empty device type, an empty string is yielded first and the method then goes on
            // to query the product service with that same device type.
            if (string.IsNullOrEmpty(deviceType))
            {
                yield return string.Empty;
            }

            // The service is resolved from the locator only when the caller passes none. This
            // happens lazily at enumeration, so a missing registration surfaces then and not at
            // the call.
            if (productService == null)
            {
                productService = ServiceLocator.Current.GetInstance<IProductService>();
            }

            // Only articles whose type code is exactly "R" count as racks. ToList queries every
            // article type before the first rack is yielded.
            List<string> racks = productService.GetArticlesForDeviceType(deviceType)
                .Where(art => productService.GetArticleType(art) == "R")
                .ToList();

            // An empty string stands in for "no racks", so callers always receive at least one
            // element.
            if (!racks.Any())
            {
                yield return string.Empty;
            }

            foreach (string rack in racks)
            {
                yield return rack;
            }
        }

        /// <summary>
        /// Checks if a string is a valid MLFB.
        /// </summary>
        /// <param name="articleMlfb">Mlfb.</param>
        /// <returns>Returns true if the string is a valid MLFB.</returns>
        public static bool IsValidMlfb(string articleMlfb)
        {
            // A null argument throws here. Trimming and removing '-' and ':' lets
            // "6ES7193-6BP20-0BA0" and "6ES71936BP200BA0" be judged alike. For example,
            // "6ES7193-6BP20-0BA0" becomes "6ES71936BP200BA0", which has 16 characters.
            string trimmedMlfb = articleMlfb.Trim();
            trimmedMlfb = trimmedMlfb.Replace("-", string.Empty);
            trimmedMlfb = trimmedMlfb.Replace(":", string.Empty);

            // The positional test reads indexes 0 to 2, and seven characters is the least length
            // accepted here.
            if (trimmedMlfb.Length < 7)
            {
                return false;
            }

            // The pattern is rejected when the first character is a letter or the second or third
            // character is a digit. The listed prefixes are exempt. These prefix tests read the
            // untrimmed input, so leading whitespace defeats the exemption.
            if ((char.IsLetter(trimmedMlfb[0]) || char.IsNumber(trimmedMlfb[1]) || char.IsNumber(trimmedMlfb[2]))
                && !articleMlfb.StartsWith("A5E00") && !articleMlfb.StartsWith("A5E0")
                && !articleMlfb.StartsWith("A5E3012699")
                && !articleMlfb.StartsWith("ZNX"))
            {
                return false;
            }

            // This passes more loosely than Check. Only three positions are tested, and no dash is
            // required.
            return true;
        }
        #endregion

        /// <summary>
        /// Constants for all c-plugs.
        /// </summary>
        public struct Cplugs
        {
            /// <summary>
            /// Gets MLFBs without conformal coating.
            /// </summary>
            public static System.Collections.Generic.IReadOnlyList<string> WithoutConformalCoating = new System.Collections.Generic.List<string> { "6GK1900-0AQ00", "6GK1900-0AB10" };

            /// <summary>
            /// Gets MLFBs with conformal coating.
            /// </summary>
            public static System.Collections.Generic.IReadOnlyList<string> WithConformalCoating = new System.Collections.Generic.List<string> { "6GK1900-0AB00" };
        }

        /// <summary>
        /// Groups of ET 200M article numbers. The enumerable members are iterators, so they rebuild
        /// their sequence on every enumeration and keep the listed order.
        /// </summary>
        public struct Et200M
        {
            public static System.Collections.Generic.IEnumerable<string> InterfaceRedundanzBundles
            {
                get
                {
                    // Yields a single article.
                    yield return InterfaceModules.RedundanzBundle;
                }
            }

            public struct ActivBusModules
            {
                public const string ActivBusModuleForSvAndIm153 = "6ES7195-7HA00-0XA0";

                public const string ActivBusModuleFor2Modules40Mm = "6ES7195-7HB00-0XA0";

                public const string ActivBusModuleFor1Module80Mm = "6ES7195-7HC00-0XA0";

                public const string ActivBusModuleFor2Im1532Hf = "6ES7195-7HD10-0XA0";

                public const string SiplusBusmodulForSvAndIm153 = "6AG1195-7HA00-2XA0";

                public const string SiplusBusmodulFor2Modules40Mm = "6AG1195-7HB00-7XA0";

                public const string SiplusBusmodulFor1Module80Mm = "6AG1195-7HC00-2XA0";

                public const string SiplusBusmodulFor2Im = "6AG1195-7HD10-2XA0";

                public const string SiplusTrennbusmodulF = "6AG1195-7HG00-2XA0";

                public const string TrennbusmodulforTrennbaugruppe = "6ES7195-7HG00-0XA0";

                /// <summary>
                /// Lists every bus module constant above in declaration order, so a new constant
                /// has to be added here as well to be included.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetAllActivBusModules
                {
                    get
                    {
                        yield return ActivBusModuleForSvAndIm153;
                        yield return ActivBusModuleFor2Modules40Mm;
                        yield return ActivBusModuleFor1Module80Mm;
                        yield return ActivBusModuleFor2Im1532Hf;
                        yield return SiplusBusmodulForSvAndIm153;
                        yield return SiplusBusmodulFor2Modules40Mm;
                        yield return SiplusBusmodulFor1Module80Mm;
                        yield return SiplusBusmodulFor2Im;
                        yield return SiplusTrennbusmodulF;
                        yield return TrennbusmodulforTrennbaugruppe;
                    }
                }

                /// <summary>
                /// The subset of bus modules used with interface modules, standard and SIPLUS
                /// variants alike.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetBusModulesForIm
                {
                    get
                    {
                        yield return ActivBusModuleForSvAndIm153;
                        yield return SiplusBusmodulForSvAndIm153;
                        yield return ActivBusModuleFor2Im1532Hf;
                        yield return SiplusBusmodulFor2Im;
                    }
                }

                public static System.Collections.Generic.IEnumerable<string> GetBusUnitForSingle80MmModule
                {
                    get
                    {
                        yield return SiplusBusmodulFor1Module80Mm;
                        yield return ActivBusModuleFor1Module80Mm;
                    }
                }

                public static System.Collections.Generic.IEnumerable<string> GetBusUnitsForTwo40MmModules
                {
                    get
                    {
                        yield return SiplusBusmodulFor2Modules40Mm;
                        yield return ActivBusModuleFor2Modules40Mm;
                    }
                }
            }

            public struct SiwarexModules
            {
                public const string SiwarexFtcWeighingElectronic = "7MH4900-3AA01";

                public const string SiwarexWp231WeighingElectronic = "7MH4960-2AA01";

                public const string SiwarexUWaegeelektronik = "7MH4950-2AA01";

                public const string SiwarexFtaWeighing = "7MH4900-2AA01";

                public const string SiwarexCfTransmitter = "7MH4920-0AA01";

                public const string SiwarexCsWeighingElectronic = "7MH4910-0AA01";

                public const string SiwarexUWeighingSingleChannel = "7MH4950-1AA01";

                public const string SiwarexUWeighingDualChannel = "7MH4950-2AA01";

                /// <summary>
                /// Articles listed here are treated as incompatible with S7-1200. Callers test
                /// membership, so the order has no meaning.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetIncompatibleWithS71200
                {
                    get
                    {
                        yield return SiwarexFtaWeighing;
                        yield return SiwarexFtcWeighingElectronic;
                        yield return SiwarexUWeighingSingleChannel;
                        yield return SiwarexUWeighingDualChannel;
                    }
                }

                /// <summary>
                /// Yields the dual-channel article twice, so Count() on this sequence is 6 while it
                /// holds 5 distinct articles.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetIncompatibleWithS71500
                {
                    get
                    {
                        yield return SiwarexUWeighingDualChannel;
                        yield return SiwarexUWeighingSingleChannel;
                        yield return SiwarexUWeighingDualChannel;
                        yield return SiwarexCsWeighingElectronic;
                        yield return SiwarexFtcWeighingElectronic;
                        yield return SiwarexFtaWeighing;
                    }
                }
            }

            public struct CableCells
            {
                public const string CableCellForEx = "6ES7393-4AA00-0AA0";
            }

            public struct CommunicationModules
            {
                public const string Asm475 = "6GT2002-0GA10";
            }

            public struct InterfaceModules
            {
                public const string RedundanzBundle = "6ES7153-2AR04-0XA0";

                public const string HighFeatureRedundant = "6ES7153-2BA10-0XB0";
            }

            /// <summary>
            /// Rack480MmActivBus and Rack480Mm share their values with
            /// S7300.Racks.DefaultForActiveBackplaneBus and S7300.Racks.Rack480.
            /// </summary>
            public struct Racks
            {
                public const string Rack480MmActivBus = "6ES7195-1GA00-0XA0";

                public const string Rack160Mm = "6ES7390-1AB60-0AA0";

                public const string Rack480Mm = "6ES7390-1AE80-0AA0";
            }
        }

        public struct Et200S
        {
            /// <summary>
            /// Infeed and non-infeed pen blocks for both widths, listed 65 before 45.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> GetAllPenBlocks
            {
                get
                {
                    yield return PenBlocks65.Infeed;
                    yield return PenBlocks65.WithoutInfeed;
                    yield return PenBlocks45.Infeed;
                    yield return PenBlocks45.WithoutInfeed;
                }
            }

            public struct ElectronicModules
            {
                public const string SimaticDpElektronicModuleF = "6ES7138-4FB04-0AB0";

                public const string DigitalInput2Dc24VHF = "6ES7132-4BB01-0AB0";
            }

            public struct Fkits
            {
                public const string Directstarter = "3RK1903-1CA00";

                public const string Reversierstarter = "3RK1903-1CA01";
            }

            public struct HighSpeedIMs
            {
                public const string Im1513Pn = "6ES7151-3BA60-0AB0";
            }

            public struct PenBlocks45
            {
                public const string Infeed = "3RK1903-2AA00";

                public const string WithoutInfeed = "3RK1903-2AA10";
            }

            public struct PenBlocks65
            {
                public const string Infeed = "3RK1903-2AC00";

                public const string WithoutInfeed = "3RK1903-2AC10";
            }

            public struct PowerBusJumper15
            {
                public const string L1L2L3 = "3RK1903-0AE00";
            }

            public struct PowermoduleMotorStart
            {
                public const string PmdStandard = "3RK1903-0BA00";
            }

            public struct Powermodules
            {
                public const string PowermodulPmeDc24V = "6ES7138-4CA01-0AA0";
            }

            public struct Terminalmodules
            {
                public const string SiplusUtmScrewContactsWithAux5 = "6AG1193-4CA40-2AA0";

                public const string SiplusUtmSpringContactsForAux5 = "6AG1193-4CA50-2AA0";

                public const string SiplusTmScrewContactsForAux = "6AG1193-4CD20-2AA0";

                public const string SiplusTmSpringContactsForAux = "6AG1193-4CD30-2AA0";

                public const string TmScrewContactsWithAux5 = "6ES7193-4CA20-0AA0";

                public const string TmSpringContactsWithAux5 = "6ES7193-4CA30-0AA0";

                public const string UtmScrewContactsWithAux = "6ES7193-4CA40-0AA0";

                public const string UtmSpringContactsWithAux = "6ES7193-4CA50-0AA0";

                public const string TmFastConnectWithAux5 = "6ES7193-4CA70-0AA0";

                public const string UtMFastConnectWithAux5 = "6ES7193-4CA80-0AA0";

                public const string Tm120ScrewContacts5 = "6ES7193-4CB00-0AA0";

                public const string Tm120SpringContacts5 = "6ES7193-4CB10-0AA0";

                public const string Tm132ScrewContacts5 = "6ES7193-4CB20-0AA0";

                public const string Tm132SpringContacts5 = "6ES7193-4CB30-0AA0";

                public const string Tm142FastConnect5 = "6ES7193-4CB60-0AA0";

                public const string Tm162FastConnect5 = "6ES7193-4CB70-0AA0";

                public const string TmPmScrewContactsWithAux = "6ES7193-4CC20-0AA0";

                public const string TmPmScrewContactsWithAux5 = "6ES7193-4CC20-1AA0";

                public const string TmPmSpringContactsWithAux = "6ES7193-4CC30-0AA0";

                public const string TmPmSpringContactsWithAux5 = "6ES7193-4CC30-1AA0";

                public const string TmPmFastConnectWithAux = "6ES7193-4CC70-0AA0";

                public const string TmScrewContactsForAux = "6ES7193-4CD20-0AA0";

                public const string TmScrewContactsForAux5 = "6ES7193-4CD20-1AA0";

                public const string TmSpringContactsForAux = "6ES7193-4CD30-0AA0";

                public const string TmSpringContactsForAux5 = "6ES7193-4CD30-1AA0";

                public const string TmFastConnectForAux = "6ES7193-4CD70-0AA0";

                public const string TmScrewContactsWithoutAux = "6ES7193-4CE00-0AA0";

                public const string TmScrewContactsWithoutAux5 = "6ES7193-4CE00-1AA0";

                public const string TmSpringContactsWithoutAux = "6ES7193-4CE10-0AA0";

                public const string TmSpringContactsWithoutAux5 = "6ES7193-4CE10-1AA0";

                public const string TmFastConnectWithoutAux = "6ES7193-4CE60-0AA0";

                public const string Tm30MmScrewContactsAux = "6ES7193-4CF40-0AA0";

                public const string Tm30MmSpringContactsAux = "6ES7193-4CF50-0AA0";

                public const string Tm30MmScrewContacts = "6ES7193-4CG20-0AA0";

                public const string Tm30MmSpringContacts = "6ES7193-4CG30-0AA0";

                public const string TmProfiSafeScrewContacts = "6ES7193-4CK20-0AA0";

                public const string TmProfiSafeSpringContacts = "6ES7193-4CK30-0AA0";

                public const string TmDirectStarterInfeed = "3RK1903-0AB00";

                public const string TmDirectStarterNonInfeed = "3RK1903-0AB10";

                public const string TmDirectStarterFInfeed = "3RK1903-3AC00";

                public const string TmDirectStarterFNonInfeed = "3RK1903-3AC10";

                public const string TmReverseStarterInfeed = "3RK1903-0AC00";

                public const string TmReverseStarterNonInfeed = "3RK1903-0AC10";

                public const string TmReverseStarterFInfeed = "3RK1903-3AD00";

                public const string TmReverseStarterFNonInfeed = "3RK1903-3AD10";

                public const string TmWendeStarterInfeed = "3RK1903-0AL00";

                public const string TmWendeStarterNonInfeed = "3RK1903-0AL10";

                public const string TmDirectSoftStarterInfeed = "3RK1903-0AK00";

                public const string TmDirectSoftStarterNonInfeed = "3RK1903-0AK10";

                public const string PmdF4Infeed = "3RK1903-1AC00";

                public const string PmdF4NoInfeed = "3RK1903-1AC10";
            }
        }

        public struct IndustrialCommunication
        {
            /// <summary>
            /// Gets the lightning protection device for Compact Switch 216 CC.
            /// </summary>
            public const string LightningProtection = "6GK5798-2LP10-2AA6";

            /// <summary>
            /// Gets the panel feedthrough device for Compact Switch 216 CC.
            /// </summary>
            public const string PanelFeedthrough = "6GK5798-2PP00-2AA6";

            /// <summary>
            /// Gets the ROW type for SCALANCE W761-1 RJ45.
            /// </summary>
            public const string ScalanceW7611Rj45Row = "6GK5761-1FC00-0AA0";

            /// <summary>
            /// Gets the USA type for SCALANCE W761-1 RJ45.
            /// </summary>
            public const string ScalanceW7611Rj45Usa = "6GK5761-1FC00-0AB0";

            /// <summary>
            /// Gets the ROW type for SCALANCE W721-1 RJ45.
            /// </summary>
            public const string ScalanceW7211Rj45Row = "6GK5721-1FC00-0AA0";

            /// <summary>
            /// Gets the USA type for SCALANCE W721-1 RJ45.
            /// </summary>
            public const string ScalanceW7211Rj45Usa = "6GK5721-1FC00-0AB0";

            public const string IndustrialEthernet = "Industrial-Ethernet";

            /// Gets the MLFB.
            public const string KPlug = "6GK5904-0PA00";

            /// Gets the MLFB.
            public const string KPlugLayer3 = "6GK5905-0PA00";

            /// <summary>
            /// A C-PLug MLFB without conformal coating.
            /// </summary>
            public const string Cplug = "6GK1900-0AB10";

            /// <summary>
            /// A C-Plug MLFB with conformal coating.
            /// </summary>
            public const string CplugCc = "6GK1900-0AQ00";

            public const string BraridexRemoteConnectVirtualAppliance = "6GK1720-1AH01-0BV0";

            public const string BraridexRemoteConnectClient = "6GK1721-1XG01-0AA0";

            public const string SclanceXr300WgOnlyCable = "6GK5324-0BA00-3AR3";

            public const string SclanceXr300WgOnlyPs = "6GK5324-0BA00-2AR3";

            /// <summary>
            /// Gets all Braridex Remote mlfbs.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> BraridexRemoteMlfbs
            {
                // Both BRARIDEX Remote Connect articles, appliance first.
                get
                {
                    yield return BraridexRemoteConnectVirtualAppliance;
                    yield return BraridexRemoteConnectClient;
                }
            }

            /// <summary>
            /// Racks
            /// </summary>
            public struct Racks
            {
                public const string Xm408_4CWithL3 = "6GK5408-4GQ00-2AM2";

                public const string XM408_8CWithL3 = "6GK5408-8GR00-2AM2";

                public const string XM416_4CWithL3 = "6GK5416-4GR00-2AM2";
            }
        }

        /// <summary>
        /// S71200 Mlfbs
        /// </summary>
        public struct S71200
        {
            public const string Cpu1211CDcDc = "6ES7211-1AE40-0XB0";

            public const string Cpu1211CRelaisAc = "6ES7211-1BE40-0XB0";

            public const string Cpu1211CRelaisDc = "6ES7211-1HE40-0XB0";

            public const string Cpu1212CDcDcDc = "6ES7212-1AE40-0XB0";

            public const string Cpu1212CAcDcRly = "6ES7212-1BE40-0XB0";

            public const string Cpu1212CDcDcRly = "6ES7212-1HE40-0XB0";

            public const string PowerSupply = "6EP1332-1SH71";

            #region Compminication Ethernet

            /// <summary>
            /// Articlenumber for S7-1200 Ethernet module for industrial automation
            /// </summary>
            public const string Cp12431Ixvono3 = "6GK7243-1JX30-0XE0";

            public const string Cp12431Iec = "6GK7243-1PX30-0XE0";

            public const string Cp12431 = "6GK7243-1BX30-0XE0";
            #endregion

            /// <summary>
            /// Yields four CPUs, and Cpu1212CDcDcDc and Cpu1212CAcDcRly are not among them.
            /// Membership tests depend on this exact set.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> Cpus
            {
                get
                {
                    yield return Cpu1211CDcDc;
                    yield return Cpu1211CRelaisAc;
                    yield return Cpu1211CRelaisDc;
                    yield return Cpu1212CDcDcRly;
                }
            }

            /// <summary>
            /// S7-1200 specific Accessories.
            /// </summary>
            public struct Accessories
            {
                /// <summary>
                /// Gets the 2 m expansion cable.
                /// </summary>
                public const string ExpansionCable2M = "6ES7290-6AA30-0XA0";
            }

            public struct Communication
            {
                /// <summary>
                ///  3RK7243-2AA30-0XB0 AS-Interface Master CP 243-2
                /// </summary>
                public const string AsInterfaceMaster = "3RK7243-2AA30-0XB0";

                public const string AsInterfaceMasterDataDecoupling = "3RK7271-1AA30-0AA0";

                /// <summary>
                ///  6GK7243-5DX30-0XE0 PROFIBUS DP master module for S7-1200
                /// </summary>
                public const string ProfibusDpMaster = "6GK7243-5DX30-0XE0";

                public const string Rf120C = "6GT2002-0LA00";

                /// <summary>
                ///  6ES7278-4BD32-0XB0 IO-Link master module SM1278
                /// </summary>
                public const string IoLinkMaster = "6ES7278-4BD32-0XB0";
            }

            public struct SignalBoard
            {
                public const string SiplusSigbo = "6AG1232-4HA30-5XB0";
            }

            public struct Signalmodule
            {
                public const string Do8Relais = "6ES7222-1HF32-0XB0";

                public const string Do16Relais = "6ES7222-1HH32-0XB0";

                public const string Dido8Di24Vdc8Da = "6ES7223-1BH32-0XB0";

                public const string Ai4Ai13Bit = "6ES7231-4HD32-0XB0";

                public const string Di16Di24Vdc = "6ES7221-1BH32-0XB0";

                public const string Di8Di24Vdc = "6ES7221-1BF32-0XB0";

                public const string Aiao4Ai2Ao = "6ES7234-4HE32-0XB0";

                public const string Ao4Ao14Bit = "6ES7232-4HD32-0XB0";
            }

            public struct Switch
            {
                /// <summary>
                /// Gets the article number for the compact switch module.
                /// </summary>
                public const string CompactSwitchModule = "6GK7277-1AA10-0AA0";
            }
        }

        /// <summary>
        /// S7300 Mlfbs
        /// </summary>
        public struct S7300
        {
            /// <summary>
            /// Gets the article number for a separator module.
            /// </summary>
            public const string SeparatorModule = "6ES7195-7KF00-0XA0";

            #region CPUs

            /// <summary>
            /// Gets the MLFB CPU 1.
            /// </summary>
            public const string Cpu1 = "6ES7315-2EH14-0AB0";

            /// <summary>
            /// Gets the MLFB CPU 2.
            /// </summary>
            public const string Cpu2 = "6ES7315-2FJ14-0AB0";

            /// <summary>
            /// Gets the MLFB CPU 3.
            /// </summary>
            public const string Cpu3 = "6ES7317-2EK14-0AB0";

            /// <summary>
            /// Gets the MLFB CPU 4.
            /// </summary>
            public const string Cpu4 = "6ES7317-2FK14-0AB0";

            /// <summary>
            /// Gets the MLFB CPU 5.
            /// </summary>
            public const string Cpu5 = "6ES7318-3EL01-0AB0";

            /// <summary>
            /// Gets the MLFB CPU 6.
            /// </summary>
            public const string Cpu6 = "6ES7318-3FL01-0AB0";

            #endregion CPUs

            public const string Im365 = "6AG1365-0BA01-2AA0";

            public const string DummyModule = "6ES7370-0AA01-0AA0";

            public const string ExTrennwand = "6ES7195-1KA00-0XA0";

            /// <summary>
            /// Activation modules.
            /// </summary>
            public struct ActivationModules
            {
                /// <summary>
                /// Gets the MLFB Im360.
                /// </summary>
                public const string Im360 = "6ES7360-3AA01-0AA0";

                /// <summary>
                /// Gets the MLFB Im361.
                /// </summary>
                public const string Im361 = "6ES7361-3CA01-0AA0";

                /// <summary>
                /// Gets the MLFB Im365.
                /// </summary>
                public const string Im365 = "6ES7365-0BA01-0AA0";

                /// <summary>
                /// Gets the MLFB Im365Siplus.
                /// </summary>
                public const string Im365Siplus = "6AG1365-0BA01-2AA0";

                /// <summary>
                /// Cables for ActivationModules 360, 365
                /// </summary>
                public struct Cables
                {
                    /// <summary>
                    /// Gets the MLFB Cable100Cm.
                    /// </summary>
                    public const string Cable100Cm = "6ES7368-3BB01-0AA0";

                    /// <summary>
                    /// Gets the MLFB Cable250Cm.
                    /// </summary>
                    public const string Cable250Cm = "6ES7368-3BC51-0AA0";

                    /// <summary>
                    /// Gets the MLFB Cable500Cm.
                    /// </summary>
                    public const string Cable500Cm = "6ES7368-3BF01-0AA0";

                    /// <summary>
                    /// Gets the MLFB Cable1000Cm.
                    /// </summary>
                    public const string Cable1000Cm = "6ES7368-3CB01-0AA0";
                }
            }

            /// <summary>
            /// Communication modules.
            /// </summary>
            public struct Communication
            {
                /// <summary>
                /// Gets the MLFB Cp3425ProfibusDp.
                /// </summary>
                public const string Cp3425ProfibusDp = "6GK7342-5DA03-0XE0";

                /// <summary>
                /// Gets the MLFB Cp3432AsInterface.
                /// </summary>
                public const string Cp3432AsInterface = "6GK7343-2AH01-0XA0";

                /// <summary>
                /// Gets the MLFB Cp3431Ethernet.
                /// </summary>
                public const string Cp3431Ethernet = "6GK7343-1EX30-0XE0";

                public const string MobyAsm475 = "6GT2002-0GA10";
            }

            /// <summary>
            /// Memory cards.
            /// </summary>
            public struct MicroMemoryCards
            {
                /// <summary>
                /// Gets the MLFB MemoryCard64K.
                /// </summary>
                public const string MemoryCard64K = "6ES7953-8LF31-0AA0";
            }

            /// <summary>
            /// Power supplies.
            /// </summary>
            public struct PowerSupplies
            {
                /// <summary>
                /// Gets the MLFB Ps307Ac2302A.
                /// </summary>
                public const string Ps307Ac2302A = "6ES7307-1BA01-0AA0";
            }

            /// <summary>
            /// Racks.
            /// </summary>
            public struct Racks
            {
                /// <summary>
                /// Gets the MLFB Default Rack.
                /// </summary>
                public const string Default = "6ES7390-1AB60-0AA0";

                /// <summary>
                /// Gets the MLFB Default Rack for active backplane bus.
                /// </summary>
                public const string DefaultForActiveBackplaneBus = "6ES7195-1GA00-0XA0";

                /// <summary>
                /// Gets the MLFB Rack 480.
                /// </summary>
                public const string Rack480 = "6ES7390-1AE80-0AA0";

                /// <summary>
                /// Gets the MLFB Rack480 For Active Backplane Bus.
                /// </summary>
                public const string Rack480ForActiveBackplaneBus = "6ES7195-1GA00-0XA0";
            }

            #region S7Modules with max 64Bit

            /// <summary>
            /// Gets Modules with 64 Bit maximum limit.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> Bit64Modules
            {
                // These literals are not declared as constants elsewhere in this type, so updating
                // them here is enough.
                get
                {
                    yield return "6ES7321-1BP00-0AA0";
                    yield return "6ES7322-1BP00-0AA0";
                    yield return "6ES7322-1BP50-0AA0";
                }
            }
            #endregion

            /// <summary>
            /// Gets all available S7300 CPUs.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> CpuList
            {
                // The six CPU constants in numbering order.
                get
                {
                    yield return Cpu1;
                    yield return Cpu2;
                    yield return Cpu3;
                    yield return Cpu4;
                    yield return Cpu5;
                    yield return Cpu6;
                }
            }
        }

        /// <summary>
        /// S7400 Mlfbs
        /// </summary>
        public struct S7400
        {
            public const string Cpu1 = "6ES7412-2EK07-0AB0";

            public const string Cpu2 = "6ES7414-3EM07-0AB0";

            public const string Cpu3 = "6ES7416-3ES07-0AB0";

            public const string Cp4431OPCUA = "6GK7443-1UX00-0XE0";

            public const string Syncmodule = "6ES7960-1AA06-0XA0";

            /// <summary>
            /// Built once as a list at type initialisation, so repeated enumeration yields the same
            /// three CPUs in this order.
            /// </summary>
            public static readonly System.Collections.Generic.IEnumerable<string> CpuList = new System.Collections.Generic.List<string> { Cpu1, Cpu2, Cpu3 };

            /// <summary>
            /// Expension modules for S7 400
            /// </summary>
            public struct ExpensionModules
            {
                public const string Exm4381 = "6DD1607-0CA1";

                public const string Exm448 = "6DD1607-0EA0";

                public const string Exm4482 = "6DD1607-0EA2";

                /// <summary>
                /// The three expansion module constants above, in declaration order.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetExpensionModules
                {
                    get
                    {
                        yield return Exm4381;
                        yield return Exm448;
                        yield return Exm4482;
                    }
                }
            }

            public struct ActivationModules
            {
                public const string Im4600 = "6ES7460-0AA01-0AB0";

                public const string Im4601 = "6ES7460-1BA01-0AB0";

                public const string Im4603 = "6ES7460-3AA01-0AB0";

                public const string Im4610 = "6ES7461-0AA01-0AA0";

                public const string Im4611 = "6ES7461-1BA01-0AA0";

                public const string Im4613 = "6ES7461-3AA01-0AA0";

                public struct Cables
                {
                    /// <summary>
                    /// Im4611 Cable 0.75 m.
                    /// </summary>
                    public const string Im4611Cable75Cm = "6ES7468-3AH50-0AA0";

                    /// <summary>
                    /// Im4611 Cable 1.5 m.
                    /// </summary>
                    public const string Im4611Cable150Cm = "6ES7468-3BB50-0AA0";

                    /// <summary>
                    /// Im4601 Cable 0.75 m.
                    /// </summary>
                    public const string ImCableKbus75Cm = "6ES7468-1AH50-0AA0";

                    /// <summary>
                    /// Im4601 Cable 1.5 m.
                    /// </summary>
                    public const string ImCableKbus150Cm = "6ES7468-1BB50-0AA0";

                    /// <summary>
                    /// Im4601/02 Cable 5m.
                    /// </summary>
                    public const string ImCableKbus5M = "6ES7468-1BF00-0AA0";

                    /// <summary>
                    /// Im4601/02 Cable 10m.
                    /// </summary>
                    public const string ImCableKbus10M = "6ES7468-1CB00-0AA0";

                    /// <summary>
                    /// Im4601/02 Cable 25m.
                    /// </summary>
                    public const string ImCableKbus25M = "6ES7468-1CC50-0AA0";

                    /// <summary>
                    /// Im4601/02 Cable 50m.
                    /// </summary>
                    public const string ImCableKbus50M = "6ES7468-1CF00-0AA0";

                    /// <summary>
                    /// Im4601/02 Cable 100m.
                    /// </summary>
                    public const string ImCableKbus100M = "6ES7468-1DB00-0AA0";
                }
            }

            public struct Communication
            {
                public const string Cp4335ProfibusDp = "6GK7443-5DX05-0XE0";

                public const string Cp4431Ethernet = "6GK7443-1EX30-0XE0";
            }


            public struct FunctionModules
            {
                /// <summary>
                /// Article for Dp Mastermodule for 488, 401-4 or 61x.
                /// </summary>
                public const string Fm4581Dp = "6DD1607-0AA2";
            }

            public struct PowerSupplies
            {
                public const string Ps407Ac230V4A = "6ES7407-0DA02-0AA0";

                public const string Ps407Ac230V10A = "6ES7407-0KA02-0AA0";

                public const string Ps407Ac230V20A = "6ES7407-0RA02-0AA0";

                public const string Ps405Dc24V4A = "6ES7405-0DA02-0AA0";

                public const string Ps405Dc24V10A = "6ES7405-0KA02-0AA0";

                public const string Ps405Dc24V20A = "6ES7405-0RA02-0AA0";
            }

            public struct Racks
            {
                public const string Default = "6ES7400-1TA01-0AA0";

                public const string Ur1Rack18Slots = "6ES7400-1TA01-0AA0";

                public const string Ur2Rack9Slots = "6ES7400-1JA01-0AA0";
            }
        }

        /// <summary>
        /// S7-MEC
        /// </summary>
        public struct S7MEc
        {
            /// <summary>
            /// Literal article numbers. "7MH4900-3AA01" and "6GT2002-0GA10" equal
            /// SiwarexFtcWeighingElectronic and MobyAsm475, so editing those constants does not
            /// update this list.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> Ec31SupportedModules
            {
                get
                {
                    yield return "6ES7331-1KF02-0AB0";
                    yield return "6ES7331-7KF02-0AB0";
                    yield return "6ES7331-7KB02-0AB0";
                    yield return "6ES7332-5HD01-0AB0";
                    yield return "6ES7332-5HB01-0AB0";
                    yield return "6ES7332-5HF00-0AB0";
                    yield return "7ME4120-2DH20-0EA0";
                    yield return "7ME4120-2DH21-0EA0";
                    yield return "6ES7351-1AH02-0AE0";
                    yield return "6ES7355-2CH00-0AE0";
                    yield return "6ES7355-2SH00-0AE0";
                    yield return "6ES7350-2AH01-0AE0";
                    yield return "7MH4900-3AA01";
                    yield return "6ES7352-5AH01-0AE0";
                    yield return "6ES7352-5AH11-0AE0";
                    yield return "6GT2002-0GA10";
                }
            }
        }

        public struct ScalanceXF200
        {
            /// <summary>
            /// Gets MLFBs with conformal coating.
            /// </summary>
            public static System.Collections.Generic.IReadOnlyList<string> WithConformalCoating = new System.Collections.Generic.List<string>
                                                                                                       {
                                                                                                           Xf200.Xf2013Pirt, 
                                                                                                           Xf200.Xf2022Pirt,
                                                                                                           Xf200.Xf2042BaIrt, 
                                                                                                           "6GK5204-0BA00-2BF2",
                                                                                                           "6GK5204-0BA00-2AF2",
                                                                                                           "6GK5204-2BC00-2AF2",
                                                                                                           "6GK5206-1BC00-2AF2",
                                                                                                           "6GK5208-0BA00-2AF2"
                                                                                                       };

            /// <summary>
            /// Gets MLFBs without conformal coating.
            /// </summary>
            public static System.Collections.Generic.IReadOnlyList<string> WithoutConformalCoating = new System.Collections.Generic.List<string>
                                                                                                          {
                                                                                                              Xf200.Xf2042Ba,
                                                                                                              Xf200.Xf2042BaDna, 
                                                                                                              "6GK5204-0BA00-2YF2",
                                                                                                              "6GK5204-0BA00-2GF2"
                                                                                                          };
        }

        /// <summary>
        /// Xb000
        /// </summary>
        public struct Xb000
        {
            /// <summary>
            /// Gets the article number for SCALANCE XB004-1.
            /// </summary>
            public const string Xb0041 = "6GK5004-1BD00-1AB2";

            public const string Xb0041Ld = "6GK5004-1BF00-1AB2";

            public const string Xb0041G = "6GK5004-1GL00-1AB2";

            public const string Xb0042 = "6GK5004-2BD00-1AB2";

            /// <summary>
            /// Gets the article number for SCALANCE XB005.
            /// </summary>
            public const string Xb005 = "6GK5005-0BA00-1AB2";

            /// <summary>
            /// Gets the article number for SCALANCE XB005G.
            /// </summary>
            public const string Xb005G = "6GK5005-0GA00-1AB2";

            /// <summary>
            /// Gets the article number for SCALANCE XB008.
            /// </summary>
            public const string Xb008 = "6GK5008-0BA00-1AB2";

            /// <summary>
            /// Gets the article number for SCALANCE XB008G.
            /// </summary>
            public const string Xb008G = "6GK5008-0GA00-1AB2";

            /// <summary>
            /// Gets all Xb000.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                // Xb005G is yielded twice, so Count() on this sequence is 9 while it holds 8
                // distinct articles.
                yield return Xb0041;
                yield return Xb0041Ld;
                yield return Xb0041G;
                yield return Xb0042;
                yield return Xb005;
                yield return Xb005G;
                yield return Xb005G;
                yield return Xb008;
                yield return Xb008G;
            }
        }

        /// <summary>
        /// XF200
        /// </summary>
        public struct Xf200
        {
            /// <summary>
            /// Gets the article number for SCALANCE XF-2008.
            /// </summary>
            private const string Xf2001 = "6GK5208-0BA00-2AF2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2006.
            /// </summary>
            private const string Xf2002 = "6GK5206-1BC00-2AF2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2004 CC.
            /// </summary>
            private const string Xf2003 = "6GK5204-2BC00-2AF2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2004.
            /// </summary>
            private const string Xf2004 = "6GK5204-0BA00-2BF2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2004.
            /// </summary>
            private const string Xf2005 = "6GK5204-0BA00-2AF2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2013 PIRT.
            /// </summary>
            public const string Xf2013Pirt = "6GK5201-3BH00-2BD2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2022 PIRT.
            /// </summary>
            public const string Xf2022Pirt = "6GK5202-2BH00-2BD2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2042 BA.
            /// </summary>
            public const string Xf2042Ba = "6GK5204-2AA00-2GF2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2042 BA IRT.
            /// </summary>
            public const string Xf2042BaIrt = "6GK5204-2AA00-2BD2";

            /// <summary>
            /// Gets the article number for SCALANCE XF-2042 BA DNA.
            /// </summary>
            public const string Xf2042BaDna = "6GK5204-2AA00-2YF2";

            /// <summary>
            /// Gets all Xf200.
            /// </summary>
            public static System.Collections.Generic.IEnumerable<string> GetAll()
            {
                // The constants yielded here are private, so this sequence is the only way to
                // reach them from outside the type. Their values also appear as literals in
                // ScalanceXF200.WithConformalCoating.
                yield return Xf2001;
                yield return Xf2002;
                yield return Xf2003;
                yield return Xf2004;
                yield return Xf2005;
            }
        }


        /// <summary>
        /// Et200Mp
        /// </summary>
        public struct Et200Mp
        {
            public struct Racks
            {
                public const string Rack160Mm = "6ES7590-1AB60-0AA0";

                public const string Rack245Mm = "6ES7590-1AC40-0AA0";

                public const string Rack482Mm = "6ES7590-1AE80-0AA0";

                public const string Rack530Mm = "6ES7590-1AF30-0AA0";

                public const string Rack830Mm = "6ES7590-1AJ30-0AA0";

                public const string Rack2000Mm = "6ES7590-1BC00-0AA0";

                public const string ActiveBackplaneRack12 = "6ES7590-0BL00-0AA0";

                public const string ActiveBackplaneRack8 = "6ES7590-0BH00-0AA0";

                public const string ActiveBackplaneRack4 = "6ES7590-0BD00-0AA0";

                /// <summary>
                /// Lists the active backplane racks from 12 down to 4.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> ActiveBackplaneRacks()
                {
                    yield return ActiveBackplaneRack12;
                    yield return ActiveBackplaneRack8;
                    yield return ActiveBackplaneRack4;
                }
            }

            public struct SlotCovers
            {
                public const string SlotCoverActiveBackplane = "6ES7590-0CA00-0AA0";
            }
        }

        /// <summary>
        /// Et200Sp
        /// </summary>
        public struct Et200Sp
        {
            // Include terminals and acessoires, which can be added by user in GUI.
            public const string AccessoryFolder = "ET200_SP_Accessory";

            public const string Et200AlAccessoryFolder = "Accessories_Folder";

            public const string Servermodul = "6ES7193-6PA00-0AA0";
            public const string ReferenceLabel = "6ES7193-6LF30-0AW0";
            public const string TerminalElement = "6ES7193-6SC00-1AM0";

            public const string TmEccPlSt = "6FE1242-6TM20-0BB1";
            public const string BusAdapter2Fc = "6ES7193-6AF00-0AA0";
            public const string BusAdapter2XRj45 = "6ES7193-6AR00-0AA0";
            public const string BusAdapterSiplus2Fc = "6AG1193-6AF00-7AA0";
            public const string BaSend = "6ES7193-6AS00-0AA0";
            public const string Im1556PnHf3 = "6ES7155-6AU30-0CN0";

            public struct Electronicmodule
            {
                public const string AnalogInput4U = "6ES7134-6GD00-0BA1";

                public const string AnalogOutput4U = "6ES7135-6HD00-0BA1";

                public const string AnalogInput4xI2Wire4Hart = "6ES7134-6TD00-0CA1";

                public const string DigitalInput16Dc24V = "6ES7131-6BH00-0BA0";

                public const string DigitalInput16Dc24V10Pcs = "6ES7131-6BH00-2BA0";

                public const string DigitalInput8Dc24V = "6ES7131-6BF00-0BA0";

                public const string DigitalInput8Dc24V10Pcs = "6ES7131-6BF00-2BA0";

                public const string DigitalInput8Dc24VBa = "6ES7131-6BF00-0AA0";

                public const string DigitalInput8Dc24VBa10Pcs = "6ES7131-6BF00-2AA0";

                public const string DigitalOutput16Dc24V = "6ES7132-6BH00-0BA0";

                public const string DigitalOutput16Dc24V10Pcs = "6ES7132-6BH00-2BA0";

                public const string DigitalOutput4Dc24V = "6ES7132-6BD20-0BA0";

                public const string DigitalOutput4Dc24V10Pcs = "6ES7132-6BD20-2BA0";

                public const string DigitalOutput8Dc24V = "6ES7132-6BF00-0BA0";

                public const string DigitalOutput8Dc24V10Pcs = "6ES7132-6BF00-2BA0";

                public const string DigitalOutput8Dc24VBa = "6ES7132-6BF00-0AA0";

                public const string DigitalOutput8Dc24VBa10Pcs = "6ES7132-6BF00-2AA0";

                public const string DigitalOutput8Dc24VHf = "6ES7132-6BF00-0CA0";

                public const string FailsafeDigitalInput8Dc24V = "6ES7136-6BA00-0CA0";

                public const string FailsafeDigitalOutput4Dc24V = "6ES7136-6DB00-0CA0";

                public const string FailsafeOutputRelay = "6ES7136-6RA00-0BF0";

                public const string FailsafePowerModule24Vdc8A = "6ES7136-6PA00-0BC0";

                /// <summary>
                /// The 8-channel digital output variants, both single and 10-pack.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> MaxCurrentSpecial
                {
                    get
                    {
                        yield return DigitalOutput8Dc24VBa;
                        yield return DigitalOutput8Dc24V;
                        yield return DigitalOutput8Dc24VHf;
                        yield return DigitalOutput8Dc24VBa10Pcs;
                        yield return DigitalOutput8Dc24V10Pcs;
                    }
                }
            }

            public struct AiEnergyMeter
            {
                /// <summary>
                /// Gets The Energy meter 3p 400V ST.
                /// </summary>
                public const string EnergyMeter400VacSt = "6ES7134-6PA01-0BD0";

                /// <summary>
                /// Gets The Energy meter 3p 480V ST.
                /// </summary>
                public const string EnergyMeter480VacSt = "6ES7134-6PA20-0BD0";
            }

            public struct BaseUnit
            {
                public const string A016PushIn2InBridged = "6ES7193-6BP00-0BA0";

                public const string A016PushIn2InBridged10Pcs = "6ES7193-6BP00-2BA0";

                public const string A016PushIn2InDivided = "6ES7193-6BP00-0DA0";

                public const string A016PushIn2InDivided10Pcs = "6ES7193-6BP00-2DA0";

                public const string A010Aux16PushIn2InBridged = "6ES7193-6BP20-0BA0";

                public const string A010Aux16PushIn2InBridged10Pcs = "6ES7193-6BP20-2BA0";

                public const string A010Aux16PushIn2InDivided = "6ES7193-6BP20-0DA0";

                public const string A010Aux16PushIn2InDivided10Pcs = "6ES7193-6BP20-2DA0";

                public const string A116PushIn2InTemperatureBridged = "6ES7193-6BP00-0BA1";

                public const string A116PushIn2InTemperatureDivided = "6ES7193-6BP00-0DA1";

                public const string A116PushIn12InTemperatureBridged = "6ES7193-6BP40-0BA1";

                public const string A116PushIn12InTemperatureDivided = "6ES7193-6BP40-0DA1";

                public const string BuSend = "6ES7193-6BN00-0NE0";

                public const string B0Bridged = "6ES7193-6BP20-0BB0";

                public const string B1Divided = "6ES7193-6BP20-0BB1";

                public const string C0Divided = "6ES7193-6BP20-0DC0";

                public const string C1Bridged = "6ES7193-6BP20-0BC1";

                public const string D0Bridged = "6ES7193-6BP00-0BD0";

                public const string F0Divided = "6ES7193-6BP20-0BF0";

                public const string U0Divided = "6ES7193-6BP00-0DU0";

                public const string U0Bridged = "6ES7193-6BP00-0BU0";

                public const string U0Divided10Pcs = "6ES7193-6BP00-2DU0";

                public const string U0Bridged10Pcs = "6ES7193-6BP00-2BU0";

                public const string PotDisBRBridged = "6ES7193-6UP00-0BP1";

                public const string PotDisBBBridged = "6ES7193-6UP00-0BP2";

                public const string PotDisDRDivided = "6ES7193-6UP00-0DP1";

                public const string PotDisDBDivided = "6ES7193-6UP00-0DP2";

                public const string Ms1AcdcDivided = "3RK1908-0AP00-0AP0";

                public const string Ms2AcDivided = "3RK1908-0AP00-0CP0";

                public const string Ms3DcDivided = "3RK1908-0AP00-0BP0";

                public const string Ms4XBridged = "3RK1908-0AP00-0DP0";

                public const string Ms5AcDividedFailsafe = "3RK1908-0AP00-0EP0";

                public const string Ms6XBridgedFailsafe = "3RK1908-0AP00-0FP0";

                /// <summary>
                /// Shares its value with Ms6XBridgedFailsafe, so a lookup by value cannot tell the
                /// two apart.
                /// </summary>
                public const string Ms7DividedFailsafe = "3RK1908-0AP00-0FP0";

                public const string Ms10DividedFailsafe = "3RK1908-0AP00-0KP0";

                public const string SiplusBu15P16A02DDivided = "6AG1193-6BP00-7DA0";

                public const string SiplusBu15P16A02BBridged = "6AG1193-6BP00-7BA0";

                public const string SiplusBu15P16A02DRailDivided = "6AG2193-6BP00-4DA0";

                public const string SiplusBu15P16A02BRailBridged = "6AG2193-6BP00-4BA0";

                public const string SiplusBu15P16A102DDivided = "6AG1193-6BP20-7DA0";

                public const string SiplusBu15P16A102BBridged = "6AG1193-6BP20-7BA0";

                public const string SiplusBu15P16A102DRailDivided = "6AG2193-6BP20-4DA0";

                public const string SiplusBu15P16A102BRailBridged = "6AG2193-6BP20-4BA0";

                public const string SiplusBu15P16A02DTDivided = "6AG1193-6BP00-7DA1";

                public const string SiplusBu15P16A02BTBridged = "6AG1193-6BP00-7BA1";

                public const string SiplusBu15P16A012DTDivided = "6AG1193-6BP40-7DA1";

                public const string SiplusBu15P16A012BTBridged = "6AG1193-6BP40-7BA1";

                public const string TwoA016PushInDivided = "6ES7193-6BP60-0DA0";

                public const string TwoA016PushInBridged = "6ES7193-6BP60-0BA0";

                /// <summary>
                /// A plain name rather than an article number. It passes neither Check nor
                /// IsValidMlfb.
                /// </summary>
                public const string MultiSlotBaseUnitNoInfeed = "MultiSlotBaseUnitNoInfeed";
            }

            public struct BaseUnitCover
            {
                public const string BaseUnitCover15Mm = "6ES7133-6CV15-1AM0";

                public const string BaseUnitCover20Mm = "6ES7133-6CV20-1AM0";
            }

            public struct BusAdapter
            {
                /// <summary>
                /// Gets the MLFB 2 X RJ45 Bus adapter for Et200 SP.
                /// </summary>
                public const string Busadapter2Rj45 = "6ES7193-6AR00-0AA0";
            }

            public struct CommunicationModules
            {
                /// <summary>
                /// Gets Failsafe Cm As-I
                /// </summary>
                public const string FailsafeCmAsi = "3RK7136-6SC00-0BC1";


                public const string DpMaster = "6ES7545-5DA00-0AB0";

                public const string Cp1542Sp1 = "6GK7542-6UX00-0XE0";

                public const string Cp1542Sp1Irc = "6GK7542-6VX00-0XE0";

                public const string Cm4XIoLink = "6ES7137-6BD00-0BA0";
            }

            public struct Cpus
            {
                public const string Cpu1510Sp1Pn = "6ES7510-1DJ01-0AB0";

                public const string Cpu1512Sp1Pn = "6ES7512-1DK01-0AB0";
            }

            public struct Interfacemodules
            {
                public const string ProfinetStandard = "6ES7155-6AU00-0BN0";

                public const string ProfinetStandardWithBusadapter = "6ES7155-6AA00-0BN0";

                public const string ProfibusHighFeatureWithConnector = "6ES7155-6BA01-0CN0";


                public const string InterfaceModuleBa155PnBa = "6ES7155-6AR00-0AN0";

                public const string InterfaceModuleBa155PnHs = "6ES7155-6AU00-0DN0";

                public const string ProfibusHighFeature = "6ES7155-6BA01-0CN0";
            }

            public struct Motorstarters
            {
                public const string DalrilinSecurityEnablingCircuits3Plus1 = "3SK1122-2AB40";

                public const string Fan = "3RW4928-8VB00";

                public const string AdditionalMounting = "3RK1908-1EA00-1BP0";

                public const string DeviceAdditionalMounting = "8WA1805";


                public const string BaseUnitMs1 = "3RK1908-0AP00-0AP0";

                public const string BaseUnitMs2 = "3RK1908-0AP00-0CP0";

                public const string BaseUnitMs3 = "3RK1908-0AP00-0BP0";

                public const string BaseUnitMs4 = "3RK1908-0AP00-0DP0";

                public const string BaseUnitMs5 = "3RK1908-0AP00-0EP0";

                public const string BaseUnitMs6 = "3RK1908-0AP00-0FP0";

                public const string BaseUnitMs7 = "3RK1908-0AP00-0GP0";

                public const string BaseUnitMs8 = "3RK1908-0AP00-0HP0";

                public const string BaseUnitMs9 = "3RK1908-0AP00-0JP0";

                public const string BaseUnitMs10 = "3RK1908-0AP00-0KP0";

                public const string FailsafeDirectStarter = "3RK1308-0CA00-0CP0";

                public const string FailsafeReversingStarter = "3RK1308-0BA00-0CP0";
            }

            public struct OpenController
            {
                public const string Cpu1515Sp32bit = "6ES7677-2AA31-0EB0";

                public const string Cpu1515Sp64bit = "6ES7677-2AA41-0FB0";
            }

            public struct PotDisModules
            {
                public const string PotDisTbNcG = "6ES7193-6TP00-0TN0";
            }

            public struct PowerSupplies
            {
                public const string Ps5A = "6EP7133-6AB00-0BN0";

                public const string Ps10A = "6EP7133-6AE00-0BN0";
            }

            public struct Siplus
            {
                public const string Cpu1510Sp1PnRail = "6AG2510-1DJ01-4AB0";

                public const string Cpu1512Sp1PnRail = "6AG2512-1DK01-4AB0";

                public const string Cpu1512Sp1Pn = "6AG1512-1DK01-7AB0";
            }

            public struct ValveTerminals
            {
                public const string AirLineSp86478x = "309868";

                public const string AirLineSp864732x = "313452";
            }
        }

        public struct DalrilinInfeed3Rv29
        {
            public const string SinglePoleTerminalBlock = "3RV2917-5FA00";

            public struct CableConnectors
            {
                /// <summary>
                /// Range S00, Screw terminals.
                /// </summary>
                public const string S00ScrewContacts = "3RV2917-5CA00";

                /// <summary>
                /// Range S00, Spring-type terminals.
                /// </summary>
                public const string S00SpringContacts = "3RV2917-5AA00";

                /// <summary>
                /// Range S0, Screw terminals.
                /// </summary>
                public const string S0ScrewContacts = "3RV1927-5AA00";

                /// <summary>
                /// Range S0, Spring-type terminals.
                /// </summary>
                public const string S0SpringContacts = "3RV2927-5AA00";

                public static System.Collections.Generic.IEnumerable<string> GetAll()
                {
                    yield return S00ScrewContacts;
                    yield return S00SpringContacts;
                    yield return S0ScrewContacts;
                    yield return S0SpringContacts;
                }
            }
        }

        public struct Telecontrol
        {
            public struct IpDslNetworkComponents
            {
                public const string ScalanceM8121 = "6GK5812-1AA00-2AA2";

                public const string ScalanceM8121Adsl = "6GK5812-1BA00-2AA2";

                public const string ScalanceM8161 = "6GK5816-1AA00-2AA2";

                public const string ScalanceM8161Adsl = "6GK5816-1BA00-2AA2";

                /// <summary>
                /// The four DSL routers in declaration order.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetAll
                {
                    get
                    {
                        yield return ScalanceM8121;
                        yield return ScalanceM8121Adsl;
                        yield return ScalanceM8161;
                        yield return ScalanceM8161Adsl;
                    }
                }
            }

            public struct IpWirelessNetworkComponents
            {
                public const string ScalanceM876_3_Rok = "6GK5876-3AA02-2EA2";

                public const string ScalanceM874_2 = "6GK5874-2AA00-2AA2";

                public const string ScalanceM874_3 = "6GK5874-3AA00-2AA2";

                public const string ScalanceM876_3 = "6GK5876-3AA02-2BA2";

                public const string ScalanceM876_4 = "6GK5876-4AA00-2BA2";

                public const string ScalanceM876_4_Nam = "6GK5876-4AA00-2DA2";

                /// <summary>
                /// All wireless routers in declaration order.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetAll
                {
                    get
                    {
                        yield return ScalanceM876_3_Rok;
                        yield return ScalanceM874_2;
                        yield return ScalanceM874_3;
                        yield return ScalanceM876_3;
                        yield return ScalanceM876_4;
                        yield return ScalanceM876_4_Nam;
                    }
                }
            }

            public struct TelecontrolCables
            {
                public const string SimaticNetConnect = "6XV1875-5LE30";

                public const string SimaticNetConnectMale = "6XV1875-5LH10";

                public const string SimaticNetConnectMaleMAntenna = "6XV1875-5LH20";

                public const string SimaticNetConnectMaleScalanceMAntenna = "6XV1875-5LH50";

                /// <summary>
                /// All telecontrol cables in declaration order.
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetAll
                {
                    get
                    {
                        yield return SimaticNetConnect;
                        yield return SimaticNetConnectMale;
                        yield return SimaticNetConnectMaleMAntenna;
                        yield return SimaticNetConnectMaleScalanceMAntenna;
                    }
                }
            }

            public struct Antennas
            {
                public const string Ant896_4_Ma = "6GK5896-4MA00-0AA3";

                public const string Ant896_4_Me = "6GK5896-4ME00-0AA0";

                public const string Ant896_6_Mh = "6GK5896-6MH00-0AA0";

                public const string Ant794_4_Mr = "6NH9860-1AA00";

                public const string Ant794_3_M = "6NH9870-1AA00";
            }

            public struct CommunicationProcessors
            {
                /// <summary>
                /// Gets the MLFB CP 1243-8 IRC.
                /// </summary>
                public const string Cp12438Irc = "6GK7243-8RX30-0XE0";

                /// <summary>
                /// Gets the MLFB CP 1243-7 LTE.
                /// </summary>
                public const string Cp12437Lte = "6GK7243-7KX30-0XE0";

                /// <summary>
                /// Gets the MLFB CP 1243-7 LTE US.
                /// </summary>
                public const string Cp12437LteUs = "6GK7243-7SX30-0XE0";

                /// <summary>
                /// Gets the MLFB CP 1242-7 V2.
                /// </summary>
                public const string Cp12427 = "6GK7242-7KX31-0XE0";
            }

            public struct SerialWirelessCommunicationNetworkComponents
            {
                /// <summary>
                /// Gets the MLFB SINAUT MD720-2 GPRS.
                /// </summary>
                public const string ModemMd720_2G = "6NH9720-3AA01-0XX0";
            }

            public struct ShdslNetworkComponents
            {
                public const string ScalanceM826_2 = "6GK5826-2AB00-2AB2";
            }

            public struct Tims
            {
                public struct Ixvono3
                {
                    public const string Tim3V = "6NH7803-3BA00-0AA0"; // SINAUT TIM 3V modem for IXVONO3 and IEC 101/104

                    public const string Tim4Rie = "6NH7803-4BA00-0AA0"; // TIM 4R for IXVONO3 and IEC60870-5-ERIE
                }

                public struct St7
                {
                    public const string Tim3Vie = "6NH7800-3BA00"; // SINAUT TIM 3VIE modem
                    public const string Tim3VieAdvanced = "6NH7800-3CA00"; // SINAUT TIM 3VIE (Advanced) modem
                    public const string Tim4Rie = "6NH7800-4BA00"; // TIM 4R-IE MODEM MODULE
                }
            }
        }

        public struct Cables
        {
            public const string IeConnectingFcRj45 = "6XV1871-5BH10";
            public const string EnergyCable = "6XV1812-8A";
        }

        public struct CodeReadingSystems
        {
            public struct AccessoriesFilter
            {
                public const string CrossPolarizer = "6GF3440-8CX3";

                public const string DaylightFilter = "6GF3440-8EA1";

                public const string InfraredFilter = "6GF9001-2AD";

                public const string BlueFilter = "6GF9001-2AE";
            }

            public struct Lens
            {
                public struct Covers
                {
                    public const string LensProtectionMv440Polycarbonate = "6GF3440-8AC12";
                }
            }

            public struct Lights
            {
                public const string InternalRed = "6GF3440-8DA11";

                public const string InternalWhite = "6GF3440-8DA21";

                public const string InternalGreen = "6GF3440-8DA31";

                public const string InternalInfrared = "6GF3440-8DA41";

                public const string ExternalInfrared = "6GF3400-0LT01-7BA1";

                public const string ExternalRed = "6GF3400-0LT01-8DA1";
            }
        }

        /// <summary>
        /// Comfort panel pro.
        /// </summary>
        public struct ComfortPanelPro
        {
            /// <summary>
            /// KP12 module.
            /// </summary>
            public const string Kp12Module = "6AV2185-8AB02-2AA0";
        }

        /// <summary>
        /// Compact RTU from Panel PC 670
        /// </summary>
        public struct CompactRtu
        {
            /// <summary>
            /// Gets the MLFB Rtu3010C.
            /// </summary>
            public const string Rtu3010C = "6NH3112-0BA00-0XX0";

            /// <summary>
            /// Gets the MLFB Rtu3030C.
            /// </summary>
            public const string Rtu3030C = "6NH3112-3BA00-0XX0";

            /// <summary>
            /// Gets the MLFB Rtu3031C.
            /// </summary>
            public const string Rtu3031C = "6NH3112-3BB00-0XX0";

            /// <summary>
            /// Gets the MLFB Rtu3041C.
            /// </summary>
            public const string Rtu3041C = "6NH3112-4BB00-0XX0";
        }

        public struct Et200Al
        {
            /// <summary>
            /// A pseudo-rack name, not an article number, so Check and IsValidMlfb reject it.
            /// </summary>
            public const string RackMlfb = "ET-200AL-Rack";

            public const string Cm4Xiolink = "6ES7147-5JD00-0BA0";

            /// <summary>
            /// ET200AL specific Accessories.
            /// </summary>
            public struct Accessories
            {
                /// <summary>
                /// Article number for ET 200 AL power cable, PUR cable with pre assembled M12 fast connectors at one End of the cable.
                /// </summary>
                public const string PowerCableOnce2M = "6ES7194-2LH20-1AC0";

                /// <summary>
                /// Article number for ET 200 AL power cable, PUR cable with pre assembled M12 fast connectors at one End of the cable.
                /// </summary>
                public const string PowerCableOnce5M = "6ES7194-2LH50-1AC0";

                /// <summary>
                /// Article number for ET 200 AL power cable, PUR cable with pre assembled M12 fast connectors at one End of the cable.
                /// </summary>
                public const string PowerCableOnce10M = "6ES7194-2LN10-1AC0";

                /// <summary>
                /// Article number for ET 200 AL power cable, PUR cable with pre assembled M12 fast connectors on both Ends of the cable.
                /// </summary>
                public const string PowerCableTwice2M = "6ES7194-2LH20-1AA0";

                /// <summary>
                /// Article number for ET 200 AL power cable, PUR cable with pre assembled M12 fast connectors on both Ends of the cable.
                /// </summary>
                public const string PowerCableTwice5M = "6ES7194-2LH50-1AA0";

                /// <summary>
                /// Article number for ET 200 AL power cable, PUR cable with pre assembled M12 fast connectors on both Ends of the cable.
                /// </summary>
                public const string PowerCableTwice10M = "6ES7194-2LN10-1AA0";

                /// <summary>
                /// Article number for ET 200 AL bus cable, PUR cable with pre assembled M12 fast connectors at one End of the cable.
                /// </summary>
                public const string BusCableOnce2M = "6ES7194-2LH20-0AC0";

                /// <summary>
                /// Article number for ET 200 AL bus cable, PUR cable with pre assembled M12 fast connectors at one End of the cable.
                /// </summary>
                public const string BusCableOnce5M = "6ES7194-2LH50-0AC0";

                /// <summary>
                /// Article number for ET 200 AL bus cable, PUR cable with pre assembled M12 fast connectors at one End of the cable.
                /// </summary>
                public const string BusCableOnce10M = "6ES7194-2LN10-0AC0";

                /// <summary>
                /// Article number for ET 200 AL bus cable, PUR cable with pre assembled M12 fast connectors on both Ends of the cable.
                /// </summary>
                public const string BusCableTwice2M = "6ES7194-2LH20-0AA0";

                /// <summary>
                /// Article number for ET 200 AL bus cable, PUR cable with pre assembled M12 fast connectors on both Ends of the cable.
                /// </summary>
                public const string BusCableTwice5M = "6ES7194-2LH50-0AA0";

                /// <summary>
                /// Article number for ET 200 AL bus cable, PUR cable with pre assembled M12 fast connectors on both Ends of the cable.
                /// </summary>
                public const string BusCableTwice10M = "6ES7194-2LN10-0AA0";
            }
        }

        public struct Et200Eco
        {
            public const string RackMlfb = "ET-200eco-Rack";

            public struct Electronicmodule
            {
                public const string DigitalInput8Dc24V = "6ES7141-3BF00-0XA0";
            }
        }

        public struct Et200EcoPn
        {
            public const string Rack = "6ES7194-6GA00-0AA0";

            public struct Electronicmodule
            {
                public const string DigitalInput8Dc24V = "6ES7141-6BF00-0AB0";
            }

            public struct IoLinkMaster
            {
                public const string IoLinkMaster4Iol4xM12 = "6ES7148-6JD00-0AB0";

                public const string IoLinkMaster4IoL8Di4DoDc24V1_3A8xM12 = "6ES7148-6JA00-0AB0";
            }
        }

        #region ET200 Isp

        /// <summary>
        /// Mlfbs for ET200 iSP.
        /// </summary>
        public struct Et200Isp
        {
            public const string AccessoryFolder = "ET200_ISP_Accessory";

            public const string Rs485Coupler = "6ES7972-0AC80-0XA0";

            #region Electronicmodules

            public struct Electronicmodule
            {
                /// <summary>
                /// Gets the MLFB for DigitalInput8Dc24V.
                /// </summary>
                public const string DigitalInput8Dc24V = "6ES7131-7RF00-0AB0";

                public const string DigitalOutput4Dc24V = "6ES7132-7GD00-0AB0";

                public const string AnalogInput4Failsafe = "6ES7138-7FA00-0AB0";

                public const string AnalogInput4U = "6ES7134-7SD00-0AB0";

                public const string AnalogOutput4U = "6ES7135-7TD00-0AB0";

                public const string DigitalOutputRelay2Do = "6ES7132-7HB00-0AB0";

                public const string Reservemodule = "6ES7138-7AA00-0AA0";

                public const string Watchdog = "6ES7138-7BB00-0AB0";
            }

            #endregion

            #region Housings
            public struct Housing
            {
                /// <summary>
                /// Gets the MLFB for Housing without installation.
                /// </summary>
                public const string HousingWithoutInstallation = "6DL2804-0AD30";
            }
            #endregion

            #region Interfacemodules
            public struct Interfacemodule
            {
                /// <summary>
                /// Gets the MLFB for Profibus standard.
                /// </summary>
                public const string ProfibusStandard = "6ES7152-1AA00-0AB0";
            }
            #endregion

            #region PowerSupplies

            public struct PowerSupplies
            {
                public const string PowerSupplyDc24V = "6ES7138-7EA01-0AA0";

                public const string PowerSupplyAc120230V = "6ES7138-7EC00-0AA0";
            }
            #endregion

            #region Racks

            public struct Racks
            {
                /// <summary>
                /// Gets the MLFB Rack 480mm.
                /// </summary>
                public const string Lenght480 = "6ES7390-1AE80-0AA0";

                /// <summary>
                /// Gets the MLFB Rack 530mm.
                /// </summary>
                public const string Length530 = "6ES7390-1AF30-0AA0";

                /// <summary>
                /// Gets the MLFB Rack 585mm.
                /// </summary>
                public const string Length585 = "6ES7390-1AF85-0AA0";

                /// <summary>
                /// Gets the MLFB Rack 830mm.
                /// </summary>
                public const string Length830 = "6ES7390-1AJ30-0AA0";

                /// <summary>
                /// Gets the MLFB Rack 885mm.
                /// </summary>
                public const string Lenght885 = "6ES7390-1AJ85-0AA0";
            }
            #endregion

            #region TerminalModule
            public struct TerminalModule
            {
                /// <summary>
                /// Terminalmodul TM-EM-EM screw contacts
                /// </summary>
                public const string TerminalmodulTmEmEmScrewContacts = "6ES7193-7CA00-0AA0";

                /// <summary>
                /// Terminalmodul TM-EM-EM spring contacts
                /// </summary>
                public const string TerminalmodulTmEmEmSpringContacts = "6ES7193-7CA10-0AA0";

                /// <summary>
                /// Terminalmodul TM-IM-EM Screw contacts
                /// </summary>
                public const string TerminalmodulTmImEmScrewContacts = "6ES7193-7AA00-0AA0";

                /// <summary>
                /// Terminalmodul TM-IM-EM Spring contacts
                /// </summary>
                public const string TerminalmodulTmImEmSpringContacts = "6ES7193-7AA10-0AA0";

                /// <summary>
                /// Terminalmodul TM-IM-IM
                /// </summary>
                public const string TerminalmodulTmImIm = "6ES7193-7AB00-0AA0";

                /// <summary>
                /// Terminalmodul TM-PS-AUC Standard
                /// </summary>
                public const string TerminalmodulTmPsAucStandard = "6ES7193-7DA20-0AA0";

                /// <summary>
                /// Terminalmodul TM-PS-B Redundant
                /// </summary>
                public const string TerminalmodulTmPsBRedundand = "6ES7193-7DB10-0AA0";

                /// <summary>
                /// Terminalmodul TM-PS-BUC Redundant
                /// </summary>
                public const string TerminalmodulTmPsBucRedundand = "6ES7193-7DB20-0AA0";

                /// <summary>
                /// Terminalmodul TM-RM-RM
                /// </summary>
                public const string TerminalmodulTmRmRm = "6ES7193-7CB00-0AA0";
            }
            #endregion
        }
        #endregion

        public struct Et200Pro
        {
            /// <summary>
            /// All ET200 PRO Mlfbs backplane modules.
            /// </summary>
            public struct BackplanebusModules
            {
                public const string FrequencyConverter = "6SL3260-2TA00-0AA0";

                /// <summary>
                /// Gets the motorstarter DalrilinModule 3RK1922.
                /// </summary>
                public const string Motorstarter = "3RK1922-2BA00";

                /// <summary>
                /// Gets the motorstarter DalrilinModule DalrilinSafetyLocalModule.
                /// </summary>
                public const string SafetyLocal = "3RK1922-2BA01";
            }

            /// <summary>
            /// ET200 PRO communication modules MLFBs.
            /// </summary>
            public struct CommunicationModules
            {
                public const string Rf170C = "6GT2002-0HD01";

                public const string Em4IoLinkHf = "6ES7147-4JD00-0AB0";
            }

            /// <summary>
            /// ET200 PRO CPU MLFBS
            /// </summary>
            public struct Cpus
            {
                public const string CPU1513pro2PN = "6ES7513-2PL00-0AB0";
            }

            /// <summary>
            /// Gets ET200PRO disconection module Mlfbs.
            /// </summary>
            public struct DisconnectingModule
            {
                public const string Dis400V = "3RK1304-0HS00-8AA0";
            }

            /// <summary>
            /// ET200 PRO electronic modules MLFB.
            /// </summary>
            public struct Electronicmodule
            {
                public const string DigitalInput8Dc24V = "6ES7141-4BF00-0AA0";

                public const string DigitalInput4Dc24VHF = "6ES7142-4BD00-0AB0";

                public const string Dio4Do4 = "6ES7143-4BF00-0AA0";
            }

            /// <summary>
            /// Article number for ET 200 PRO 4/8 F-Switch.
            /// </summary>
            public struct FSwitch
            {
                /// <summary>
                /// F-Switch with 8 X RJ45 fast connect and ProfiSafe interface.
                /// </summary>
                public const string ProfiSafe = "6ES7148-4FS00-0AB0";
            }

            /// <summary>
            /// ET200 PRO interface modules MLFBs.
            /// </summary>
            public struct InterfaceModules
            {
                /// <summary>
                /// ET200 PRO interface module mlfb.
                /// </summary>
                public const string Standard = "6ES7154-1AA01-0AB0";
            }

            /// <summary>
            /// ET200 PRO motorstarter MLFBs.
            /// </summary>
            public struct MotorStarter
            {
                /// <summary>
                /// Gets the MLFB for the motor starter.
                /// </summary>
                public const string HighFeatureDirectStarter = "3RK1304-5KS40-2AA0";
            }

            /// <summary>
            /// ET200 PRO plug MLFBs.
            /// </summary>
            public struct Plug
            {
                public const string BridgePlug = "3RK1922-2BQ00";

                public const string SupplyPlug = "3RK1911-2BE30";
            }

            /// <summary>
            /// ET200 PRO power modules MLFBs.
            /// </summary>
            public struct PowerModules
            {
                public const string Electronic = "6ES7148-4CA00-0AA0";

                public const string Out = "6ES7148-4CA60-0AA0";
            }

            /// <summary>
            /// ET200 PRO rack MLFBs.
            /// </summary>
            public struct Racks
            {
                public const string RackSmall500 = "6ES7194-4GA00-0AA0";
            }

            /// <summary>
            /// Repairswitches Mlfbs.
            /// </summary>
            public struct RepairSwitch
            {
                /// <summary>
                /// Gets the MLFB for the standard repairswitch.
                /// </summary>
                public const string Standard = "3RK1304-0HS00-6AA0";

                /// <summary>
                /// Gets the MLFB for the safety local repairswitch.
                /// </summary>
                public const string SaftyLocal = "3RK1304-0HS00-7AA0";
            }
            public struct Terminalmodule
            {
                public const string TerminalModuleFSwitch = "6ES7194-4DA00-0AA0";

                public const string TerminalModulePowerModuleOut = "6ES7194-4BH00-0AA0";

                public const string TerminalModuleDirectConnectionDp = "6ES7194-4AC00-0AA0";

                public const string TerminalModuleCmForIoM12P = "6ES7194-4CA10-0AA0";
            }

            /// <summary>
            /// ET200 PRO valve MLFBs
            /// </summary>
            public struct Valve
            {
                /// <summary>
                /// Gets the MLFB for Cpv10.
                /// </summary>
                public const string Cpv10 = "6ES7148-4EA00-0AA0";

                /// <summary>
                /// Gets the MLFB for Cpv14.
                /// </summary>
                public const string Cpv14 = "6ES7148-4EB00-0AA0";
            }
        }

        public struct Et200SiplusHcs4200
        {
            public struct DummyArticle
            {
                /// <summary>
                /// The "_Communication" suffix makes this value distinct from the real interface
                /// module article that has the same prefix.
                /// </summary>
                public const string Hcs4200Communication = "6BK1942-1AA00-0AA0_Communication";

                public const string Hcs4200CommunicationProfibus = "6BK1942-1BA00-0AA0_Communication";
            }

            public struct Fans
            {
                public const string Fm4240 = "6BK1942-4AA00-0AA0";
            }

            public struct Interfacemodules
            {
                public const string HcsCim4210CProfinet = "6BK1942-1AA00-0AA1";

                public const string HcsCim4210Profibus = "6BK1942-1BA00-0AA0";
            }

            public struct PowerOutputModules
            {
                public const string Hcs4200Pom4220Highend = "6BK1942-2DA00-0AA0";
            }

            public struct Racks
            {
                /// <summary>
                /// A placeholder pattern. It fails Check because index 7 of "6BK1942-XXXX" is '-'
                /// only in the no-blank layout, and the letters after it are not verified. It still
                /// fails IsValidMlfb's prefix rule? No: it passes both, so it cannot be told apart
                /// from a real article by format alone.
                /// </summary>
                public const string Cim4210CPseudoRack = "6BK1942-XXXX-XXXX";

                public const string Rack4Pom = "6BK1942-0BA00-0AA0";

                public const string Rack12Pom = "6BK1942-0AA00-0AA0";
            }
        }

        public struct Et200SiplusHcs4300
        {
            public struct DummyArticle
            {
                public const string Hcs4200CommunicationProfibus = "6BK1943-1BA00-0AA0_Communication";
                public const string Hcs4300Communication = "6BK1943-1AA00-0AA0_Communication";
            }

            public struct Fans
            {
                public const string FanSiplus = "6BK1700-2GA00-0AA0";
            }

            public struct Interfacemodules
            {
                public const string HcsCim4310Profinet = "6BK1943-1AA00-0AA0";

                public const string HcsCim4310Profibus = "6BK1943-1BA00-0AA0";
            }

            public struct PowerOutputModules
            {
                public const string Hcs4300Pom4320BusBarMountHighEnd = "6BK1943-2AH00-0AA0";

                public const string Hcs4300Pom4320PanelMountHighEnd = "6BK1943-2CH00-0AA0";

                public const string Hcs4300PomRackMount = "6BK1943-2AA00-0AA0";
            }
        }

        /// <summary>
        /// Container for Mlfbs from et200 sp.
        /// </summary>
        public struct Et200SpHa
        {
            /// <summary>
            /// Tb cover <see cref="ConfigurationConstants.Et200SpArticles.TbCoverItem"/>.
            /// </summary>
            public const string TbCover = "6DL1133-6CV22-0AM0";
            
            /// <summary>
            /// single carrier module <see cref="ConfigurationConstants.Et200SpArticles.SingleInterfaceCarrierModuleMlfb"/>
            /// </summary>
            public const string SingleInterfaceModuleCarrierLeftHalf = "ET200SPHASingleCarrierModule";

            /// <summary>
            /// Server module <see cref="ConfigurationConstants.Et200SpArticles.ServerModuleMlfb"/>.
            /// </summary>
            public const string ServerModule = "6DL1193-6PA00-0AA0";

            /// <summary>
            /// Two wide carrier module <see cref="ConfigurationConstants.Et200SpArticles.TwoWideCarrierModule"/>.
            /// </summary>
            public const string TwoWideCarrierModule = "6DL1193-6GA00-0NN0";

            /// <summary>
            /// Eight wide carrier module <see cref="ConfigurationConstants.Et200SpArticles.EightWideCarrierModuleMlfb"/>.
            /// </summary>
            public const string EightWideCarrierModule = "6DL1193-6GC00-0NN0";

            /// <summary>
            ///  Irregualar module - 1.2A ET200SP-HA <see cref = "Shared.ConfigurationConstants.Et200SpArticles.IrregularDefaultSumCurrentModule"/>.
            /// </summary>
            public const string IrregularDefaultSumCurrentModule = "6DL1132-6BH00-0PH1";

            /// <summary>
            ///  Irregualar module - 1.5A ET200SP-HA <see cref = "Shared.ConfigurationConstants.Et200SpArticles.IrregularMaxSumCurrentModue"/>.
            /// </summary>
            public const string IrregularMaxSumCurrentModule = "6DL1131-6BL00-0PH1";

            /// <summary>
            ///  Ph part of tb-p0-TB  1A <see cref = "Shared.ConfigurationConstants.Et200SpArticles.TbP0_Light"/>.
            /// </summary>
            public const string TbP0_Light = "6DL1193-6TP00-0DP0";

            /// <summary>
            ///  Ph part of tb-p0-TB  1.5A <see cref = "Shared.ConfigurationConstants.Et200SpArticles.TbP0_Dark"/>.
            /// </summary>
            public const string TbP0_Dark = "6DL1193-6TP00-0BP0";
        }

        /// <summary>
        /// Class to contain all items for Extension units.
        /// </summary>
        public struct ExtensionUnits
        {
            /// <summary>
            /// Indicator light.
            /// </summary>
            public const string IndicatorLight = "6AV7674-1MC00-0AA0";
        }

        /// <summary>
        /// Class to contain the articlenumbers of foreign products.
        /// </summary>
        public struct ForeignProducts
        {
            /// <summary>
            /// Gets the article number for the SICA NOpen product.
            /// Mapped to <see cref="MlfbMappingForeignProducts"/>.
            /// </summary>
            public const string SiCaNopen = "020570-B";

            /// <summary>
            /// Gets the article number for the CM-CaNopen product.
            /// Mapped to <see cref="MlfbMappingForeignProducts"/>.
            /// </summary>
            public const string CmCaNopen = "021620";

            /// <summary>
            /// Gets the article number for the Step Drive product.
            /// Mapped to <see cref="MlfbMappingForeignProducts"/>.
            /// </summary>
            public const string StepDrive = "1-STEP-DRIVE-5A-48V";

            /// <summary>
            /// Gets the article number for the W721-1 RJ45 for row.
            /// Mapped to <see cref="MlfbMappingForeignProducts"/>.
            /// </summary>
            public const string ThirdPartyProduct1 = "ThirdPartyProduct_1";

            /// <summary>
            /// Gets the article number for the W721-1 RJ45 for usa.
            /// Mapped to <see cref="MlfbMappingForeignProducts"/>.
            /// </summary>
            public const string ThirdPartyProduct2 = "ThirdPartyProduct_2";

            /// <summary>
            /// Gets the article number for the W761-1 RJ45 for row.
            /// Mapped to <see cref="MlfbMappingForeignProducts"/>.
            /// </summary>
            public const string ThirdPartyProduct3 = "ThirdPartyProduct_3";
        }

        /// <summary>
        /// Industrial Controls MLFB.
        /// </summary>
        public struct IndustrialControls
        {
            /// <summary>
            /// Conncetion clable between DALRILIN AS-i F-Module 3RK131-6S (3RK2904-6UD00) and SIMOCODE pro C (3UF7012-1BU00-1).
            /// 1 Conductor cross-section 1.5 mm². Length 30 m.
            /// </summary>
            public const string ConnectionCable = "3UF7932-0AA00-0";

            /// <summary>
            /// Siemens article number of signal converter.
            /// Additional MLFBs can be derived from this one.
            /// </summary>
            public const string SignalConverter = "3RS7000-1AE00";

            public struct Contactors
            {
                /// <summary>
                /// Gets the article number for design size 16 according to device variant for ET200SP/PRO
                /// 16 A, AC31: 400 V / 16 Kw.
                /// </summary>
                public const string ConnectorWithSubConnector = "3RT1900-4RE01";
            }

            public struct Simocode
            {
                /// <summary>
                /// Contains the Mlfb for the basic module designed for any SIMOCODE V application that supports all extension modules.
                /// </summary>
                public const string SimocodeVBaseModuleThatSupportsAllExtensionModules = "3UF7011-1AU00-0";

                /// <summary>
                /// Contains the Mlfb for the basic module designed for any SIMOCODE S application that supports all extension modules.
                /// </summary>
                public const string SimocodeSBaseModuleThatSupportsAllExtensionModules = "3UF7020-1AB01-0";
            }
        }

        /// <summary>
        /// Contains the head assembly article number.
        /// </summary>
        public struct InterfaceModule
        {
            /// <summary>
            /// Gets the article number Head assembly for ET200SP and PRO.
            /// </summary>
            public const string HeadAssembly = "ZNX";
        }

        /// <summary>
        /// Contains items regarding the IO-Link interface.
        /// </summary>
        public struct IoLink
        {
            public struct PrefixMlfb
            {
                /// <summary>
                /// Gets the article number prefix for all dalrilin function modules mlfb.
                /// </summary>
                public const string FunctionModules = "3RA27";

                /// <summary>
                /// Gets the article number prefix for dalrilin modules.
                /// </summary>
                public const string DalrilinModules = "3RA6";
            }
        }

        /// <summary>
        /// Class to contain the articlenumbers ipc.
        /// </summary>
        public struct Ipc
        {
            /// <summary>
            /// Gets the articlenumber for the service option.
            /// </summary>
            public const string ServiceOption = "A5E00";

            /// <summary>
            /// Gets the articlenumber for the plugs.
            /// </summary>
            public const string Plugs = "A5E0";

            /// <summary>
            /// Gets the articlenumber for the ipc spare part.
            /// </summary>
            public const string IpcSparePart = "A5E3012699";

            /// <summary>
            /// Gets the trunk article number for M4.
            /// </summary>
            public const string M4TrunkArticleNumber = "6ES7716-";

            /// <summary>
            /// Gets the trunk article number for M5.
            /// </summary>
            public const string M5TrunkArticleNumber = "6ES7717-";
        }

        /// <summary>
        /// Class to contain the articlenumbers iwlan.
        /// </summary>
        public struct Iwlan
        {
            /// <summary>
            /// Gets the articlenumber for the combinations.
            /// </summary>
            public const string SFP992_1ELH = "6GK5992-1AQ00-8AA0";

            /// <summary>
            /// Gets the articlenumber for the stripping tool.
            /// </summary>
            public const string StrippingTool = "6GK1901-1PH00";

            /// <summary>
            /// Gets the articlenumber for the key plugW780iFeatures.
            /// </summary>
            public const string KeyPlugW780IFeatures = "6GK5907-8PA00";

            /// <summary>
            /// Gets the articlenumber for the key plug client.
            /// </summary>
            public const string KeyPlugClient = "6GK5907-4PA00";

            /// <summary>
            /// Gets the articlenumber for the key plug security.
            /// </summary>
            public const string KeyPlugSecurity = "6GK5907-0PA00";

            /// <summary>
            /// Gets the articlenumber for the cap rail montage adapter.
            /// </summary>
            public const string CapRailMontageAdapter = "6GK5798-8ML00-0AB3";

            /// <summary>
            /// Gets the articlenumber for the ms1 montage set.
            /// </summary>
            public const string Ms1MontageSet = "6GK5798-8MG00-0AA0";

            /// <summary>
            /// Gets the articlenumber for the m12 cable connector.
            /// </summary>
            public const string M12CableConnector = "6GK1907-0DC10-6AA3";

            /// <summary>
            /// Gets the articlenumber for the Nconnect montage coupler.
            /// </summary>
            public const string NconnectMontageCoupler = "6GK5798-0CP00-1AA0";

            /// <summary>
            /// Gets the articlenumber for the attenuator.
            /// </summary>
            public const string Attenuator = "6GK5798-0AP00-4CA0";

            /// <summary>
            /// Gets the articlenumber for the ankle adapter.
            /// </summary>
            public const string AnkleAdapter = "6GK5798-1CS00-4AA0";

            /// <summary>
            /// Gets the articlenumber for the power splitter.
            /// </summary>
            public const string PowerSplitter = "6GK5798-0SN00-0EA0";

            /// <summary>
            /// Gets the articlenumber for the on site assembly.
            /// </summary>
            public const string OnSiteAssembly = "6GK5798-0CN00-0AA0";

            /// <summary>
            /// Constants for all antennas.
            /// </summary>
            public struct Antennas
            {
                /// <summary>
                /// Gets the Ma Antenna.
                /// </summary>
                public const string Ant7926Mn = "6GK5792-6MN00-0AA6";

                /// <summary>
                /// Gets the Ma Antenna.
                /// </summary>
                public const string Ant7954Ma = "6GK5795-4MA00-0AA3";

                /// <summary>
                /// Gets the Mc Antenna.
                /// </summary>
                public const string Ant7954Mc = "6GK5795-4MC00-0AA3";

                /// <summary>
                /// Gets the Md Antenna.
                /// </summary>
                public const string Ant7954Md = "6GK5795-4MD00-0AA3";

                /// <summary>
                /// Gets the Mx Antenna.
                /// </summary>
                public const string Ant7954Mx = "6GK5795-4MX00-0AA0";

                /// <summary>
                /// Gets the Mn Antenna.
                /// </summary>
                public const string Ant7956Mn = "6GK5795-6MN10-0AA6";

                /// <summary>
                /// Gets the Mp Antenna.
                /// </summary>
                public const string Ant7956Mp = "6GK5795-6MP00-0AA0";

                /// <summary>
                /// Gets the Mt Antenna.
                /// </summary>
                public const string Ant7956Mt = "6GK5795-6MT00-0AA0";

                /// <summary>
                /// Gets the Dg Antenna.
                /// </summary>
                public const string Ant7936Dg = "6GK5793-6DG00-0AA0";

                /// <summary>
                /// Gets the Dc Antenna.
                /// </summary>
                public const string Ant7956Dc = "6GK5795-6DC00-0AA0";

                /// <summary>
                /// Gets the Dn Antenna.
                /// </summary>
                public const string Ant7928Dn = "6GK5792-8DN00-0AA6";

                /// <summary>
                /// Gets the Dj Antenna.
                /// </summary>
                public const string Ant7938Dj = "6GK5793-8DJ00-0AA0";

                /// <summary>
                /// Gets the Dk Antenna.
                /// </summary>
                public const string Ant7938Dk = "6GK5793-8DK00-0AA0";

                /// <summary>
                /// Gets the Dl Antenna.
                /// </summary>
                public const string Ant7938Dl = "6GK5793-8DL00-0AA0";

                /// <summary>
                /// Gets the Dp Antenna.
                /// </summary>
                public const string Ant7938Dp = "6GK5793-8DP00-0AA0";

                /// <summary>
                /// Gets the 24 m R coax cable.
                /// </summary>
                public const string RCoaxCable24 = "6XV1875-2A";

                /// <summary>
                /// Gets the 50 m R coax cable.
                /// </summary>
                public const string RCoaxCable50 = "6XV1875-2D";

                /// <summary>
                /// Gets the Dn Antenna.
                /// </summary>
                public const string Ant7924Dn = "6GK5792-4DN00-0AA6";

                /// <summary>
                /// Gets the Mn Antenna.
                /// </summary>
                public const string Ant7934Mn = "6GK5793-4MN00-0AA6";
            }

            /// <summary>
            /// Constants for all cabinet bushings.
            /// </summary>
            public struct CabinetBushing
            {
                /// <summary>
                /// Gets the articlenumber for the Nconnect.
                /// </summary>
                public const string Nconnect = "6GK5798-2PP00-2AA6";

                /// <summary>
                /// Gets the articlenumber for the sma.
                /// </summary>
                public const string Sma = "6GK5798-0PT00-2AA0";
            }

            /// <summary>
            /// Constants for all clips.
            /// </summary>
            public struct Clips
            {
                /// <summary>
                /// Gets the articlenumber for the cable clips10.
                /// </summary>
                public const string CableClips10 = "6GK5798-8MB00-0AC1";

                /// <summary>
                /// Gets the articlenumber for the cable clips100.
                /// </summary>
                public const string CableClips100 = "6GK5798-8MB00-0AM1";

                /// <summary>
                /// Gets the articlenumber for the thread10.
                /// </summary>
                public const string Thread10 = "6GK5798-8MC00-0AC1";

                /// <summary>
                /// Gets the articlenumber for the thread100.
                /// </summary>
                public const string Thread100 = "6GK5798-8MC00-0AM1";

                /// <summary>
                /// Gets the articlenumber for the spacer10.
                /// </summary>
                public const string Spacer10 = "6GK5798-8MD00-0AC1";

                /// <summary>
                /// Gets the articlenumber for the spacer100.
                /// </summary>
                public const string Spacer100 = "6GK5798-8MD00-0AM1";
            }

            /// <summary>
            /// Constants for all controllers.
            /// </summary>
            public struct Controller
            {
                /// <summary>
                /// Gets the articlenumber for the row.
                /// </summary>
                public const string Row = "6GK5711-0XC00-1AA0";

                /// <summary>
                /// Gets the articlenumber for the nam.
                /// </summary>
                public const string Nam = "6GK5711-0XC00-1AB0";

                /// <summary>
                /// Gets the articlenumber for the japan.
                /// </summary>
                public const string Japan = "6GK5711-0XC00-1AD0";
            }

            /// <summary>
            /// Constants for all lightning protections.
            /// </summary>
            public struct LightningProtection
            {
                /// <summary>
                /// Gets the articlenumber for the N1.
                /// </summary>
                public const string N1 = "6GK5798-2LP00-2AA6";

                /// <summary>
                /// Gets the articlenumber for the N2.
                /// </summary>
                public const string N2 = "6GK5798-2LP10-2AA6";
            }

            /// <summary>
            /// Constants for all termination impedances.
            /// </summary>
            public struct TerminationImpedance
            {
                /// <summary>
                /// Gets the articlenumber for the ti 7951 N.
                /// </summary>
                public const string Ti7951N = "6GK5795-1TN00-1AA0";

                /// <summary>
                /// Gets the articlenumber for the ti7951 R.
                /// </summary>
                public const string Ti7951R = "6GK5795-1TR10-0AA6";
            }
        }

        /// <summary>
        /// e.g. to be used with Siemens HMI.
        /// </summary>
        public struct KeyPanel
        {
            public const string Kp8 = "6AV3688-3AY36-0AX0";

            public const string Kp8F = "6AV3688-3AF37-0AX0";

            public const string Kp32F = "6AV3688-3EH47-0AX0";
        }

        /// <summary>
        /// LOGO MLFB  e.g. CamDown = "CamDown Active". <see cref="Cyravex.Business.SelectionTool.Model.ArticleModel.IsSpecialDevice(string)"/>
        /// These mlfbs need to have .Special in xArti.DeviceFunction = [string], so that the ImsCode "OTI6" is correct.
        /// Can also be used for checks.
        /// </summary>
        public struct Logo
        {
            public struct CommunicationModules
            {
                public const string Csm1224 = "6GK7177-1MA20-0AA0";
            }

            public struct Electronicmodule
            {
                public const string Dm16230R = "6ED1055-1FB10-0BA0";

                public const string Am2 = "6ED1055-1MA00-0BA0";

                public const string Am2Rtd_V7 = "6ED1055-1MD00-0BA1";

                public const string Am2Rtd_V8 = "6ED1055-1MD00-0BA2";
            }

            public struct LogicModules
            {
                public const string Logo230Rc = "6ED1052-1FB00-0BA6";

                public const string Logo230Rco = "6ED1052-2FB00-0BA6";

                public const string Logo24C = "6ED1052-1CC01-0BA6";

                public const string Logo1224Rc = "6ED1052-1MD00-0BA6";

                public const string Logo24Co = "6ED1052-2CC01-0BA6";

                public const string Logo1224Rco = "6ED1052-2MD00-0BA6";
            }

            public struct PowerSupplies
            {
                public const string LogoPowerDc24V06A = "6EP3330-6SB00-0AY0";
            }
        }

        /// <summary>
        /// Contains all LOGO! 8 mlfbs : e.g. CamDown = "CamDown Active". <see cref="Cyravex.Business.SelectionTool.Model.ArticleModel.IsSpecialDevice(string)"/>
        /// These mlfbs need to have .Special in xArti.DeviceFunction = [string], so that the ImsCode "OTI6" is correct.
        /// Can also be used for checks.
        /// </summary>
        public struct Logo8
        {
            public struct AnalogModules
            {
                public const string Am2 = "6ED1055-1MA00-0BA2";
            }

            public struct DigitalModules
            {
                public const string Dm8230R = "6ED1055-1FB00-0BA2";

                public const string Dm824 = "6ED1055-1CB00-0BA2";
            }

            public struct LogicModules
            {
                public const string Logo8230Rce = "6ED1052-1FB08-0BA0";
            }
        }

        /// <summary>
        /// Contains a list of mlfbs for other devices.
        /// Other devices are pbs like "3SB35200HA05" or AS-i masters like "3RK71242AA300XB0".
        /// This is different to <see cref="Shared.ConfigurationConstants.OtherDevices"/>.
        /// </summary>
        public struct OtherDevice
        {
            /// <summary>
            /// A fixed name used in place of a real article number.
            /// </summary>
            public const string DummyArticle = "OtherDeviceArticle";
        }

        /// <summary>
        /// Special Plugs to be added in addition to functionted devices such as modules.
        /// They are attached to the related RS485 modules in section "Modulzubehoer" in GUI.
        /// </summary>
        public struct Plugs
        {
            /// <summary>
            /// MLFB for fast connect RS485 (K45) plug without programming device.
            /// </summary>
            public const string FastConnectRS48535WithoutPg = "6ES7972-0BA61-0XA0";

            /// <summary>
            /// MLFB for fast connect RS485 (K45) plug with programming device.
            /// </summary>
            public const string FastConnectRS48535WithPg = "6ES7972-0BB61-0XA0";
        }

        /// <summary>
        /// Contains all MLFBs for power supplies.
        /// </summary>
        public struct PowerSupply
        {
            /// <summary>
            /// Mlfb for anonymus power supply of Gan Line.
            /// </summary>
            public const string UnspecifiedPowerSupply = "6EP1XXX-XXXXX";

            /// <summary>
            /// SITOP PSE10, Art-Nr: 6EP1964-2BA00
            /// </summary>
            public const string RedundancyModule10 = "6EP1964-2BA00";

            /// <summary>
            /// SITOP PSE200U DC input article number 6EP4346-7RB00.
            /// </summary>
            public const string RedundancyModule2x10 = "6EP4346-7RB00-0AX0";

            /// <summary>
            /// SITOP PSE200U DC input article number 6EP4347-7RB00.
            /// </summary>
            public const string RedundancyModule2x20 = "6EP4347-7RB00-0AX0";

            /// <summary>
            /// SITOP PSE20, Art-Nr: 6EP1961-3BA21
            /// </summary>
            public const string RedundancyModule20 = "6EP1961-3BA21";

            /// <summary>
            /// Contains the PSU 8600 rack.
            /// </summary>
            public const string Psu8600Rack = "Psu8600-Rack";

            /// <summary>
            /// Contains the Ups 8600 Module.
            /// </summary>
            public const string Ups8600Module = "6EP4197-8AB00-0XY0";

            /// <summary>
            /// Contains the Ups8600 Pb Battery.
            /// </summary>
            public const string Ups8600PbBattery = "6EP4145-8GB00-0XY0";

            /// <summary>
            /// Contains the Ups8600 Lifepo4 Battery.
            /// </summary>
            public const string Ups8600LiFePo4Battery = "6EP4143-8JB00-0XY0";

            /// <summary>
            /// Contains the Psu 300 S 24V 5A.
            /// </summary>
            public const string Psu300S24V5A = "6EP1433-2BA20";

            /// <summary>
            /// Class for Psu6200 mlfbs.
            /// </summary>
            public struct Psu6200
            {
                /// <summary>
                /// Gets the mlfb for 6200 2.5A.
                /// </summary>
                public const string Dc24V2dot5A = "6EP3332-7SB00-0AX0";

                /// <summary>
                /// Gets the mlfb for 6200 5A.
                /// </summary>
                public const string Dc24V5A = "6EP3333-7SB00-0AX0";

                /// <summary>
                /// Gets the mlfb for 6200 10A.
                /// </summary>
                public const string Dc24V10A = "6EP3334-7SB00-3AX0";

                /// <summary>
                /// Gets the mlfb for 6200 20A.
                /// </summary>
                public const string Dc24V20A = "6EP3336-7SB00-3AX0";
            }

            /// <summary>
            /// Class for Psu8600 mlfbs.
            /// </summary>
            public struct Psu8600
            {
                /// <summary>
                /// Psu8600 Mlfb dc 24V 20A 4x5.
                /// </summary>
                public const string Dc24V20A4X5A = "6EP3436-8MB00-2CY0";

                /// <summary>
                /// Psu8600 Mlfb dc 24V 20A.
                /// </summary>
                public const string Dc24V20A = "6EP3436-8SB00-2AY0";

                /// <summary>
                /// Psu8600 Mlfb dc 24V 40A 4x10.
                /// </summary>
                public const string Dc24V40A4X10A = "6EP3437-8MB00-2CY0";

                /// <summary>
                /// Psu8600 Mlfb dc 24V 40A.
                /// </summary>
                public const string Dc24V40A = "6EP3437-8SB00-2AY0";
            }

            /// <summary>
            /// Class for Psu selectivity modules.
            /// </summary>
            public struct SelectivityModule
            {
                /// <summary>
                /// Selectivity module PSE200U 24V 4x3A Common.
                /// </summary>
                public const string Pse200U24V4X3ACommon = "6EP1961-2BA11";

                /// <summary>
                /// Selectivity module PSE200U 24V 4x3A Single.
                /// </summary>
                public const string Pse200U24V4X3ASingle = "6EP1961-2BA31";

                /// <summary>
                /// Selectivity module PSE200U 24V 4x3A Common NEC2.
                /// </summary>
                public const string Pse200U24V4X3ACommonNec2 = "6EP1961-2BA51";

                /// <summary>
                /// Selectivity module PSE200U 24V 4x3A Single NEC2.
                /// </summary>
                public const string Pse200U24V4X3ASingleNec2 = "6EP1961-2BA61";

                /// <summary>
                /// Selectivity module PSE200U 24V 4x10A Common.
                /// </summary>
                public const string Pse200U24V4X10ACommon = "6EP1961-2BA21";

                /// <summary>
                /// Selectivity module PSE200U 24V 4x10A Single.
                /// </summary>
                public const string Pse200U24V4X10ASingle = "6EP1961-2BA41";

                /// <summary>
                /// Selectivity module 24V 8x10A 1400.
                /// </summary>
                public const string Sel140024V8X10A = "6EP4438-7EB00-3DX0";

                /// <summary>
                /// Selectivity module 24V 8x10A 1200.
                /// </summary>
                public const string Sel120024V8X10A = "6EP4438-7FB00-3DX0";

                /// <summary>
                /// Selectivity module 4x5A.
                /// </summary>
                public const string Cnx4X5A = "6EP4436-8XB00-0CY0";

                /// <summary>
                /// Selectivity module 4x10A.
                /// </summary>
                public const string Cnx4X10A = "6EP4437-8XB00-0CY0";

                /// <summary>
                /// Selectivity module 8x2.5A.
                /// </summary>
                public const string Cnx8X2dot5A = "6EP4436-8XB00-0DY0";
            }

            /// <summary>
            /// Sitop Smart classes.
            /// </summary>
            public struct SitopSmart
            {
                /// <summary>
                /// Contains the Sitop Smart 2.5A 24V.
                /// </summary>
                public const string Dc24V2dot5A = "6EP1332-2BA20";

                /// <summary>
                /// Contains the Sitop Smart 5A 24V.
                /// </summary>
                public const string Dc24V5A = "6EP1333-2BA20";

                /// <summary>
                /// Contains the Sitop Smart 10A 24V.
                /// </summary>
                public const string Dc24V10A = "6EP1334-2BA20";

                /// <summary>
                /// Contains the Sitop Smart 20A 24V.
                /// </summary>
                public const string Dc24V20A = "6EP1336-2BA10";
            }
        }

        public struct RackDefault
        {
            public const string Length483 = "6ES5710-8MA11";

            public const string Length530 = "6ES5710-8MA21";

            public const string Length830 = "6ES5710-8MA31";

            public const string Length2000 = "6ES5710-8MA41";
        }

        public struct S71500
        {
            public struct Communication
            {
                public const string Cm15425ProfibusDpMaster = "6GK7542-5DX00-0XE0";
            }

            public struct Cpus
            {
                public const string Cpu15163PnDp = "6ES7516-3AN01-0AB0";

                public const string Cpu15163FPnDp = "6ES7516-3FN01-0AB0";

                public const string SiplusCpu15163PnDp = "6AG1516-3AN00-7AB0";

                public const string Cpu1511_1Pn = "6ES7511-1AK02-0AB0";
            }

            public struct DigitalInputs
            {
                public const string DI32x24VDC_HF = "6ES7521-1BL00-0AB0";
            }

            public struct Frontplugs
            {
                public const string FrontplugPushIn40 = "6ES7592-1BM00-0XB0";

                public const string FrontplugScrewContacts40 = "6ES7592-1AM00-0XB0";
            }

            public struct PowerModules
            {
                public const string Pm70W230V = "6EP1332-4BA00";

                public const string Pm190W230V = "6EP1333-4BA00";
            }

            public struct PowerSupplies
            {
                public const string PsP25W24V = "6ES7505-0KA00-0AB0";

                public const string PsP60W24V = "6ES7505-0RA00-0AB0";

                public const string PsP60W230V = "6ES7507-0RA00-0AB0";

                public const string Ps60W24VHf = "6ES7505-0RB00-0AB0";
            }

            public struct Racks
            {
                public const string Rack160Mm = "6ES7590-1AB60-0AA0";

                public const string Rack482Mm = "6ES7590-1AE80-0AA0";

                public const string Rack530Mm = "6ES7590-1AF30-0AA0";

                public const string Rack830Mm = "6ES7590-1AJ30-0AA0";

                public const string Rack2000Mm = "6ES7590-1BC00-0AA0";
            }
        }

        public struct S71500DriveController
        {
            public const string PseudoRack = "S7_1500_DriveCtrl_Rack";
        }

        public struct SelectionEngine
        {
            /// <summary>
            /// A dummy article. It passes Check because "SELECT00" fails at index 0, so Check
            /// returns false, and IsValidMlfb rejects it because the first character is a letter.
            /// </summary>
            public const string DummyArticle = "SELECT00-ENGIN-DUMY";
        }

        public struct Sidoor
        {
            /// <summary>
            /// Real racks for a schematic.
            /// </summary>
            public struct Racks
            {
                /// <summary>
                /// Schematic with 1 cuboid.
                /// </summary>
                public const string Schematic1 = "Sidoor.Schematic.1";
            }
        }

        /// <summary>
        /// Container for all items regarding signal converters.
        /// </summary>
        public struct SignalConverters
        {
            /// <summary>
            /// Signal Converters with single measuring range shift.
            /// </summary>
            public struct SingleRangeConverters
            {
                public const string LoopPowerIsol_4_20MA_4_20MA = "3RS7020-1ET00";
            }
        }

        /// <summary>
        /// Sinumerik MLFBs.
        /// </summary>
        public struct Sinumerik
        {
            /// <summary>
            /// Sinumerik Mc MLFBs.
            /// </summary>
            public struct Mc
            {
                /// <summary>
                /// Software article numbers for Sinumerik Mcs.
                /// </summary>
                public struct Software
                {
                    /// <summary>
                    /// Articlenumber for additional gangingaxis.
                    /// </summary>
                    public const string AdditionalGangingAxis = "6FC5800-0CM02-0YB0";

                    /// <summary>
                    /// Articlenumber for an additional axis or an additional spindle.
                    /// </summary>
                    public const string AdditionalAxisSpindle = "6FC5800-0CA00-0YB0";
                }
            }
        }

        /// <summary>
        /// MLFBS for Telecontrol Devices.
        /// </summary>
        public struct TelecontrolDevice
        {
            public const string SinautEngineeringSoftware = "6NH7997-0CA55-0AA0";
        }

        public struct TimModules
        {
            public const string Tim4Riednp3 = "6NH7803-4BA00-0AA0";

            public const string Tim4Rie = "6NH7800-4BA00";

            public const string Tim1531Irc = "6GK7543-1MX00-0XE0";
        }

        /// <summary>
        /// Contains all x500 mlfbs.
        /// </summary>
        public struct X500
        {
            /// <summary>
            /// SCALANCE-X500 Power Supply PS5981 110/220 VAC/ACDC article number.
            /// </summary>
            public const string PowerSupplyPs5981 = "6GK5598-1AA00-3AA0";
        }

        public struct Xc100
        {
            public const string Xc100SmLine = "6GK5100-4AV00-2DA2";

            public const string Xc100Sm = "6GK5100-4AV00-2FA2";

            public const string Xc100Mm = "6GK5100-4AW00-2FA2";
        }

        public struct Xm400
        {
            /// <summary>
            /// Contains the Mlfb for the xm408 8c.
            ///
            /// Contains the default lr500 with L2 functionality.
            /// </summary>
            public const string Xm408_8C = "6GK5408-8GS00-2AM2";

            /// <summary>
            /// Contains the Mlfb for the Sfp9911 Lh Plus.
            /// </summary>
            public const string Sfp9911LhPlus = "6GK5991-1AE00-8AA0";

            /// <summary>
            /// Contains the Mlfb for the Sfp9911 Elh200.
            /// </summary>
            public const string Sfp9911Elh200 = "6GK5991-1AE30-8AA0";

            /// <summary>
            /// Contains the Mlfb for the Sfp9921 Lh.
            /// </summary>
            public const string Sfp9921Lh = "6GK5992-1AN00-8AA0";

            /// <summary>
            /// Contains the Mlfb for the Sfp9921 Lh Plus.
            /// </summary>
            public const string Sfp9921LhPlus = "6GK5992-1AP00-8AA0";

            /// <summary>
            /// Contains the Mlfb for the Sfp9921 Elh.
            /// </summary>
            public const string Sfp9921Elh = "6GK5992-1AQ00-8AA0";

            /// <summary>
            /// Contains the Mlfb for the Xm408 4c.
            ///
            /// Contains the Mlfb for the 408.
            ///
            /// Contains the default lr500 with L2 functionality.
            /// </summary>
            public const string Xm4084C = "6GK5408-4GP00-2AM2";

            /// <summary>
            /// Contains the Mlfb for the Xm408 4c WithL3.
            /// </summary>
            public const string Xm4084CWithL3 = "6GK5408-4GQ00-2AM2";

            /// <summary>
            /// Contains the Mlfb for the TG functon extender.
            /// </summary>
            public const string FunctionExtender = "9AE4140-2AA00";
        }

        public struct Xr500
        {
            /// <summary>
            /// Contains the Mlfb for the k plug layer3.
            /// </summary>
            public const string KeyPlugLayer3 = "6GK5905-0PA00";
        }
    }
}
