namespace Pelvevan.DataNet
{
  /// <summary>
  /// Shares first ID byte 2 with StaticTime and GamePublicDraw; this one is (2,1).
  /// </summary>
  [MessageIDAttribute((byte)2, (byte)1)]
    public class ButtonClick:DataBase {
      public int ButtonID;//: INT
    }
}
