/*
 * Holds the shared state and tuning for the game: references to the map, ball, cameras and UI,
 * plus values the ball and map read every frame. The score is curScore (pickups and level lines)
 * plus conScore (distance, set by MapControl from the follower's x); their sum is shown, and the
 * best total is stored in PlayerPrefs. CurDif selects one of seven background/fog and light
 * colours and tightens map generation. RestartGame resets the camera, difficulty, score, map and
 * ball.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireRidesGameMgr : MonoBehaviour
{
    public MapControl mapCon;
    public FiireSphere fireSphere;
    public Camera mainCamera;
    public Camera uiCamera;
    public Light direLight;

    /// <summary>
    /// One renderer per rope style. lr is assigned by FllowSphere.CreateSphere to the entry
    /// matching the chosen skin's lineId.
    /// </summary>
    public LineRenderer[] lrs;
    [System.NonSerialized]
    public LineRenderer lr;

    public float addforce =3f;

    [System.NonSerialized]
    public PillarItem curPillarItemPos;

    public GameObject pillarItem;

    public float sphereDrag;

    public float gravity;

    [System.NonSerialized]
    public bool cameraFoll; //相机跟随
    Vector3 cameraInitPos;  //相机初始位置

    public float lineSpeed = 0.1f;

    public bool setOver;

    public float startCameraSpeed =0.2f;

    public EffectSphere[] sphereGo;
    public PrireLor.AD.ADRewardedVideo ADRewardedVideo;

    /// <summary>
    /// Indexed by CurDif - 1, so there is one entry per difficulty; lightColor follows the same
    /// rule.
    /// </summary>
    private readonly string[] cameraColor = 
    { 
        "#091136", 
        "#1e032c", 
        "#20081f", 
        "#342741", 
        "#443033", 
        "#372729",
        "#042A37"
    };

    private readonly string[] lightColor = 
    { 
        "#B4B8BC",
        "#ECECEC" ,
        "#D1B7BB",
        "#A19999",
        "#9C9C9C" ,
        "#8E8888" ,
        "#F1A0A0" 
    };


    /// <summary>
    /// Pillar count per level: a level line appears and materials change every levelCount pillars.
    /// </summary>
    public int levelCount = 200;

    /// <summary>
    /// Every scoreCount-th pillar carries a score pickup.
    /// </summary>
    public int scoreCount = 35;

    public int maxGetScore = 5;

    public int addLevelScore = 10;

    int curDif;

    /// <summary>
    /// Both get and set clamp to 1..7, so an unset curDif reads as 1, and raising it past 7 holds
    /// at 7. This keeps the colour indexes valid.
    /// </summary>
    public int CurDif {

        get { return Mathf.Clamp(curDif,1,7); }
        set { curDif = Mathf.Clamp(value, 1, 7); }
        
    } 

    [System.NonSerialized]
    public float lineShrinkLength = -0.47f; //滑动向下的距离

    public float lineShrinkTime = 1f; //收缩所需的时间

    public Button back;

    public Text txt_curScore;
    public Text txt_addScore;
    [System.NonSerialized]
    public string BASTSCORE = "FireRidesBaseGold";
    [System.NonSerialized]
    public string SELECTSPHERE = "FireRidesSelectSphere";
    float curScore;
    [System.NonSerialized]
    public float conScore;
    public float curAllScore;
    public bool showNewRecord;

    public float forceRangeCoefficient =8f;

    public int maxSpeed =8;

    public UIFRBase uiBeginView;
    public UIFRBase uiDie;
    public UIFRBase uiRestGame;

    private void Awake()
    {
        Application.targetFrameRate = 65;
        cameraInitPos = mainCamera.transform.localPosition;
        ADRewardedVideo = Pelvevan.Main.FenraTra.Instance.ADMgr.CreatRewardedVideo();
    }

    public void ChangeLightColor()
    {
        Color color;

        ColorUtility.TryParseHtmlString(cameraColor[CurDif-1], out color);

        mainCamera.backgroundColor = color;

        RenderSettings.fogColor = color;

        ColorUtility.TryParseHtmlString(lightColor[CurDif - 1], out color);

        fireSphere._light.color = color;   //灯光颜色
    }

    /// <summary>
    /// The camera moves back first because the ball's SetStart raycasts from the screen centre into
    /// the repositioned pillars.
    /// </summary>
    public void RestartGame()
    {
        //reset gameview
        mainCamera.transform.localPosition = cameraInitPos;
        CurDif = 1;     
        curScore = 0;
        conScore = 0;
        cameraFoll = false;
        ChangeLightColor();
        mapCon.ResetMap();
        fireSphere.ResetFireSphere();
        RestScore();
    }

    private void Start()
    {
        // The back button is shown only when the host does not run this as the sole game.
        if (Pelvevan.Main.FenraTra.Instance != null && Pelvevan.Main.FenraTra.Instance.JustSmallGame)
        {
            back.gameObject.SetActive(!Pelvevan.Main.FenraTra.Instance.JustSmallGame);
            
        }

        back.onClick.AddListener(() =>
        {
            Pelvevan.Main.FenraTra.Instance.GameCenter.SwitchGame("Hall");
            // Leaving restores standard gravity and unloads the rewarded video.
            Physics.gravity = new Vector3(0, -9.8f, 0);
            ADRewardedVideo.Unload();


        });

        ChangeLightColor();

        ChangeView(0);


    }

    /// <summary>
    /// An id outside 0 to 2 hides all three panels.
    /// </summary>
    public void ChangeView(int uiID)
    {
        uiBeginView.gameObject.SetActive(uiID == 0);
        uiDie.gameObject.SetActive(uiID == 1);
        uiRestGame.gameObject.SetActive(uiID == 2);
    }

    public void AddScore(int addscore)
    {
        txt_addScore.GetComponent<Animator>().enabled = true;
        txt_addScore.text = "+" + addscore;
        // Replays from time 0 on each call, so quick pickups restart the animation.
        txt_addScore.GetComponent<Animator>().Play("AddScore",0,0);
        
        curScore += addscore;
    }

    public void RestScore()
    {
        curScore = 0;
        conScore = 0;
        txt_addScore.GetComponent<Animator>().enabled = false;
    }

    public void UpdateScore()
    {
        // The sum is clamped at 0 because conScore follows the follower's x. Example: curScore 5
        // and x 12.3 show "6.23".
        float f = curScore + conScore;
        if (f<0)
        {
            f = 0;
        }
       
        txt_curScore.text = f.ToString("f2");
    }

    public void SaveScore()
    {
        // GetFloat returns 0 for a missing key, so a first run records any non-negative total.
        float baseScore = PlayerPrefs.GetFloat(BASTSCORE);

        curAllScore = curScore + conScore;

        // The >= means tying the best also counts as a new record.
        if (curAllScore >= baseScore)
        {

            PlayerPrefs.SetFloat(BASTSCORE, curAllScore);
            showNewRecord = true;
            
        }
        else
        {
            showNewRecord = false;

        }
    }
}
