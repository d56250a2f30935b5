/*
 * Represents one pillar: upper and lower blocks around a gap, a hold point for the ball, a return
 * point, and an optional level line and score pickup. SetProperty re-dresses it each time
 * MapControl places or recycles it, setting materials, positions and extras and clearing per-use
 * flags. When the follower exits, it becomes the current pillar, triggers one recycle, awards the
 * level bonus and breaks the combo on a missed pickup.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PillarItem : MonoBehaviour
{
    public Material[] materials;
    public Transform upPillarItem;
    public Transform downPillarItem;
    public Transform hold;  //用球绳的持球点 
    public Transform rePos;
    public Transform back; //把整个后面挡起来
    public Transform score;
    public Transform linePos;
    [System.NonSerialized]
    public int index;
    FireRidesGameMgr fireRidesGameMgr;

    public GameObject line;

    bool iSLine;

    bool hasScore;


    Vector3 scoreInitScale;


    public void SetProperty(int indexId ,Vector3 upPos,Vector3 downPos)
    {

        // Example with levelCount 200: indexes 0 to 199 give 2, and 200 to 399 give 4. An odd
        // index then uses materials[matID - 1] and an even one materials[matID - 2], so neighbours
        // alternate within a pair.
        int matID = ((int)(indexId / (float)(fireRidesGameMgr.levelCount)) + 1) * 2;

        matID = Mathf.Clamp(matID, 0, materials.Length-1);
        //设置颜色
        upPillarItem.GetComponent<MeshRenderer>().material = materials[(indexId % 2 != 0 ? matID : matID - 1)-1];
        downPillarItem.GetComponent<MeshRenderer>().material = materials[(indexId % 2 != 0 ? matID : matID - 1) - 1];
        back.GetComponent<MeshRenderer>().material = materials[(indexId % 2 != 0 ? matID : matID - 1) - 1];

        upPillarItem.localPosition = upPos;
        downPillarItem.localPosition = downPos;

        index = indexId;

        // Example: an upper y of 20, a lower y of -18 and an upper scale of 2 give -38/4 = -9.5.
        float y = -(Mathf.Abs(upPos.y) + Mathf.Abs(downPos.y)) / (2 * upPillarItem.localScale.y);

        rePos.localPosition = new Vector3(0, y, 0);

        //分数位置
        score.localPosition = new Vector3(0, Random.Range(y - 0.03f, y + 0.03f), 0);

        iSLine = index % fireRidesGameMgr.levelCount == 0;

        line.gameObject.SetActive(iSLine);

        hasScore = index % fireRidesGameMgr.scoreCount==0;

        score.gameObject.SetActive(hasScore);

        score.transform.localScale = scoreInitScale;

        for (int i = 0;i< score.childCount;i++)
        {
            score.GetChild(i).GetComponent<Collider>().enabled = true;
        }

        // Returns the hold to its start height, since ShrinkLine may have moved it on an earlier
        // use.
        hold.transform.localPosition = new Vector3(0, -0.5f, 0);//球的连接点位置

        canShrink = false;

        isGetScore = false;
    }



    private void Awake()
    {
        fireRidesGameMgr = FindObjectOfType<FireRidesGameMgr>();

        scoreInitScale = score.localScale;
    }


    private void OnTriggerExit(Collider other)
    {
        if(other.name == "FllowSphere")
        {

            // Move compares the ball's x, so one exit recycles at most one pillar.
            fireRidesGameMgr.curPillarItemPos = this;
            fireRidesGameMgr.mapCon.Move();


            if (iSLine)
            {

                fireRidesGameMgr.AddScore(fireRidesGameMgr.addLevelScore);
                line.gameObject.SetActive(false);
                fireRidesGameMgr.ChangeLightColor();
                StartCoroutine(PlayEffect());
            }

            // Passing a pickup pillar without collecting it resets the combo.
            if (hasScore&&!isGetScore)
            {
                fireRidesGameMgr.fireSphere.conCount = 1;
                fireRidesGameMgr.fireSphere.fllowSphere.skin.ShowEffect(fireRidesGameMgr.fireSphere.conCount);
            }
        }
    }

    IEnumerator PlayEffect()
    {
        fireRidesGameMgr.fireSphere.huangEffect.transform.position = fireRidesGameMgr.fireSphere.transform.position;
        fireRidesGameMgr.fireSphere.huangEffect.SetActive(true);
        yield return new WaitForSeconds(3);
        fireRidesGameMgr.fireSphere.huangEffect.SetActive(false);
    }

    bool isGetScore;
    /// <summary>
    /// The colliders are switched off at once so no further triggers fire, then the pickup shrinks
    /// to zero over 1 second and is hidden.
    /// </summary>
    public void ColliderMidGo(bool isScore =true)
    {
        isGetScore = true;
        for (int i = 0; i < score.childCount; i++)
        {
            score.GetChild(i).GetComponent<Collider>().enabled = false;
        }
        score.DOScale(0,1).OnComplete(()=> {

            score.gameObject.SetActive(false);
        });
    }


    bool canShrink;


    /// <summary>
    /// canShrink acts as an "already started" flag. The first call after SetProperty tweens the
    /// hold to lineShrinkLength, and later calls return.
    /// </summary>
    public void ShrinkLine()
    {

        if (canShrink)
        {
            return;
        }

        canShrink = true;

        hold.DOLocalMoveY(fireRidesGameMgr.lineShrinkLength, fireRidesGameMgr.lineShrinkTime);

    }

}
