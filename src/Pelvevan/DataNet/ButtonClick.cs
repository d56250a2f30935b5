/*
 * Game message reporting which button was clicked, by integer ButtonID.
 */
namespace Pelvevan.DataNet
{
  [MessageIDAttribute((byte)MessageID.MainID_Game, (byte)MessageID.SubID_Game_ButtonClick)]
    public class ButtonClick:DataBase {
      public int ButtonID;//: INT
    }
}
