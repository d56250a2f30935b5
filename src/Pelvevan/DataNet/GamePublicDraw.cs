/*
 * Game-draw message registered under the game main ID and draw sub ID, carrying ten numbered
 * string parameters, each annotated as a 32-length string field.
 */
namespace Pelvevan.DataNet
{
  [MessageIDAttribute((byte)MessageID.MainID_Game, (byte)MessageID.SubID_Game_GameDraw)]
    public class GamePublicDraw:DataBase {
      public string Params1;//: STRING (32)
      public string Params2;//: STRING (32)
      public string Params3;//: STRING (32)
      public string Params4;//: STRING (32)
      public string Params5;//: STRING (32)
      public string Params6;//: STRING (32)
      public string Params7;//: STRING (32)
      public string Params8;//: STRING (32)
      public string Params9;//: STRING (32)
      public string Params10;//: STRING (32)
    }
}
