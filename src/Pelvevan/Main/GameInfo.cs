using UnityEngine;
using PrireLor.Net;
using PrireLor;

namespace Pelvevan.Main
{
    public class GameInfo
    {
        //游戏基本信息
			  public const string DataServerUrl = "http://stats.gameservice.example/GameStatic.asmx/GameStaticData";
			  public const int GameKind = 1;
			  public const int Platfrom = 3;
			  private const string IP = "203.0.113.10";
			  private const string Port = "9000";

			  public const string RootGame = "BallColliderBall";

		//登录服务器SESSION
        public void SetSession(NetMgr netmgr)
        {
			  Session session;
			  session = new SingleSession(enSocketType.Login, netmgr.m_service, netmgr.m_messageDispatch, -1f);
			netmgr.AddSession(enSocketType.Login, session);
			// Port is stored as a string, so int.Parse runs on every call and a non-numeric value
			// throws FormatException.
			netmgr.SetSessionAddress(enSocketType.Login, NetworkHelper.ToIPEndPoint(IP, int.Parse(Port)));
        }
		
    }
}
