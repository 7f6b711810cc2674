/*
 * Lists order numbers as string constants grouped by kind: IPC clients and servers, rack IPCs,
 * accessories, and software split by delivery channel (download or DVD) and by mandatory or
 * optional. All joins these groups into one sequence. The bundle names and the servers excluded
 * for lean are kept apart and are not part of All. The mandatory software literals reappear word
 * for word in MandatorySoftwareOption, so both places must change together.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.Braumat.Business;

public static class Mlfbs
{
   /// <summary>
   /// Built anew on every read by joining software, clients, servers, rack IPCs and accessories in
   /// that order. The hardware groups are not de-duplicated, so an id placed in two groups would
   /// appear twice.
   /// </summary>
   public static IEnumerable<string> All => Software.GetAllSoftware().Concat(Ipcs.Clients).Concat(Ipcs.Servers).Concat(Ipcs.AllIpcs).Concat(Ipcs.Accessories.AllAccessories);

   /// <summary>
   /// Iterator property: every enumeration yields the same six names in this order, and nothing is
   /// cached.
   /// </summary>
   public static IEnumerable<string> GetAllInOneBundles
   {
      get
      {
         yield return "AllInOneIPC1507S";
         yield return "AllInOneIPC1507SF";
         yield return "AllInOneIPC1508S";
         yield return "AllInOneIPC1508SF";
         yield return "AllInOneEt200SpPc2";
         yield return "AllInOneEt200SpPc2F";
      }
   }

   /// <summary>
   /// Hardware order numbers; AllIpcs reuses the two rack IPC constants.
   /// </summary>
   internal static class Ipcs
   {
      internal const string RackIpc547G = "6ES7648-1AA01-0XC0";
      internal const string RackIpc547D = "6ES7648-1AA00-0XC0";

      internal static IEnumerable<string> AllIpcs
      {
         get
         {
            yield return RackIpc547D;
            yield return RackIpc547G;
         }
      }

      internal static IEnumerable<string> Clients
      {
         get
         {
            yield return "6AG4012-2BA10-0AX0";
            yield return "6AG4104-5HA21-1AA5";
            yield return "6AG4112-3EA11-0CX1";
            yield return "6AG4114-3EA11-0CX1";
            yield return "6AV7241-5EA05-0JA2";
            yield return "6AV7251-5JA05-0FA0";
            yield return "6AV7261-1CA02-2AB1";
         }
      }

      internal static IEnumerable<string> Servers
      {
         get
         {
            yield return "6AG4104-5LB21-2AP5";
            yield return "6AG4112-3KE12-0JX1";
            yield return "6AG4114-3KE12-0JX1";
         }
      }

      /// <summary>
      /// These entries are named differently from the numeric ids above, and All leaves them out.
      /// </summary>
      internal static IEnumerable<string> ServersExcludedForLean
      {
         get
         {
            yield return "Et200Sp1510Pn";
            yield return "Et200Sp1512Pn";
            yield return "Et200Sp1514Pn";
         }
      }

      /// <summary>
      /// AllAccessories yields the three constants in the order they are declared.
      /// </summary>
      internal static class Accessories
      {
         internal const string Keyboard = "6AV6881-0AU14-0AA0";
         internal const string Mouse = "6AV2181-8AT00-0AX0";
         internal const string DpDviAdapter = "6ES7648-3AF00-0XA0";

         internal static IEnumerable<string> AllAccessories
         {
            get
            {
               yield return Keyboard;
               yield return Mouse;
               yield return DpDviAdapter;
            }
         }
      }
   }

   /// <summary>
   /// Each delivery channel has a mandatory class and an optional class with matching member names.
   /// Each DVD id differs from its download counterpart only by a Y in place of a D in the last
   /// block.
   /// </summary>
   internal static class Software
   {
      /// <summary>
      /// Twelve ids: the five optional ones first, then seven of the eight mandatory ones.
      /// </summary>
      public static IEnumerable<string> GetAllDownloadSoftware()
      {
         return
         [
            DownloadOptionalSoftware.MesApiIos80,
            DownloadOptionalSoftware.MesApiSrv80,
            DownloadOptionalSoftware.SqlAdpIos80,
            DownloadOptionalSoftware.RcsSrv80,
            DownloadOptionalSoftware.SqlAdpSrv80,
            DownloadMandatorySoftware.Engineer80,
            DownloadMandatorySoftware.IosSrv80,
            DownloadMandatorySoftware.MultiAreaClient80,
            DownloadMandatorySoftware.SingleAreaClient80,
            DownloadMandatorySoftware.Pcu80,
            DownloadMandatorySoftware.Lean80,
            DownloadMandatorySoftware.LeanPowerPackPlus12
         ];
      }

      /// <summary>
      /// The same twelve entries in the same order as the download list, taken from the DVD
      /// classes.
      /// </summary>
      public static IEnumerable<string> GetAllDvdSoftware()
      {
         return new List<string>
         {
            DvdOptionalSoftware.MesApiIos80,
            DvdOptionalSoftware.MesApiSrv80,
            DvdOptionalSoftware.SqlAdpIos80,
            DvdOptionalSoftware.RcsSrv80,
            DvdOptionalSoftware.SqlAdpSrv80,
            DvdMandatorySoftware.Engineer80,
            DvdMandatorySoftware.IosSrv80,
            DvdMandatorySoftware.MultiAreaClient80,
            DvdMandatorySoftware.SingleAreaClient80,
            DvdMandatorySoftware.Pcu80,
            DvdMandatorySoftware.Lean80,
            DvdMandatorySoftware.LeanPowerPackPlus12
         };
      }

      /// <summary>
      /// Union yields the DVD ids first, then each download id not already seen. No id is shared
      /// between the two lists, so the result holds all 24 ids in that order.
      /// </summary>
      public static IEnumerable<string> GetAllSoftware()
      {
         return GetAllDvdSoftware().Union(GetAllDownloadSoftware()).Distinct();
      }

      internal static class DownloadMandatorySoftware
      {
         public const string Engineer80 = "6DL5210-0AX28-0DA5";
         public const string IosSrv80 = "6DL5210-1BX28-0DA0";
         public const string MultiAreaClient80 = "6DL5210-1CX28-0DB5";
         public const string SingleAreaClient80 = "6DL5210-1SX28-0DB5";
         public const string Pcu80 = "6DL5210-1EX28-0DB0";
         public const string Lean80 = "6DL5210-1HB28-0DA0";
         public const string LeanPowerPackPlus4 = "6DL5210-1HB28-0DF0";
         public const string LeanPowerPackPlus12 = "6DL5210-1HX28-0DF0";
      }

      internal static class DownloadOptionalSoftware
      {
         public const string MesApiIos80 = "6DL5210-1JX28-2DB0";
         public const string MesApiSrv80 = "6DL5210-1KX28-2DB0";
         public const string SqlAdpIos80 = "6DL5210-1FX28-2DB0";
         public const string RcsSrv80 = "6DL5210-1DX28-2DB0";
         public const string SqlAdpSrv80 = "6DL5210-1GX28-2DB0";
      }

      internal static class DvdMandatorySoftware
      {
         public const string Engineer80 = "6DL5210-0AX28-0YA5";
         public const string IosSrv80 = "6DL5210-1BX28-0YA0";
         public const string MultiAreaClient80 = "6DL5210-1CX28-0YB5";
         public const string SingleAreaClient80 = "6DL5210-1SX28-0YB5";
         public const string Pcu80 = "6DL5210-1EX28-0YB0";
         public const string Lean80 = "6DL5210-1HB28-0YA0";
         public const string LeanPowerPackPlus4 = "6DL5210-1HB28-0YF0";
         public const string LeanPowerPackPlus12 = "6DL5210-1HX28-0YF0";
      }

      internal static class DvdOptionalSoftware
      {
         public const string MesApiIos80 = "6DL5210-1JX28-2YB0";
         public const string MesApiSrv80 = "6DL5210-1KX28-2YB0";
         public const string SqlAdpIos80 = "6DL5210-1FX28-2YB0";
         public const string RcsSrv80 = "6DL5210-1DX28-2YB0";
         public const string SqlAdpSrv80 = "6DL5210-1GX28-2YB0";
      }
   }
}
