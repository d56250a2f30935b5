/*
 * Builds and scrolls an endless row of 45 pillars under this object. CreateMap spawns them once
 * with random gap edges from upPos/downPos, shaped by CurDif, and raises mapReady. Move runs when
 * the follower leaves a pillar and moves the first child to the end, keeping the children ordered
 * left to right. Every 95 moves a slope run shifts both edges step by step for a few pillars.
 * GetCenterPos raycasts from the screen centre to choose the pillar used for hooking or reviving.
 */
using UnityEngine;

public class MapControl : MonoBehaviour
{
    /// <summary>
    /// Pillar spacing in x, measured from the first two children after CreateMap.
    /// </summary>
    float jiange;

    readonly int spawnCount = 45;

    float[] upPos = new float[] { 21, 17 };

    float[] downPos = new float[] { -15.5f, -21f };

    /// <summary>
    /// Running count of placed pillars. It drives difficulty steps, slope starts and each pillar's
    /// look, line and pickup.
    /// </summary>
    int index;

    FireRidesGameMgr fireRidesGameMgr;

    public System.Action mapReady;

    private void Awake()
    {
        fireRidesGameMgr = FindObjectOfType<FireRidesGameMgr>();
    }

    private void Start()
    {
     
       CreateMap();
        jiange = transform.GetChild(1).transform.position.x - transform.GetChild(0).transform.position.x;

       
        oldX = fireRidesGameMgr.fireSphere.transform.position.x;

    }

    /// <summary>
    /// 获取中心点或者持球点
    /// </summary>
    /// <returns></returns>
    public Transform GetCenterPos(bool getHold =true)
    {

        // Casts from the screen centre, so the pillar chosen is the one the camera is centred on.
        Vector2 vec = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);

        Ray ray = fireRidesGameMgr.mainCamera.ScreenPointToRay(vec);

        RaycastHit hit;

        if (Physics.Raycast(ray,out hit))
        {
            GameObject go = hit.collider.gameObject;

            if (go.name.Contains("PillarItem"))
            {
              return getHold? go.GetComponent<PillarItem>().hold: go.GetComponent<PillarItem>().rePos;

            }

        }

        // When the ray misses a pillar, it uses the pillar three siblings after the current one.
        return getHold ? transform.GetChild(fireRidesGameMgr.curPillarItemPos.transform.GetSiblingIndex() + 3).GetComponent<PillarItem>().hold : transform.GetChild(fireRidesGameMgr.curPillarItemPos.transform.GetSiblingIndex() + 3).GetComponent<PillarItem>().rePos;

    }

  

    /// <summary>
    /// Reuses the existing children in sibling order instead of spawning new ones, and restores the
    /// edge ranges. Setting oldX to 0 lets Move work from the start again.
    /// </summary>
    public void ResetMap()
    {
        upPos[0] = 21;
        upPos[1] = 17;

        downPos[0] = -15.5f;
        downPos[1] = -21f;

        index = 0;
        slopeCount = 0;

        for (int i = 0; i < spawnCount; i++)
        {
            index = i;
            Transform pillarItem = transform.GetChild(i).transform;

            pillarItem.position = new Vector3(transform.position.x + index * pillarItem.localScale.x, transform.position.y, transform.position.z + 6);

            SetWallPos(pillarItem.gameObject);
        }
        // The child index comes from the map's negated x position.
        fireRidesGameMgr.curPillarItemPos = transform.GetChild((int)-transform.position.x).GetComponent<PillarItem>();

        oldX = 0;

    }

    public void CreateMap()
    {

        for (int i = 0; i < spawnCount; i++)
        {
            index = i;
            CreateMapItem(i);
        }
        // The ball starts at x 0, in the pillar there, with the camera centred on it and pillars on
        // both sides; that pillar is the current one.
        fireRidesGameMgr.curPillarItemPos = transform.GetChild((int)-transform.position.x).GetComponent<PillarItem>();
        mapReady?.Invoke();
    }

    private void CreateMapItem(int index)
    {
        GameObject go = Instantiate(fireRidesGameMgr.pillarItem);

        go.transform.SetParent(transform);

        go.transform.position = new Vector3(transform.position.x + index * go.transform.localScale.x, transform.position.y, transform.position.z + 6);

        go.transform.localScale = Vector3.one;

        SetWallPos(go);
    
    }

    private void Update()
    {

        if (fireRidesGameMgr.cameraFoll)
        {
            Vector3 SpherePos = fireRidesGameMgr.fireSphere.fllowSphere.transform.position;

            // The camera tracks the follower in x and y. The distance score is x times 0.1, so x
            // 50 gives 5.
            fireRidesGameMgr.mainCamera.transform.position = new Vector3(SpherePos.x, SpherePos.y, 0);

            fireRidesGameMgr.conScore = SpherePos.x * 0.1f;
            fireRidesGameMgr.UpdateScore();
        }
    

    }

    float udjiange;

    int slopeCount;

    bool slopeDown;

    float beginUp;

    float beginDown;

    /// <summary>
    /// Starts a slope from the last pillar's block heights.
    /// </summary>
    public void PathOne(float pageupY,float pageDownY)
    {

        slopeCount = Random.Range(5, 7);

        // A slope run lasts 5 or 6 pillars (the upper bound is exclusive). slopeDown flips each time,
        // so runs go down and up in turn.
        udjiange = Random.Range(0.1f, 0.75f);

        beginUp = pageupY;

        beginDown = pageDownY;

        slopeDown = !slopeDown;

    }

    
    [System.NonSerialized]
    public float oldX;

    public void SetWallPos(GameObject go)
    {
        //设置上
        float upY =  Random.Range(upPos[0], upPos[1]+(6 - fireRidesGameMgr.CurDif) * 0.45f);

        float downY = Random.Range(downPos[0], downPos[1]+ fireRidesGameMgr.CurDif * 0.8f);

        go.GetComponent<PillarItem>().SetProperty(index, new Vector3(0, upY, 0), new Vector3(0, downY, 0));

    }

    /// <summary>
    /// Shifts both ranges so random pillars after a slope continue at its new height.
    /// </summary>
    void ChangeBorder(float interval)
    {
        upPos[0] += interval;
        upPos[1] += interval;
        downPos[0] += interval;
        downPos[1] += interval;
    }

    /// <summary>
    /// 移动
    /// </summary>
    public void Move()
    {

        // Ignored while the ball is behind the furthest x reached, so backward swings recycle
        // nothing. Each accepted call recycles exactly one pillar.
        if(fireRidesGameMgr.fireSphere.transform.position.x < oldX)
        {    
            return;
        }

        oldX = fireRidesGameMgr.fireSphere.transform.position.x;

        Transform last = transform.GetChild(transform.childCount - 1);

        Transform recycled = transform.GetChild(0);
        recycled.transform.position = new Vector3(last.position.x + jiange, recycled.position.y, recycled.position.z);
        recycled.SetSiblingIndex(transform.childCount - 1);
        index++;

        // With levelCount 200 and spawnCount 45, difficulty rises whenever index reaches a
        // multiple of 155.
        if (index % (fireRidesGameMgr.levelCount - spawnCount) == 0)
        {
            fireRidesGameMgr.CurDif+=1;
        }
        if (index%95==0)  
        {
            PathOne(last.GetChild(0).transform.localPosition.y, last.GetChild(1).transform.localPosition.y);
        }
        if (slopeCount > 0)
        {
            float interval = Random.Range(0.8f, 1.5f);
          
            if (slopeDown)
            {
                ChangeBorder(-interval);
                // The compound assignment updates beginUp and beginDown and passes the new values,
                // so each pillar in the run steps on from the previous one by 0.8 to 1.5.
                recycled.GetComponent<PillarItem>().SetProperty(index, new Vector3(0, beginUp -= interval, 0), new Vector3(0, beginDown -= interval, 0));
                slopeCount--;
            }
            else
            {
                ChangeBorder(interval);
                recycled.GetComponent<PillarItem>().SetProperty(index, new Vector3(0, beginUp += interval, 0), new Vector3(0, beginDown += interval, 0));
                slopeCount--;
            }

        }
        else
        {
           //最后一个变换
           SetWallPos(recycled.gameObject);
        }

      
    }
}
