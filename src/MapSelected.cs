/*
 * Fills one level-list entry from a Map by setting the scene sprite, the lock overlay, the mission
 * title, the award and the panel for the map's game type. Clicking the button passes the stored
 * map Id to the delegate given to Init.
 */
using UnityEngine;
using UnityEngine.UI;
public class MapSelected : MonoBehaviour
{
    DelegateMapSelected dms;
    int id;
    public Image img;
    public Button clikc;
    public GameObject GameTypeProp;
    public GameObject GameTypeDistance;
    public GameObject GameTypeMiss;
    public GameObject locked;
    public Text txtYellowNum, txtGreenNum, txtBuleNum, txtMiss, txtMapName,txtAward;
    /// <summary>
    /// 初始化关卡Item
    /// </summary>
    public void Init(Map currentMap, Sprite[] sp, DelegateMapSelected dms)
    {
        // Each Init call adds another listener, so calling Init twice on one item runs OnClick
        // twice per click.
        clikc.onClick.AddListener(OnClick);
        // sceneId indexes sp directly and must lie within the array.
        img.sprite = sp[currentMap.sceneId];
        locked.SetActive(currentMap.Locked);
        id = currentMap.Id;
        this.dms = dms;
        // Ids are zero-based for display, so Id 0 shows "MISSION 1".
        txtMapName.text = "MISSION " + (currentMap.Id + 1);
        txtAward.text = currentMap.award.ToString();
        // Panels are only switched on here, never off, so reused items keep earlier panels
        // visible.
        switch (currentMap.gameType)
        {
            case Map.GameType.Prop:
                GameTypeProp.gameObject.SetActive(true);
                txtYellowNum.text = currentMap.yellowCard.ToString();
                txtGreenNum.text = currentMap.greenCard.ToString();
                txtBuleNum.text = currentMap.blueCard.ToString();
                break;
            case Map.GameType.Distance:
                GameTypeDistance.gameObject.SetActive(true);
                break;
            case Map.GameType.Miss:
                GameTypeMiss.gameObject.SetActive(true);
                txtMiss.text = "OverTake <color=#28ff00ff>" + currentMap.missNum + "</color> Cars In <color=#28ff00ff>" + currentMap.passTime + "</color> Seconds";
                break;
        }
    }
    public void OnClick()
    {
        // Until Init has run, dms is null and clicks do nothing.
        if (dms != null)
        {
            dms(id);
        }
    }
}
