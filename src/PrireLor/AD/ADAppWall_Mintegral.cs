/*
 * Shows a Mintegral app wall for one ad unit; CanPlay is always true, so no load state is tracked,
 * and unloading frees the unit's config entry so the manager can hand it out again.
 */
using UnityEngine;

namespace PrireLor.AD
{
public class ADAppWall_Mintegral : ADAppWall
{
    public ADMgr_Mintegral mgr;
    public string adUnitId;

    public override bool CanPlay
    {
        get
        {
            return true;
        }
    }

    public override void OnLoad()
    {

    }

    public override void OnUnLoad()
    {
        MintegralConfig.ADStruct entry = mgr.m_config.AppWallInfo.Find(a => { return a.adUnitId == adUnitId; });
        if (entry != null)
        {
            entry.used = false;
        }
    }

    public override void OnUpdate()
    {

    }

    public override void Play()
    {
        Mintegral.showAppWallAd(adUnitId);
    }
}
}
