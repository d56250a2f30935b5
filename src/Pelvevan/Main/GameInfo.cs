/*
 * Holds fixed game settings and registers the login connection: SetSession builds a single login
 * session on the manager's service and message dispatcher, adds it under the login socket type,
 * then gives it the configured endpoint.
 */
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
			  public const int Platform = 3;
			  // GAME_SERVER_IP and GAME_SERVER_PORT replace the address.
			  private static readonly string IP = System.Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "203.0.113.10";
			  /// <summary>
			  /// SetSession parses this with int.Parse, so a non-integer GAME_SERVER_PORT throws
			  /// there.
			  /// </summary>
			  private static readonly string Port = System.Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "9000";

			  public const string RootGame = "BallColliderBall";

		//登录服务器SESSION
        public void SetSession(NetMgr netmgr)
        {
			  Session session = new SingleSession(enSocketType.Login, netmgr.m_service, netmgr.m_messageDispatch, -1f);
			netmgr.AddSession(enSocketType.Login, session);
			netmgr.SetSessionAddress(enSocketType.Login, NetworkHelper.ToIPEndPoint(IP, int.Parse(Port)));
        }
		
    }
}
