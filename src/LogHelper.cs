/// <summary>
/// Defines bit flags for log categories, registers each with XDebug under a short tag, then enables
/// every bit; OnGameOver releases XDebug's write-out.
/// </summary>
public class LogHelper
{
	//标识变量
	public const uint PXX = 1;
	public const uint LCX = 2;
	public const uint LCC = 3;
	/// <summary>
	/// Net, CLIENT_HOT and SYS use bits 16 to 18 (65536, 131072, 262144).
	/// </summary>
	public const uint Net = 1 << 16;			//网络日志
	public const uint CLIENT_HOT = 1 << 17;     //热更新日志
	public const uint SYS = 1 << 18;         //系统信息 
	public const uint NOLOG = 0;
	public const uint ALLLOG = 0xffffffff;
	public static void Init()
	{
		XDebug.AddKeyInfo(PXX, "pxx");
		XDebug.AddKeyInfo(LCX, "lcx");
		XDebug.AddKeyInfo(LCC, "lcc");
		XDebug.AddKeyInfo(Net, "net");
		XDebug.AddKeyInfo(CLIENT_HOT, "c_hot");
		XDebug.AddKeyInfo(SYS, "sys");

		XDebug.SetLogActive(ALLLOG);
	}
	public static void OnGameOver()
	{
		XDebug.SafeReleaseWriteOut();
	}
}
