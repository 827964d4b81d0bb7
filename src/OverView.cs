/*
 * Drives the end-of-run results panel. UpdateOverInfo fills the stat texts and stores coin and
 * level values, then Show(isWin, isTimeOver) or ShowPanel picks the win, time-out, crash or
 * generic fail layout. Each layout ends in CluAni, whose UIAni coroutine slides the stat rows in
 * from off screen, counts the coins up and runs LevelChange on the level bar. Start must run
 * before any animation, and UpdateOverInfo before CluAni, or the animation uses stale or zero
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverView : ViewMono
{
    /// <summary>
    /// Declared const, unlike the image and text keys below, because these values are switch case
    /// labels in HandButton; each must equal the clicked button's GameObject name.
    /// </summary>
    public const string btnNext = "btnNext";
    public const string btnLevel = "btnLevel";
    public const string btnMenu = "btnMenu";
    public const string btnRestart = "btnRestart";
    public const string btnRank = "btnRank";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnCancel = "btnCancel";
    public const string btnFree = "btnFree";
    public const string btnClose = "btnClose";
    public const string btnRate2 = "btnRate2";

    public GameObject load;

    //UI 名字
    private string imgCrashed = "imgCrashed";
    private string imgBroken = "imgBroken";
    private string imgOver = "imgOver";
    private string imgDis = "imgDis";
    private string imgMiss = "imgMiss";
    private string imgHighSpeed = "imgHighSpeed";
    private string imgTotalCoins = "imgTotalCoins";
    private string imgAward = "imgAward";

    private string imgLevel = "imgLevel";

    private string txtMiss = "txtMiss";
    private string txtScore = "txtScore";
    private string txtDistance = "txtDistance";
    private string txtHighSpeed = "txtHighSpeed";
    private string txtCoins = "txtCoins";
    private string txtTitle = "txtTitle";


    private string txtdisc = "txtdisc";
    private string txtmissc = "txtmissc";
    private string txthightspeedc = "txthightspeedc";
    private string txtAwardc = "txtAwardc";

    private string txtLevel = "txtLevel";

    //动画
    private Vector3 imgDisPos;
    /// <summary>
    /// Rest positions of the stat rows, captured in Start; UIAni moves each row one screen width
    /// sideways and slides it back to these.
    /// </summary>
    private Vector3 imgMissPos;
    private Vector3 imgHighSpeedPos;
    private Vector3 imgTotalCoinsPos;
    private Vector3 imgAwardPos;

    /// <summary>
    /// The title's font size as set in the scene; UIAni animates the title from size 100 to it.
    /// </summary>
    private int txtTitleSize;

    //动画参数
    private int coinsTemp;
    /// <summary>
    /// Copied from OverArgs by UpdateOverInfo and read only by UIAni, so they keep the last run's
    /// values until the next update.
    /// </summary>
    private int lastLevel;
    private float lastExp;
    private float lastNeedExp;
    private int currentLevel;
    private float currentExp;
    private float currentNeedExp;

    public Sprite win;
    public Sprite fail;

    [HideInInspector]
    public Image imgRate;

    protected override void Awake()
    {
        base.Awake();
        // The rating popup is read from ImgDict after base.Awake; btnClose hides it.
        imgRate = ImgDict["imgRate"];
        gameObject.AddComponent<OverViewPresenter>();
    }

    // Use this for initialization
    void Start()
    {
        // If UIAni ran before this, these fields would still be zero and the rows would slide to
        // the world origin.
        imgDisPos = ImgDict[imgDis].transform.position;
        imgMissPos = ImgDict[imgMiss].transform.position;
        imgHighSpeedPos = ImgDict[imgHighSpeed].transform.position;
        imgTotalCoinsPos = ImgDict[imgTotalCoins].transform.position;
        imgAwardPos = ImgDict[imgAward].transform.position;
        txtTitleSize = TextDict[txtTitle].fontSize;
    }

    protected override bool HandButton(GameObject btn)
    {
        // Buttons the base class handles stop here; every path returns true, so this override
        // never returns false.
        if (base.HandButton(btn)) return true;
        switch (btn.name)
        {
            case btnCancel:
                // Cancel is handled locally and moves from the crash screen to the over panel (see
                // btnCancelActive).
                btnCancelActive();
                break;
            case btnFree:
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case btnNext:
                OnSendMessage(ViewEvent.Next, null);
                break;
            case btnMenu:
                SceneManager.LoadScene(0);
                break;
            case btnRestart:
                OnSendMessage(ViewEvent.Restart, null);
                break;
            case btnLevel:
                OnSendMessage(ViewEvent.Achievement, null);
                break;
            case btnRate:
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case btnShare:
                OnSendMessage(ViewEvent.Share, null);
                break;
            case btnClose:
                // Close only hides the rating popup. btnRate and btnRate2 both send Rate, and
                // btnFree and btnGetFreeCoins both send FreeCoins.
                imgRate.gameObject.SetActive(false);
                break;
            case btnRate2:
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
            case "btnGetFreeCoins":
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
        }
        return true;
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        ImgDict[imgBroken].gameObject.SetActive(true);
        Show();
    }


    //取消
    public void btnCancelActive()
    {
        // Second step of the crash path: ShowFail left imgCrashed up and held back the over panel,
        // the animation and the failed sound until this press.
        ImgDict[imgCrashed].gameObject.SetActive(false);
        ImgDict[imgOver].gameObject.SetActive(true);
        CluAni(false);
        SoundManager.Instance.PlayAudio(MusicName.Failed);
    }

    //更新分数
    public void UpdateOverInfo(OverArgs oa)
    {
        // Distance and top speed are rounded to one decimal (123.456 becomes 123.5); score is cast
        // to int, which truncates, so 99.9 shows as 99.
        TextDict[txtDistance].text = System.Math.Round(oa.dis, 1).ToString();
        TextDict[txtdisc].text = oa.disCoins.ToString();
        TextDict[txtHighSpeed].text = System.Math.Round(oa.highSpeed, 1).ToString();
        TextDict[txthightspeedc].text = oa.highSpeedCoins.ToString();
        TextDict[txtScore].text = ((int)oa.score).ToString();
        TextDict[txtAwardc].text = oa.awardCoins.ToString();
        TextDict[txtMiss].text = oa.miss.ToString();
        TextDict[txtmissc].text = oa.missCoins.ToString();
        TextDict["txtCurrentLevel"].text = oa.currentMapID.ToString();
        TextDict[txtLevel].text = oa.currentLevel.ToString();

        // txtCoins is not written here; UIAni counts it up from 0 to coinsTemp.
        coinsTemp = oa.coins;
        lastLevel = oa.lastLevel;
        lastExp = oa.lastExp;
        lastNeedExp = oa.lastNeedExp;
        currentLevel = oa.currentLevel;
        currentExp = oa.currentExp;
        currentNeedExp = oa.currentNeedExp;
    }

    private IEnumerator ShowFinish()
    {
        // Yielding a plain value such as 1f resumes a Unity coroutine on the next frame, so this
        // layout appears one frame after Show.
        yield return 1f;
        ImgDict[imgCrashed].gameObject.SetActive(false);
        ImgDict[imgOver].gameObject.SetActive(true);
        ImgDict[imgBroken].gameObject.SetActive(false);
        ImgDict["imgScore"].sprite = win;
        TextDict[txtTitle].text = "COMPLETE";
        TextDict[txtTitle].color = Color.green;
        ButtonDict[btnNext].gameObject.SetActive(true);
        CluAni(true);
        SoundManager.Instance.PlayAudio(MusicName.Success);
        TextDict["txtOver"].gameObject.SetActive(false);
    }
    private IEnumerator ShowFail(bool isTimeOver)
    {
        TextDict[txtTitle].text = "FAILED";
        TextDict[txtTitle].color = Color.red;
        yield return 1f;
        // On time-out the over panel shows and the stats animation and failed sound play now. On a
        // crash the crashed image shows and both wait for Cancel.
        if (isTimeOver)
        {
            ImgDict[imgOver].gameObject.SetActive(true);
            ImgDict[imgCrashed].gameObject.SetActive(false);
            CluAni(false);
            SoundManager.Instance.PlayAudio(MusicName.Failed);
        }
        else
        {
            ImgDict[imgCrashed].gameObject.SetActive(true);
            ImgDict[imgOver].gameObject.SetActive(false);
        }
        ImgDict["imgScore"].sprite = fail;
        ButtonDict[btnNext].gameObject.SetActive(false);
        TextDict["txtOver"].gameObject.SetActive(false);
    }
    //判定输赢
    public void Show(bool isWin, bool isTimeOver)
    {
        // txtOver is shown here as a banner, and each coroutine hides it again after its one-frame
        // wait.
        ViewObject.SetActive(true);
        TextDict["txtOver"].gameObject.SetActive(true);
        if (isWin)
        {
            TextDict["txtOver"].text = "FINISH";
            StartCoroutine(ShowFinish());
        }
        else
        {
            TextDict["txtOver"].text = "FIAL";
            StartCoroutine(ShowFail(isTimeOver));
        }

        SoundManager.Instance.StopBGM();
    }

    public void Show()
    {
        // Generic fail layout used by ShowPanel: no crash screen, title text FAILED with its color
        // left unchanged, and the stats animated as a loss.
        ButtonDict[btnNext].gameObject.SetActive(false);
        ImgDict[imgOver].gameObject.SetActive(true);
        CluAni(false);
        TextDict["txtOver"].gameObject.SetActive(false);
        TextDict[txtTitle].text = "FAILED";
        GameMgr.Instance.GamePause(false);
    }

    /// <summary>
    /// 播放显示动画
    /// </summary>
    private void CluAni(bool win)
    {
        // StartCoroutine runs UIAni up to its first yield at once, so the buttons are locked and
        // the rows are off screen before this returns.
        StartCoroutine(UIAni(win));
    }

    private IEnumerator UIAni(bool win)
    {
        // Locks the action buttons while the rows fly in; Next is hidden and comes back at the end
        // only on a win.
        ButtonDict[btnNext].gameObject.SetActive(false);
        ButtonDict[btnLevel].interactable = false;
        ButtonDict[btnMenu].interactable = false;
        ButtonDict[btnRestart].interactable = false;
        ButtonDict[btnRank].interactable = false;
        ButtonDict[btnRate].interactable = false;
        ButtonDict[btnShare].interactable = false;
        // Distance, top speed and total coins start one screen width to the right, and misses and
        // award one width to the left. For example, with Screen.width 1280 a row resting at x 640
        // starts at x 1920.
        ImgDict[imgDis].rectTransform.position = new Vector3(imgDisPos.x + Screen.width, imgDisPos.y, imgDisPos.z);
        ImgDict[imgMiss].rectTransform.position = new Vector3(imgMissPos.x - Screen.width, imgMissPos.y, imgMissPos.z);
        ImgDict[imgHighSpeed].rectTransform.position = new Vector3(imgHighSpeedPos.x + Screen.width, imgHighSpeedPos.y, imgHighSpeedPos.z);
        ImgDict[imgAward].rectTransform.position = new Vector3(imgAwardPos.x - Screen.width, imgAwardPos.y, imgAwardPos.z);
        ImgDict[imgTotalCoins].rectTransform.position = new Vector3(imgTotalCoinsPos.x + Screen.width, imgTotalCoinsPos.y, imgTotalCoinsPos.z);

        // Going from level 3 with 40/100 exp to level 5 with 25/100 gives upnum 2, startF 0.4 and
        // endF 0.25. The divisions are float, so a zero needed-exp gives infinity or NaN, not an
        // exception.
        int upnum = currentLevel - lastLevel;
        float startF = lastExp / lastNeedExp;
        float endF = currentExp / currentNeedExp;
        StartCoroutine(LevelChange(ImgDict[imgLevel].gameObject, upnum, startF, endF));

        UIAnimation.Instance.TransFontSize(TextDict[txtTitle], 100f, txtTitleSize, 0.5f, 0f);
        // Each row starts 0.2s after the one before and slides for 0.3s. The coin count-up follows
        // the sixth wait, and the buttons unlock 0.5s later, about 1.7s in.
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgDis].rectTransform, ImgDict[imgDis].rectTransform.position, imgDisPos, 0.3f, 0f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgMiss].rectTransform, ImgDict[imgMiss].rectTransform.position, imgMissPos, 0.3f, 0f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgHighSpeed].rectTransform, ImgDict[imgHighSpeed].rectTransform.position, imgHighSpeedPos, 0.3f, 0f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgAward].rectTransform, ImgDict[imgAward].rectTransform.position, imgAwardPos, 0.3f, 0f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgTotalCoins].rectTransform, ImgDict[imgTotalCoins].rectTransform.position, imgTotalCoinsPos, 0.3f, 0f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransFontNum(TextDict[txtCoins], 0f, coinsTemp, 0.5f, 0f);
        yield return new WaitForSeconds(0.5f);
        ButtonDict[btnLevel].interactable = true;
        ButtonDict[btnMenu].interactable = true;
        ButtonDict[btnRestart].interactable = true;
        ButtonDict[btnRank].interactable = true;
        ButtonDict[btnRate].interactable = true;
        ButtonDict[btnShare].interactable = true;
        ButtonDict[btnNext].gameObject.SetActive(win);
    }


    /// <summary>
    /// Animates the level bar's scale in passes of t = 0.5s, advancing one frame per loop step.
    /// With num level-ups it fills from startF to full, then fills from empty to full num−1 times,
    /// then from empty to endF. With num 0 it goes straight from startF to endF. For (2, 0.4, 0.25)
    /// that is 0.4→1, 0→1, 0→0.25, about 1.5s in total. A negative num skips the loop.
    /// </summary>
    private IEnumerator LevelChange(GameObject levelImg, int num, float startF, float endF)
    {
        float t = 0.5f;
        float timer = 0f;

        Vector3 tempFrom = new Vector3(startF, 1, 1);
        Vector3 tempTo = new Vector3(endF, 1, 1);
        // n keeps the starting count so the first pass can be told apart from the middle ones.
        int n = num;
        while (num > -1)
        {
            if (num == 0)
            {
                yield return 1f;
                timer = timer + Time.deltaTime;
                // Vector3.Lerp clamps timer / t to 1, so once timer reaches 0.5s the scale equals
                // the target exactly and the equality test ends the pass.
                levelImg.transform.localScale = Vector3.Lerp(tempFrom, tempTo, timer / t);
                if (levelImg.transform.localScale == tempTo)
                {
                    timer = 0f;
                    num = num - 1;
                }
            }
            else if (n == num)
            {
                yield return 1f;
                timer = timer + Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(tempFrom, Vector3.one, timer / t);
                if (levelImg.transform.localScale == Vector3.one)
                {
                    timer = 0f;
                    num = num - 1;
                    // Later passes start from Vector3.zero, so in them y and z also grow from 0 to
                    // 1, not only x.
                    tempFrom = Vector3.zero;
                }
            }
            else
            {
                yield return 1f;
                timer = timer + Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, timer / t);
                if (levelImg.transform.localScale == Vector3.one)
                {
                    timer = 0f;
                    num = num - 1;
                }
            }

        }

    }
}
