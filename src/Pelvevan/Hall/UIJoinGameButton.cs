/*
 * A selectable button that, when clicked, passes folderName to the hall's GoTo; the GameMainHall
 * comes from FenraTra's DataCenter under "Hall".
 */
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pelvevan.Hall
{
    public class UIJoinGameButton : Selectable,  IPointerClickHandler
    {
        private GameMainHall mainHall;

        public string folderName;
        public Image img_GameIndex;
        public Text tex_GameName;

        protected override void Awake()
        {
            base.Awake();
            if (FenraTra.Instance != null)
            {
                // Looked up once; stays null if FenraTra had no instance at Awake.
                mainHall = FenraTra.Instance.DataCenter.Get<GameMainHall>("Hall");
            }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            // An empty name makes the click do nothing, with no log.
            if (string.IsNullOrEmpty(folderName))
                return;
            if (mainHall != null)
            {
                mainHall.GoTo(folderName);
            }
            else
            {
                XDebug.LogError("UIJoinGameButton GameMainHall 未找到");
            }
        }
    }
}
