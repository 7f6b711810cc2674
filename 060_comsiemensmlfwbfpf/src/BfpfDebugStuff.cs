/*
 * Carries the console debug level that the brute-force search checks, and receives the number of
 * tries it computed.
 */
namespace com.siemens.mlfw.bfpf
{
	public class BfpfDebugStuff
	{
		public static int NOTHING = 0;
		public static int LITTLE = 1;
		public static int MORE = 2;
		public static int ALL = 3;
		public int debuglevel;
		public long tries;
		public BfpfDebugStuff()
		{
			debuglevel = NOTHING;
		}
		public BfpfDebugStuff(int _debuglevel)
		{
			debuglevel = _debuglevel;
		}
	}
}
