/*
 * Shows short floating messages. Each message is a pooled copy of a template box that rises to
 * local Y 100 over two seconds and then goes back to the pool. A queue for each message text
 * limits how many copies of that text can float at the same time. Pool callbacks are attached in
 * OnEnable and detached in OnDisable. The spawn check accepts inactive objects, removal
 * deactivates an object, and clearing destroys every pooled object.
 */
using UnityEngine;
using PrireLor.Common;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PrireLor.UI
{
    public class UISimpleMsg : UIBase
    {
        public GameObject preSimpleMsgBox;
        /// <summary>
        /// Holds the visible boxes for each message text in the order they were shown, so that the
        /// oldest box is dequeued first.
        /// </summary>
        Dictionary<string, Queue<GameObject>> simpleMsgDic = new Dictionary<string, Queue<GameObject>>();
        ObjectPoolFactroy<GameObject> ObjectPools = new ObjectPoolFactroy<GameObject>();
        public override UIType UIType => UIType.WarningUI;

        private void OnEnable()
        {
            ObjectPools.OnIfSpawn +=ObjectPools_OnIfSpawn;
            ObjectPools.OnSpawning +=ObjectPools_OnSpawning;
            ObjectPools.OnCycleSpawning +=ObjectPools_OnCycleSpawning;
            ObjectPools.OnRemoveing +=ObjectPools_OnRemoveing;
            ObjectPools.OnClearAll +=ObjectPools_OnClearAll;
        }

        private void OnDisable()
        {
            ObjectPools.OnIfSpawn -= ObjectPools_OnIfSpawn;
            ObjectPools.OnSpawning -= ObjectPools_OnSpawning;
            ObjectPools.OnCycleSpawning -= ObjectPools_OnCycleSpawning;
            ObjectPools.OnRemoveing -= ObjectPools_OnRemoveing;
            ObjectPools.OnClearAll -= ObjectPools_OnClearAll;
        }

        private void ObjectPools_OnClearAll(List<GameObject> obj)
        {
            for (int i = 0; i < obj.Count; i++)
            {
                Destroy(obj[i]);
            }
        }

        private void ObjectPools_OnRemoveing(GameObject obj)
        {
            obj.SetActive(false);
        }

        private void ObjectPools_OnCycleSpawning(GameObject obj)
        {
            obj.transform.SetParent(preSimpleMsgBox.transform.parent);
            // A reused box gets the same parent, position and scale as a new one, so it starts at
            // the template's spot.
            obj.transform.localPosition = preSimpleMsgBox.transform.localPosition;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
        }

        private GameObject ObjectPools_OnSpawning()
        {
            var go = Instantiate(preSimpleMsgBox);
            go.transform.SetParent(preSimpleMsgBox.transform.parent);
            go.transform.localPosition = preSimpleMsgBox.transform.localPosition;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            return go;
        }

        private bool ObjectPools_OnIfSpawn(GameObject arg)
        {
            return arg.activeSelf == false;
        }

        public void ShowSimpleMsg(string msg, int count = 1)
        {
            if (!simpleMsgDic.ContainsKey(msg))
            {
                simpleMsgDic.Add(msg, new Queue<GameObject>());

            }
            // With the default count of 1, a text that is already floating is ignored. A count of
            // 3 allows up to three copies of the same text at once.
            if (simpleMsgDic[msg].Count >= count)
            {
                return;
            }
            var go = ObjectPools.SpawnObject();

            go.GetComponentInChildren<Text>().text = msg;
            simpleMsgDic[msg].Enqueue(go);
            // Every tween lasts two seconds, so boxes for one text finish in queue order, and
            // dequeuing on completion removes this box.
            go.transform.DOLocalMoveY(100, 2).OnComplete(() =>
            {
                RemoveSimpleBox(msg);
            });
        }

        private void RemoveSimpleBox(string msg)
        {
            var go = simpleMsgDic[msg].Dequeue();
            ObjectPools.RemoveObject(go);
        }

        public override void OnClose()
        {
            base.OnClose();
            // Clears the queues as well, so later messages for the same text are not blocked by
            // stale entries.
            ObjectPools.ClearPools();
            simpleMsgDic.Clear();
        }
    }
}
