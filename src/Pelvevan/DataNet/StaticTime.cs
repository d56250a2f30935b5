/*
 * Game message sending an integer time type together with an integer Times value.
 */
namespace Pelvevan.DataNet
{
  [MessageIDAttribute((byte)MessageID.MainID_Game, (byte)MessageID.SubID_Game_StaticGameTime)]
    public class StaticTime:DataBase {
      public int TimeType;//: INT
      public int Times;//: INT
    }
}
