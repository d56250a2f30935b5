using UnityEngine;
using UnityEngine.UI;

namespace MiniShuttlecock
{
    /// <summary>
    /// The rank widget: the rank's name, and one star child shown per star earned.
    /// </summary>
    public class UIShuttleGrading : MonoBehaviour
    {
        public Text levelName;
        public Transform stars;

        public void InitData()
        {
            levelName.text = string.Empty;
            for (int i = 0; i < stars.childCount; i++)
            {
                stars.GetChild(i).gameObject.SetActive(false);
            }
        }

        public void UpdataGradingData(GradingData data)
        {
            levelName.text = data.Level_Name;
            for (int i = 0; i < stars.childCount; i++)
            {
                stars.GetChild(i).gameObject.SetActive(i < data.StarsCount);
            }
        }
    }
}
