/*
 * User-login message sending the client's IP, phone model, system build and telecom operator as
 * 32-length strings.
 */
namespace Pelvevan.DataNet
{
  [MessageIDAttribute((byte)MessageID.MainID_User, (byte)MessageID.SubID_User_LoginUser)]
    public class LoginUserInfo: DataBase{
      public string IP;//: STRING (32)
      public string PhoneModel;//: STRING (32)
      public string SystemBuild;//: STRING (32)
      public string TeleOperators;//: STRING (32)
    }
}
