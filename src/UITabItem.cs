/*
 * Shows one group of GameObjects at a time, like tab pages. Each UIStep holds a type string and a
 * list of objects. UpdateUIStepIndex hides what was shown last, activates the step matched by type
 * or by position, and keeps a copy of that step's list for the next switch. Awake calls
 * StartIndex, so when index is set the component starts with only that step visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITabItem : MonoBehaviour
{
    [HideInInspector]
    public List<UIStep> uiSteps;
    /// <summary>
    /// -1 makes StartIndex return early, leaving every object as it is.
    /// </summary>
    [HideInInspector]
    public int index = -1;
    [System.Serializable]
    public class UIStep
    {
        public string stepType;
        public List<GameObject> uiObjs = new List<GameObject>();
        public void AddUIObjs(GameObject obj)
        {
            if(uiObjs == null)
            {
                uiObjs = new List<GameObject>();
            }
            uiObjs.Add(obj);
        }
        public void RemoveUIObjs(GameObject obj)
        {
            if(uiObjs == null)
            {
                return;
            }
            // Remove drops only the first match, so an object added twice stays in the list once.
            if (uiObjs.Find(x => x == obj) != null)
            {
                uiObjs.Remove(obj);
            }
        }
        public void SetThisStepObjActive(bool isActive)
        {
            for (int i = 0; i < uiObjs.Count; i++)
            {
                if (uiObjs[i] != null)
                {
                    uiObjs[i].SetActive(isActive);
                }
            }
        }
    }
    /// <summary>
    /// The objects to hide on the next switch.
    /// </summary>
    List<GameObject> lastGameObjectList = new List<GameObject>();
    private void Awake()
    {
        StartIndex();
    }

    public void AddStep()
    {
        if (uiSteps == null)
        {
            uiSteps = new List<UIStep>();
        }

        uiSteps.Add(new UIStep());
    }
    /// <summary>
    /// Only the first step with a matching type gets the object, and an unknown type is ignored;
    /// uiSteps must not be null.
    /// </summary>
    public void AddUIStepIndexObject(string type,GameObject obj)
    {
        for (int i = 0; i < uiSteps.Count; i++)
        {
            if(uiSteps[i].stepType == type)
            {
                uiSteps[i].AddUIObjs(obj);
                return;
            }
        }
    }
    /// <summary>
    /// If no step matches, the previous objects stay hidden and nothing is shown. The list is
    /// copied, so objects added to the step later are not hidden on the next switch.
    /// </summary>
    public void UpdateUIStepIndex(string type)
    {
        //关闭上一次打开的ui
        for (int i = 0; i < lastGameObjectList.Count; i++)
        {
            if (lastGameObjectList[i] != null)
            {
                lastGameObjectList[i].SetActive(false);
            }
        }
        for (int i = 0; i < uiSteps.Count; i++)
        {
            if (uiSteps[i].stepType == type)
            {
                uiSteps[i].SetThisStepObjActive(true);
                lastGameObjectList = new List<GameObject>(uiSteps[i].uiObjs);
                return;
            }
        }
    }

    /// <summary>
    /// An index outside 0..Count-1 matches no step and only hides the previous objects.
    /// </summary>
    public void UpdateUIStepIndex(int index)
    {
        //关闭上一次打开的ui
        for (int i = 0; i < lastGameObjectList.Count; i++)
        {
            if (lastGameObjectList[i] != null)
            {
                lastGameObjectList[i].SetActive(false);
            }
        }
        for (int i = 0; i < uiSteps.Count; i++)
        {
            if (i == index)
            {
                uiSteps[i].SetThisStepObjActive(true);
                lastGameObjectList = new List<GameObject>(uiSteps[i].uiObjs);
                return;
            }
        }
    }
    /// <summary>
    /// lastGameObjectList is left unchanged, so the next update hides those objects again.
    /// </summary>
    public void CloseAllItem()
    {
        for (int i = 0; i < uiSteps.Count; i++)
        {
            uiSteps[i].SetThisStepObjActive(false);
        }
    }
    /// <summary>
    /// Hides every step first and tracks the start step's own list, so objects added to it after
    /// Awake are hidden by the next UpdateUIStepIndex call too; index must be below uiSteps.Count.
    /// </summary>
    public void StartIndex()
    {
        if(index < 0)
        {
            return;
        }
        CloseAllItem();
        uiSteps[index].SetThisStepObjActive(true);
        lastGameObjectList = uiSteps[index].uiObjs;
    }
}
