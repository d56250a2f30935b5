/*
 * Constants for the ball game: the key under which its GameMainBall data is looked up in the
 * DataCenter, Unity asset paths for prefabs, a ScriptableObject, effects and UI, and integer
 * button IDs. Code passes these paths to BallGameManage.CreateGameObj, as BallEffectManage and
 * BallCar do. Each path must therefore match its asset's project path exactly, extension included.
 */
namespace Pelvevan.BallColliderBall
{
    public class BallConst
    {
        /// <summary>
        /// Every ballGameManage property in these files reads GameMainBall from the DataCenter
        /// under this key, so changing it changes all those lookups together.
        /// </summary>
        public const string key = "BallColliderBall";
        
        //预制体路径
        public const string BallCtr = "Assets/Games/BallColliderBall/Prefabs/BallCtr.prefab";

        /// <summary>
        /// Four car prefabs, one per level, share the file name Car.prefab and differ only by
        /// folder.
        /// </summary>
        public const string BallCarLevel1 = "Assets/Games/BallColliderBall/Model/Car/Level1/Car.prefab";
        public const string BallCarLevel2 = "Assets/Games/BallColliderBall/Model/Car/Level2/Car.prefab";
        public const string BallCarLevel3 = "Assets/Games/BallColliderBall/Model/Car/Level3/Car.prefab";
        public const string BallCarLevel4 = "Assets/Games/BallColliderBall/Model/Car/Level4/Car.prefab";
        public const string BallXiongMao = "Assets/Games/BallColliderBall/Model/daXiongMao/xiongMao.prefab";
        public const string BallHaShiQi = "Assets/Games/BallColliderBall/Model/haShiQi/haShiQi.prefab";
        public const string BallNiuNiu = "Assets/Games/BallColliderBall/Model/niu/niuNiu.prefab";

        public const string Crown = "Assets/Games/BallColliderBall/Model/Game/huanguan.prefab";

        public const string AudioSourceManage = "Assets/Games/BallColliderBall/Prefabs/AudioSourceManage.prefab";

        //ScriptableObject（SO）路径
        public const string BallData = "Assets/Games/BallColliderBall/ScriptableObject/BallData.asset";

        /// <summary>
        /// Points to a .prefab asset, not a Unity scene file.
        /// </summary>
        public const string BallGameScenePath = "Assets/Games/BallColliderBall/Prefabs/BallGameScene.prefab";

        //Effects
        public const string MapWater = "Assets/Games/BallColliderBall/Effects/ChangJing/Pre-CJ-Shui.prefab";
        /// <summary>
        /// Map-level water and magma prefabs. The EffectWater and EffectMagma paths below are
        /// different prefabs, used by the pooled effects.
        /// </summary>
        public const string MapMagma = "Assets/Games/BallColliderBall/Effects/ChangJing/Pre-CJ-YanJiang.prefab";
        
        //UI
        public const string JoystickPath = "Assets/Games/BallColliderBall/Prefabs/Joystick.prefab";
        
        /// <summary>
        /// Each UI screen is its own prefab, so moving or renaming one in the project requires
        /// updating its path here.
        /// </summary>
        public const string UIBallHall = "Assets/Games/BallColliderBall/Prefabs/UIBallHall.prefab";
        public const string UIBallGame = "Assets/Games/BallColliderBall/Prefabs/UIBallGame.prefab";
        public const string UIBallFinish = "Assets/Games/BallColliderBall/Prefabs/UIBallFinish.prefab";
        public const string UIBallSkin = "Assets/Games/BallColliderBall/Prefabs/UIBallSkin.prefab";
        public const string UIBallLoading = "Assets/Games/BallColliderBall/Prefabs/UIBallLoading.prefab";
        public const string UIFreeTrial = "Assets/Games/BallColliderBall/Prefabs/UIFreeTrial.prefab";
        
        
        //Effects
        public const string EffectColloision = "Assets/Games/BallColliderBall/Effects/Pre-QZQ-ZJ.prefab";
        /// <summary>
        /// BallEffectManage.CreateEffect loads the Birth through Quickness effects and reads the
        /// duration of each one's root ParticleSystem, so those prefabs need a ParticleSystem on
        /// their root.
        /// </summary>
        public const string EffectBirth = "Assets/Games/BallColliderBall/Effects/Pre-ChuSheng.prefab";
        public const string EffectWin = "Assets/Games/BallColliderBall/Effects/Pre-QZQ-PCD-new.prefab";
        public const string EffectFallSmog = "Assets/Games/BallColliderBall/Effects/Pre-QZQ-JLYW.prefab";
        public const string EffectFireworks = "Assets/Games/BallColliderBall/Effects/ChangJing/Pre-CJP-YanHua.prefab";
        public const string EffectWater = "Assets/Games/BallColliderBall/Effects/ChangJing/Pre-CJP-ShuiHua.prefab";
        public const string EffectMagma = "Assets/Games/BallColliderBall/Effects/ChangJing/Pre-CJP-YanJiang.prefab";
        public const string EffectQuickness = "Assets/Games/BallColliderBall/Effects/ChangJing/Pre-CJP-QiLiu.prefab";
        /// <summary>
        /// Instantiated under each car's tail point by BallCar.Init.
        /// </summary>
        public const string EffectSmogTW = "Assets/Games/BallColliderBall/Effects/Pre-QZQ-YWTW.prefab";
        
        public const string EffectTWLevel1 = "Assets/Games/BallColliderBall/Effects/ShiZhuangTW/Pre-QZQ-TW-1.prefab";
        public const string EffectTWLevel2 = "Assets/Games/BallColliderBall/Effects/ShiZhuangTW/Pre-QZQ-TW-2.prefab";
        public const string EffectTWLevel3 = "Assets/Games/BallColliderBall/Effects/ShiZhuangTW/Pre-QZQ-TW-3.prefab";
        public const string EffectTWLevel4 = "Assets/Games/BallColliderBall/Effects/ShiZhuangTW/Pre-QZQ-TW-4.prefab";
        public const string EffectTWLevel5 = "Assets/Games/BallColliderBall/Effects/ShiZhuangTW/Pre-QZQ-TW-5.prefab";
        
        //ButtonID
        //大厅按键
        public const int ButtonID_120000 = 120000;
        /// <summary>
        /// Each button ID's value is the number in its name, so renumbering a button means renaming
        /// its constant.
        /// </summary>
        public const int ButtonID_121100 = 121100;
        public const int ButtonID_121200 = 121200;
        public const int ButtonID_121300 = 121300;
        public const int ButtonID_122100 = 122100;
        public const int ButtonID_122200 = 122200;
        public const int ButtonID_122300 = 122300;
        public const int ButtonID_122400 = 122400;
        public const int ButtonID_123100 = 123100;
        public const int ButtonID_123200 = 123200;
        public const int ButtonID_123300 = 123300;
        public const int ButtonID_123400 = 123400;
        public const int ButtonID_123401 = 123401;
        
        //结算页面按键
        public const int ButtonID_111100 = 111100;
        /// <summary>
        /// Settlement-screen IDs match the lobby set in their last four digits, except that none
        /// corresponds to 120000.
        /// </summary>
        public const int ButtonID_111200 = 111200;
        public const int ButtonID_111300 = 111300;
        public const int ButtonID_112100 = 112100;
        public const int ButtonID_112200 = 112200;
        public const int ButtonID_112300 = 112300;
        public const int ButtonID_112400 = 112400;
        public const int ButtonID_113100 = 113100;
        public const int ButtonID_113200 = 113200;
        public const int ButtonID_113300 = 113300;
        public const int ButtonID_113400 = 113400;
        public const int ButtonID_113401 = 113401;
        
        //游戏按键
        public const int ButtonID_210000 = 210000;
        
        //皮肤界面按键
        public const int ButtonID_220000 = 220000;
        /// <summary>
        /// Skin-screen IDs run consecutively from 220000.
        /// </summary>
        public const int ButtonID_220001 = 220001;
        public const int ButtonID_220002 = 220002;

       
    }
}
