/*
 * Runs the end-of-level result panel. Init wires the garage and double-coins buttons. SetIsWin
 * swaps every background sprite between the win and lose sets, chooses which buttons show, and
 * stores the level number used in analytics events. On a win with a rewarded video loaded, the x2
 * button appears, and a successful video adds Coins to the saved currency. On a loss the garage
 * button shows.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

/// <summary>
/// One sprite set per outcome. SetIsWin copies all six of its fields onto the matching Images.
/// </summary>
[Serializable]
public class ResultObject
{
    public Sprite BG;
    public Sprite Flag;
    public Sprite BGStar;
    public Sprite BGKilling;
    public Sprite BGTotal;
    public Sprite BGbuttonNext;
}

public class UICanvasResultWindow : MonoBehaviour
{
    [SerializeField]
    private bool isWin = true;

    #region WinLose
    public ResultObject WinSprite;
    public ResultObject LoseSprite;
    public Image BG;
    public Image Flag;
    public Image _BGStar;
    public Image _BGKilling;
    public Image _BGTotal;
    public Image _BGBtnResume;
    #endregion

    #region Upgrages
    public GameObject ImgUpgrade;
    #endregion
    public GameObject BtnX2;
    public GameObject BtnGara;
    public GameObject NoteGo;
    public GameObject EffectAddCoins;

    public Text txtGoldBonus;
    public Text txtGoldEffect;

    /// <summary>
    /// The amount the x2 reward pays out. SetIsWin sets it to 90% of the level's coins, truncated,
    /// so 1,000 gives 900 and 15 gives 13.
    /// </summary>
    [HideInInspector]
    public int Coins;

    /// <summary>
    /// Keeps its previous value when the joined pack and level text is neither two nor three
    /// characters long.
    /// </summary>
    int num;
    /// <summary>
    /// Must run once before use. Its listeners are only ever added, so a repeated call would stack
    /// them.
    /// </summary>
    public void Init()
    {
        EffectAddCoins.SetActive(false);
        NoteGo.SetActive(false);
        BtnGara.GetComponent<Button>().onClick.AddListener(delegate
        {
            Audio.PlayAsync("btn_push");
            GameManager.instance.LoadLevel("ShopNew 2");
        });

        BtnX2.GetComponent<Button>().onClick.AddListener(delegate
        {
            X2Gold();
        });
    }

    void X2Gold()
    {
        Audio.PlayAsync("btn_push");
        // The button hides right after the video is requested, so each showing allows only one
        // request.
        AdsManager.Instance.ShowVideoReward(CheckGoldX2);
        NoteGo.SetActive(false);
        FBManager.Instance.PostEvent("V" + Application.version.Replace(".", "") + "_X2Coin_LV" + num);

        BtnX2.SetActive(false);
    }

    /// <summary>
    /// Only a successful video pays out. It also bumps the daily reward counter and saves
    /// everything at once.
    /// </summary>
    private void CheckGoldX2(bool success)
    {
        if (success)
        {
            StartCoroutine(DelayAnimEffect());
            StorageLocal.Instance.UseGetRewaredsOnDay += 1;
            ProgressManager.instance.game.currency += Coins;
            ProgressManager.SaveAll();
        }
    }

    IEnumerator DelayAnimEffect()
    {
        // Rebind rewinds the Animator so the effect starts again from its first frame each time it
        // is shown.
        yield return new WaitForSeconds(1.5f);
        EffectAddCoins.GetComponent<Animator>().Rebind();
        EffectAddCoins.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        EffectAddCoins.SetActive(false);
    }

    public void SetIsWin(bool isWin, int totalCoin)
    {
            txtGoldBonus.text = "0";
            txtGoldBonus.text = totalCoin.ToString("#,##0");

        this.isWin = isWin;
        this.Coins = totalCoin;

        int random = UnityEngine.Random.Range(0, 3);
        switch (random)
        {
            case 0:
                this.Coins = (int)(totalCoin * 1f / 100d * 90);
                break;
            case 1:
                this.Coins = (int)(totalCoin * 1f / 100d * 90);
                break;
            case 2:
                this.Coins = (int)(totalCoin * 1f / 100d * 90);
                break;
        }

        txtGoldBonus.text = this.Coins.ToString("#,##0");
        txtGoldEffect.text = this.Coins.ToString("#,##0");


        // Pack and level are joined as text. Pack 2, level 3 gives "23", so num is 13. Pack 1,
        // level 12 gives "112", which takes "11", so num is 10.
        // The win event below and X2Gold's event both use it.
        string level = ProgressManager.instance.levels.active_pack.ToString() + ProgressManager.instance.levels.active_level.ToString();


        if (level.Length == 2)
        {
            num = int.Parse(level) - 10;
        }
        else if (level.Length == 3)
        {
            string strNum = level[0].ToString() + level[1].ToString();
            num = int.Parse(strNum) - 1;
        }
        if (isWin)
        {
            BtnX2.SetActive(false);


            // The x2 button shows only when a rewarded video is already loaded. The note appears
            // when numberNoteX2 is a multiple of 5 (0, 5, 10 and so on), checked before the
            // counter is incremented.
            if (AdsManager.Instance != null)
                if (AdsManager.Instance.IsRewardLoaded())
                {

                    BtnX2.SetActive(true);
                    if (StorageLocal.Instance.numberNoteX2 % 5 == 0)
                    {
                        NoteGo.SetActive(true);
                    }
                    else
                    {
                        NoteGo.SetActive(false);
                    }

                    StorageLocal.Instance.numberNoteX2++;
                }

            BtnGara.SetActive(false);

            BG.sprite = WinSprite.BG;
            Flag.sprite = WinSprite.Flag;
            _BGStar.sprite = WinSprite.BGStar;
            _BGKilling.sprite = WinSprite.BGKilling;
            _BGTotal.sprite = WinSprite.BGTotal;
            _BGBtnResume.sprite = WinSprite.BGbuttonNext;

            // An empty stored start time skips the win-time log. Otherwise the seconds elapsed
            // since that time are sent along with the level number.
            if (StorageLocal.Instance.GetPlayerGameTime() != "")
            {
                TimeSpan t = DateTime.Now - DateTime.Parse(StorageLocal.Instance.GetPlayerGameTime());

                FBManager.Instance.LogTimeWin(t.TotalSeconds, t.TotalSeconds, "V" + Application.version.Replace(".", "") + "_Win_LV" + num);
            }
        }
        else
        {
            BtnX2.SetActive(false);
            if (UpgragesChecker.IsAnyUpgradeAvailable())
            {
                ImgUpgrade.SetActive(true);
            }
            else
            {
                ImgUpgrade.SetActive(false);
            }

            BtnGara.SetActive(true);

            BG.sprite = LoseSprite.BG;
            Flag.sprite = LoseSprite.Flag;
            _BGStar.sprite = LoseSprite.BGStar;
            _BGKilling.sprite = LoseSprite.BGKilling;
            _BGTotal.sprite = LoseSprite.BGTotal;
            _BGBtnResume.sprite = LoseSprite.BGbuttonNext;

        }
    }
}
