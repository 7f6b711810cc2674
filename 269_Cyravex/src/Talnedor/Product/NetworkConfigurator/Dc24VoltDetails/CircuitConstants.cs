/*
 * Text ids for the circuit details rows, grouped per circuit kind. Each id is built at compile
 * time from nameof, so it is the text group name, a dot and a member name; for example,
 * CircuitOwnConsumption.CircuitHeaderId is "InfeedSettingsPopup.Header1L". Because nameof takes
 * only the identifier, renaming a member of Texts.InfeedSettingsPopup changes the stored id, and
 * removing one stops the build. The using static directive lets the members be written without the
 * Texts qualifier.
 */
using static Cyravex.Talnedor.Product.Texts;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails
{
    internal struct CircuitConstants
    {
        public struct CircuitOwnConsumption
        {
            public const string CircuitHeaderId     = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Header1L);
            public const string CircuitHeaderInfoId = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Block1LInfo);

            /// <summary>
            /// CurrentOwnId and SumOwnId use the same members as CircuitEt200.Current1LId and
            /// Sum1LId, so their strings are equal.
            /// </summary>
            public const string CurrentOwnId        = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Current1L);
            public const string SumOwnId            = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Sum1L);
        }

        /// <summary>
        /// OwnConsumption, InfeedId and InfeedInfoId here have the same values as in CircuitEt200,
        /// because both structs build them from the same members.
        /// </summary>
        public struct CircuitLoad
        {
            public const string CircuitHeaderId     = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Header2L);
            public const string CircuitHeaderInfoId = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Block2LInfo);

            public const string OwnConsumption      = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.PrivateConsumption2L);
            public const string InfeedId            = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Infeed2L);
            public const string InfeedInfoId        = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Infeed2LInfo);

            public const string CurrentLoadId       = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Current2L);
            /// <summary>
            /// Evaluates to "InfeedSettingsPopup.Sum"; it is the only id in this struct whose
            /// member has no 1L or 2L in its name.
            /// </summary>
            public const string SumLoadId           = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Sum);
            public const string SumLoadInfoId       = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Sum2LInfo);
        }

        /// <summary>
        /// Holds paired ids for 1L and 2L members, such as Current1LId and Current2LId, next to the
        /// three ids it shares with CircuitLoad.
        /// </summary>
        public struct CircuitEt200
        {
            public const string OwnConsumption  = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.PrivateConsumption2L);
            public const string InfeedId        = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Infeed2L);
            public const string InfeedInfoId    = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Infeed2LInfo);

            public const string Current1LId     = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Current1L);
            public const string Current2LId     = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Current2L);

            public const string Sum1LId         = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Sum1L);
            public const string Sum2LId         = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Sum2L);
            public const string SumInfoId       = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Sum2LInfo);

            public const string Name1LId        = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Name1L);
            public const string Name2LId        = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.Name2L);
        }

        /// <summary>
        /// These ids have three parts; for example, CircuitHeaderId is
        /// "InfeedSettingsPopup.TotalSumHeader.ET200_AL", and its last part is the name of
        /// Module.ET200_AL.
        /// </summary>
        public struct CircuitEt200Al
        {
            public const string CircuitHeaderId     = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.TotalSumHeader) + "." + nameof(Module.ET200_AL);
            public const string CircuitHeaderInfoId = nameof(Texts.InfeedSettingsPopup) + "." + nameof(InfeedSettingsPopup.TotalSumInfo)   + "." + nameof(Module.ET200_AL);
        }
    }
}
