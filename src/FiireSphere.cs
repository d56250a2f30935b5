/*
 * Runs the swinging ball. It hooks the ball's Rigidbody to a pillar's hold point with a
 * HingeJoint, pushes it along transform.right while the button is held, and releases it on
 * button-up so it flies under gravity. A press starts a timed wait while DrawLine extends the
 * rope, and Update re-hooks through ChangeCircleDot when the timer ends. Trigger hits passed on
 * from the follower score points, reset the combo or kill the ball. Die, ResetGame and
 * ResetFireSphere move between the dead and playing states through isDie, using the shared game
 * manager for tuning, the rope renderer and map queries.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class FiireSphere : MonoBehaviour
{
    /// <summary>
    /// Set by Die and cleared after a revive or a restart. While true, Update returns at once and
    /// the follower stops tracking.
    /// </summary>
    [System.NonSerialized]
    public bool isDie;
    /// <summary>
    /// The current hinge target. It is null between a release and the next press, so CancelGrab and
    /// Update check it before use.
    /// </summary>
    Transform hold;
    public Transform lineEndPos;
    Rigidbody thisRig;
    public Light _light;
    FireRidesGameMgr fireRidesGameMgr;
    Vector3 initPos;
    public GameObject dragPoint;
    public FllowSphere fllowSphere;
    public GameObject dieEffect;
    public GameObject huangEffect;
    public GameObject greenEffect;
    /// <summary>
    /// Combo count for consecutive Perfect hits. A Good hit, a death, or passing a pickup pillar
    /// without collecting it resets it to 1.
    /// </summary>
    [System.NonSerialized]
    public int conCount = 1;
    /// <summary>
    /// True while the ball hangs on the hinge. It chooses how Update draws the rope and gates the
    /// held-button force.
    /// </summary>
    [System.NonSerialized]
    public bool isCnt;
    /// <summary>
    /// While true during free flight, Update keeps drawing the rope toward hold.
    /// </summary>
    bool isShoot;
    /// <summary>
    /// Countdown set by WaitLine. When it reaches zero, Update attaches the hook.
    /// </summary>
    float time;
    bool isWait;
    private void Awake()
    {
        fireRidesGameMgr = FindObjectOfType<FireRidesGameMgr>();
        thisRig = GetComponent<Rigidbody>();

        // CreateMap raises mapReady, so this handler must be attached in Awake, before
        // MapControl.Start builds the map, or the first SetStart is missed.
        fireRidesGameMgr.mapCon.mapReady += SetStart;

        initPos = transform.localPosition;
    }


    private void Start()
    {
    
        // The rope is a two-point line: point 0 at the follower and point 1 at the pillar end.
        fireRidesGameMgr.lr.positionCount = 2;

        fireRidesGameMgr.lr.sortingLayerID = 0;

    }


    /// <summary>
    /// Full-restart path: puts the ball and the follower back at the start and reattaches them
    /// through SetStart. isDie is cleared only after 0.2 seconds, so Update and the follower stay
    /// idle for that span.
    /// </summary>
    public void ResetFireSphere()
    {
        lineEndPos.localPosition = Vector3.zero;
        hold = null;
        fireRidesGameMgr.lr.gameObject.SetActive(true);
        transform.localPosition = initPos;
        // The follower is snapped rather than eased so the rope does not trail from its old spot.
        fllowSphere.transform.position = transform.position;
        SetStart();
        StartCoroutine(AgainGame());
    }

    IEnumerator  AgainGame()
    {
        yield return new WaitForSeconds(0.2f);
        isDie = false;
    }

    /// <summary>
    /// Picks the pillar at the screen centre as hold, turns the ball's up axis toward it and hooks
    /// the hinge. It then gives a kick of half of addforce along transform.right, which is tangent
    /// to the swing circle because up points at the pivot. With addforce 3 the start speed is 1.5.
    /// </summary>
    public void SetStart()
    {
        if (fllowSphere.skin!=null)
        {
            fllowSphere.skin.gameObject.SetActive(true);
        }

        dieEffect.SetActive(false);
        thisRig.drag = fireRidesGameMgr.sphereDrag;
        thisRig.useGravity = true;

        // ChangeCircleDot finds the pillar through hold, so hold must be assigned before that
        // call.
        hold = fireRidesGameMgr.mapCon.GetCenterPos();
        transform.up = hold.position - transform.position;
        ChangeCircleDot(hold);
        thisRig.velocity = transform.right * fireRidesGameMgr.addforce *0.5f;

        isCnt = true;
        isShoot = true;
        thisRig.useGravity = true;
    }
  
    /// <summary>
    /// Stops the ball in place with gravity off so it hangs dead. It hides the rope, drops the
    /// hinge, resets the combo, saves the score and shows view 1.
    /// </summary>
    void Die()
    {
        Handheld.Vibrate();



        conCount = 1;
        dieEffect.SetActive(true);
        fllowSphere.skin.ShowEffect(conCount);
        fllowSphere.skin.gameObject.SetActive(false);
        thisRig.velocity = Vector3.zero;
        isDie = true;
        isWait = false;
        RestLine();
        isCnt = false;
        isShoot = false;
        thisRig.useGravity = false;
        CancelGrab();

        fireRidesGameMgr.SaveScore();
        fireRidesGameMgr.cameraFoll = false;
       
        fireRidesGameMgr.ChangeView(1);

    }


    /// <summary>
    /// Called from FllowSphere.OnTriggerEnter and branches on the touched object's name. A Wall
    /// kills only a live ball, so later wall contacts do not run Die again.
    /// </summary>
    public void OnTriggerFun(Collider other)
    {
        if (other.gameObject.name == "Wall" && !isDie)
        {
            Die();
        }
        else if (other.gameObject.name == "Perfect")
        {
            // Example with maxGetScore 5: conCount 2 becomes 3 and adds 3 points. At 5 it becomes
            // 6, ShowEffect receives 6, and the clamp then stores and scores 5.
            conCount++;
            fllowSphere.skin.ShowEffect(conCount);
            conCount = Mathf.Clamp(conCount, 1, fireRidesGameMgr.maxGetScore);
            fireRidesGameMgr.AddScore(conCount);
            // Switches off the pickup's colliders so the same pickup cannot trigger again.
            other.GetComponentInParent<PillarItem>().ColliderMidGo();
            StartCoroutine(PlayEffect());
            
        }
        else if (other.gameObject.name == "Good")
        {
            conCount = 1;
            fllowSphere.skin.ShowEffect(conCount);
            fireRidesGameMgr.AddScore(conCount);
            other.GetComponentInParent<PillarItem>().ColliderMidGo();
        }
    }

    /// <summary>
    /// Places the green effect at the ball and hides it after 2 seconds.
    /// </summary>
    IEnumerator PlayEffect()
    {
        greenEffect.transform.position = transform.position;
        greenEffect.SetActive(true);
        yield return new WaitForSeconds(2);
        greenEffect.SetActive(false);
    }


    /// <summary>
    /// Revive path; it does nothing unless the ball is dead. It tweens the ball over 1 second to
    /// the return point of the pillar at the screen centre. isDie stays true during the tween, so
    /// input and the follower stay idle until the tween completes.
    /// </summary>
    public void ResetGame()
    {
        if (isDie)
        {

            fireRidesGameMgr.cameraFoll = true;

            Transform resPos = fireRidesGameMgr.mapCon.GetCenterPos(false);

            transform.DOMove(resPos.position, 1f).OnComplete(() =>
            {
                // Snaps exactly to the target and clears motion and rotation, so SetStart aims
                // from a known state.
                transform.position = resPos.position;
                thisRig.velocity = Vector3.zero;
                transform.rotation = Quaternion.identity;
                SetStart();
                isDie = false;
                fireRidesGameMgr.lr.gameObject.SetActive(true);
            });
        }
    }

    /// <summary>
    /// Removes the hinge, which frees the ball. hold may be null after a release, hence the check.
    /// </summary>
    public void CancelGrab()
    {
        lineEndPos.localPosition = Vector3.zero;
        if (hold != null)
        {
            hold.gameObject.SetActive(false);
        }

        // Freed of the hinge, the ball moves only under its current velocity and any gravity.
        Destroy(gameObject.GetComponent<HingeJoint>());
    }

    /// <summary>
    /// Hooks the ball to pos through a HingeJoint. This uses hold, not pos, to find the pillar, so
    /// hold must already point at the same one.
    /// </summary>
    public void ChangeCircleDot(Transform pos)
    {
        // The pillar is two levels above the hold transform.
        PillarItem pillarItem = hold.parent.parent.GetComponent<PillarItem>();

        dragPoint.transform.SetParent(pillarItem.linePos);

        dragPoint.transform.localPosition = new Vector3(-3.92f, -0.157f, -12f);

        dragPoint.transform.localScale = new Vector3(1f, 0.033f, 2f);

        pos.gameObject.SetActive(true);

        // An existing hinge is reused rather than a second one added.
        if (gameObject.GetComponent<HingeJoint>() == null)
        {
            gameObject.AddComponent<HingeJoint>();
        }


        HingeJoint hingeJoint = gameObject.GetComponent<HingeJoint>();

        hingeJoint.connectedBody = pos.transform.GetComponent<Rigidbody>();

        // Converts the pivot's world position into the ball's local space, so the ball swings
        // around that point.
        hingeJoint.anchor = transform.InverseTransformPoint(pos.position);

        // Swings about the local z axis, which keeps the motion in the XY plane.
        hingeJoint.axis = new Vector3(0, 0, 1);
    }

    /// <summary>
    /// Each frame: input is read only when setOver is true, then the rope is drawn according to
    /// isCnt, then the hook timer runs, and finally speed is capped.
    /// </summary>
    void Update()
    {
        if (isDie)
        {
            return;
        }

        if (fireRidesGameMgr.setOver)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // ChangeView(3) hides all three panels, because only ids 0 to 2 match one.
                fireRidesGameMgr.ChangeView(3);
                if (hold == null)
                {

                    hold = fireRidesGameMgr.mapCon.GetCenterPos();

                }

                fireRidesGameMgr.lr.gameObject.SetActive(true);

                fireRidesGameMgr.cameraFoll = true;

                isShoot = true;
                WaitLine();
            }

            // On release, gravity and drag return, the rope and hinge are dropped, and hold is
            // cleared so the next press picks a new target.
            if (Input.GetMouseButtonUp(0))
            {
                thisRig.useGravity = true;
                thisRig.drag = fireRidesGameMgr.sphereDrag;
                isWait = false;
                isShoot = false;

                RestLine();

                isCnt = false;
                CancelGrab();
                hold =null;

            } 

            if (Input.GetMouseButton(0)&&isCnt)
            {
     
                // Within distance 4 the force scales by forceRangeCoefficient / dis. With addforce
                // 3, coefficient 8 and dis 2 the force is 12. Past 4 it is a flat 3, and at
                // exactly 4 it is 6.
                float dis = Vector3.Distance(transform.position, hold.transform.position);

                if (dis <= 4)
                {
                    thisRig.AddForce(transform.right * fireRidesGameMgr.addforce*(fireRidesGameMgr.forceRangeCoefficient / dis));
                }
                else
                {
                    thisRig.AddForce(transform.right * fireRidesGameMgr.addforce); 
                }
            }
        }
         
        // In flight the ball faces its velocity, so transform.right follows its heading for the
        // speed cap below.
        if (!isCnt)
        {
            //转身体  
            transform.right = thisRig.velocity;
            if (hold != null && isShoot)
            {
                DrawLine(hold);
            }
           
        }
        else
        {
            // While the ball is hooked, the pillar's hold slides down once and the rope runs from
            // the follower to linePos.
            PillarItem pillarItem = hold.parent.parent.GetComponent<PillarItem>();

            pillarItem.ShrinkLine();

            fireRidesGameMgr.lr.SetPosition(0, fllowSphere.transform.position);

            fireRidesGameMgr.lr.SetPosition(1, pillarItem.linePos.position);

        }

        if (isWait)
        {
            time -= Time.deltaTime;

            if (time <= 0)
            {
                // On attach, the current speed is redirected along the new tangent so the swing
                // keeps its pace. Gravity and drag go to zero so nothing slows it.
                transform.up = hold.position - transform.position;
                thisRig.velocity = thisRig.velocity.magnitude * transform.right;
                ChangeCircleDot(hold);
                isCnt = true;
                isWait = false;
                thisRig.useGravity = false;
                thisRig.drag = 0;
            }
        }

        //控制速度

        if (thisRig.velocity.magnitude > fireRidesGameMgr.maxSpeed)
        {
            // The speed drops to maxSpeed along transform.right.
            thisRig.velocity = fireRidesGameMgr.maxSpeed * transform.right;
        }

    }

    /// <summary>
    /// The hook delay grows with distance: lineSpeed 0.1 and distance 8 give 0.2 seconds. hold must
    /// be set first, as Update ensures.
    /// </summary>
    void WaitLine()
    {
        float dis = Vector3.Distance(transform.position, hold.transform.position);

        time = fireRidesGameMgr.lineSpeed * (dis / 4f);

        isWait = true;

    }
    /// <summary>
    /// Each frame the rope end covers lineSpeed of the remaining x and y gap, so with 0.1 a gap of
    /// 10 shrinks to 9. Its z snaps to the target.
    /// </summary>
    void DrawLine(Transform endPos)
    {
      

        fireRidesGameMgr.lr.SetPosition(0, fllowSphere.transform.position);

        lineEndPos.position = new Vector3(Mathf.Lerp(lineEndPos.position.x, endPos.position.x, fireRidesGameMgr.lineSpeed),
            Mathf.Lerp(lineEndPos.position.y, endPos.position.y, fireRidesGameMgr.lineSpeed), endPos.position.z);

        fireRidesGameMgr.lr.SetPosition(1, lineEndPos.position);
    }

    /// <summary>
    /// Collapses both rope points onto the follower and hides the line, so no stale segment shows
    /// when it is re-enabled.
    /// </summary>
    void RestLine()
    {
        fireRidesGameMgr.lr.gameObject.SetActive(false);

        fireRidesGameMgr.lr.SetPosition(0, fllowSphere.transform.position);

        fireRidesGameMgr.lr.SetPosition(1, fllowSphere.transform.position);
    }

  
}
