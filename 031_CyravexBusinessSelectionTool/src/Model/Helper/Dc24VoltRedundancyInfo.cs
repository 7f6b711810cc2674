/*
 * Pairs an Mlfb string with a count; the constructor sets both, and they are read-only outside the
 * class.
 */
namespace Cyravex.Business.SelectionTool.Model.Helper
{
  public class Dc24VoltRedundancyInfo
  {
    public Dc24VoltRedundancyInfo (string mlfb, int count)
    {
      Count = count;
      Mlfb = mlfb;
    }

    public int Count { get; private set; }
    
    public string Mlfb { get; private set; }
  }
}
