/*
 * Eases a visual follower after the physics ball, stopping while the ball is dead. It owns the
 * skin instance, built from the choice saved in PlayerPrefs, and switches on the matching rope
 * renderer. Its trigger contacts are passed to the ball's OnTriggerFun, and pillars detect the
 * ball leaving by this object's name.
 */
using UnityEngine;

public class FllowSphere : MonoBehaviour
{
    public Transform sphere;

    Vector3 oldPos;

    Vector3 targetPos = Vector3.zero;

    float followSpeed = 0.25f;

    Rigidbody rig;

    [System.NonSerialized]
    public FireRidesGameMgr fireRidesGameMgr;
    [System.NonSerialized]
    public EffectSphere skin;
    void Start()
    {
        fireRidesGameMgr = FindObjectOfType<FireRidesGameMgr>();
        rig = sphere.GetComponent<Rigidbody>();

        CreateSphere(PlayerPrefs.GetInt(fireRidesGameMgr.SELECTSPHERE));
    }

    private void Update()
    {
        if (!fireRidesGameMgr.fireSphere.isDie)
        {
         
            oldPos = transform.position;

            targetPos = sphere.position;

            // Moves a quarter of the x and y gap per frame, so a gap of 4 becomes 3, while z
            // matches outright.
            transform.position = new Vector3(Mathf.Lerp(oldPos.x, targetPos.x, followSpeed),
                Mathf.Lerp(oldPos.y, targetPos.y, followSpeed), targetPos.z);
        }
        
    }

    /// <summary>
    /// sphereID is also the index into sphereGo. If the first child skin already has that id the
    /// method returns, so reselecting does not rebuild; otherwise it saves the choice and replaces
    /// every skin.
    /// </summary>
    public void CreateSphere(int sphereID)
    {
        EffectSphere[] skins = transform.GetComponentsInChildren<EffectSphere>();

        if(skins.Length >0&& skins[0].indexId == sphereID)
        {
            return;
        }

        PlayerPrefs.SetInt(fireRidesGameMgr.SELECTSPHERE, sphereID);
        //销毁原来的
        for (int i = 0; i < skins.Length; i++)
        {
            Destroy(skins[i].gameObject);
        }

        skin = Instantiate(fireRidesGameMgr.sphereGo[sphereID], transform);

        skin.transform.localPosition = new Vector3(0, 0, -0.1f);

        skin.transform.localScale = Vector3.one;

        // Only the skin's own rope renderer stays active.
        for (int i = 0;i< fireRidesGameMgr.lrs.Length;i++)
        {
            fireRidesGameMgr.lrs[i].gameObject.SetActive(i == skin.lineId);
        }

        //设置绳子颜色
        fireRidesGameMgr.lr = fireRidesGameMgr.lrs[skin.lineId];

    }

    private void OnTriggerEnter(Collider other)
    {
        fireRidesGameMgr.fireSphere.OnTriggerFun(other);
    }
}
