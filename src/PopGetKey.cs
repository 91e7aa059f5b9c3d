/*
 * Builds one row per entry of GameInformation.instance.Star_Condition, where each row lets the
 * player spend stars for keys. Row i is tied to Star_Condition[i], Prize_Condition[i] and the
 * string flag Prize_Get_Flag[i], which holds "false" or "true". A claim lowers the star total,
 * raises the key total, writes the flag to memory and PlayerPrefs, and then refreshes Main,
 * Playing when present, and this popup. Every frame, the four ad buttons are shown or hidden from
 * GlobalValue.VideoAppear. A finished ad reaches Reward_Complete, which adds keys the same way.
 * All counts live in the GameInformation and Global singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PopGetKey : MonoBehaviour
{

    public GameObject Main_Obj;
    public Text UI_Text_Star_Total;
    public Text UI_Text_Key_Total;

    public GameObject GridBox;
    public Transform GridBox_Parent;
    public GameObject Btn_AD;
    public GameObject Btn_AD10;
    public GameObject Btn_AD15;
    public GameObject Btn_AD20;
    /// <summary>
    /// Rows in creation order, so list index i matches Star_Condition[i] and Prize_Get_Flag[i];
    /// UpdateButtonAble depends on that alignment.
    /// </summary>
    private List<GameObject> GridList = new List<GameObject>();

    [Header("Language Setting")]
    public List<Text> LanguageText;
    public Font NanumFont;
    public Sprite BtnReceive_Korean;
    public Sprite BtnReceived_Korean;

    /// <summary>
    /// Set to this component in Awake; a PopGetKey awakened later replaces it.
    /// </summary>
    public static PopGetKey instance;

    void Awake()
    {

        instance = this;

        // Runs before the rows are built, so Total_Stars is called before Game_Star_Total is
        // compared against each row's cost.
        Update_Information();

        // Each row takes 80 units of height; for example, 5 conditions give a 400 by 400 content
        // area.
        GridBox_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, GameInformation.instance.Star_Condition.Count * 80);


        // The first row is centred at -40 and each later row sits 80 lower, giving -40, -120, -200
        // and so on.
        int Y = -40;
        for (int i = 0; i < GameInformation.instance.Star_Condition.Count; i++)
        {
            GameObject Grid_Obj = Instantiate(GridBox);
            Grid_Obj.transform.parent = GridBox_Parent;
            Grid_Obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, Y, 0);
            Grid_Obj.transform.localScale = Vector3.one;
            Y = Y - 80;

            // A per-iteration copy is needed because a C# for-loop variable is shared by all
            // iterations, so a lambda closing over i would see its final value.
            int index = i;
            EventTrigger.Entry entry2 = new EventTrigger.Entry();
            entry2.eventID = EventTriggerType.PointerClick;
            entry2.callback.AddListener((data) => { Onclick_GetKey(index); });
            Grid_Obj.transform.Find("BtnGetKey_On").GetComponent<EventTrigger>().triggers.Add(entry2);

            // A row whose flag is not the string "false" gets neither button switched on here.
            if (GameInformation.instance.Prize_Get_Flag[i] == "false")
            {
                if (GameInformation.instance.Star_Condition[i] <= GameInformation.instance.Game_Star_Total)
                {
                    Grid_Obj.transform.Find("BtnGetKey_On").gameObject.SetActive(true);
                }
                else
                {
                    Grid_Obj.transform.Find("BtnGetKey_Off").gameObject.SetActive(true);
                }
            }
            
            GridList.Add(Grid_Obj);
        }

    }

    /// <summary>
    /// Every row starts with On and Off hidden. Only rows flagged "false" get one turned on: On when
    /// the stars meet the cost, otherwise Off.
    /// </summary>
    public void UpdateButtonAble()
    {

        for (int i = 0; i < GridList.Count; i++)
        {
            GridList[i].transform.Find("BtnGetKey_On").gameObject.SetActive(false);
            GridList[i].transform.Find("BtnGetKey_Off").gameObject.SetActive(false);

            if (GameInformation.instance.Prize_Get_Flag[i] == "false")
            {
                if (GameInformation.instance.Star_Condition[i] <= GameInformation.instance.Game_Star_Total)
                {
                    GridList[i].transform.Find("BtnGetKey_On").gameObject.SetActive(true);
                }
                else
                {
                    GridList[i].transform.Find("BtnGetKey_Off").gameObject.SetActive(true);
                }
            }

            
        }
    }

    /// <summary>
    /// Hiding Btn_AD in Reward_Complete lasts only until the next frame while VideoAppear is still
    /// 1, because this check runs every frame.
    /// </summary>
    void Update()
    {
        if (GlobalValue.VideoAppear == 1)
        {
            Btn_AD.SetActive(true);
            Btn_AD10.SetActive(true);
            Btn_AD15.SetActive(true);
            Btn_AD20.SetActive(true);
        }
        else
        {
            Btn_AD.SetActive(false);
            Btn_AD10.SetActive(false);
            Btn_AD15.SetActive(false);
            Btn_AD20.SetActive(false);
        }
        // Entity.GetMoreKeyInterval is cleared on every frame that this popup is active.
        Entity.GetMoreKeyInterval = false;
    }

    /// <summary>
    /// Awake runs once, but this runs on every reopen, so totals and row buttons reflect stars
    /// earned since the popup was last shown.
    /// </summary>
    void OnEnable()
    {
        Update_Information();
        UpdateButtonAble();
    }

    void Update_Information()
    {
        Global.instance.Total_Stars();
        UI_Text_Star_Total.text = GameInformation.instance.Game_Star_Total.ToString();
        UI_Text_Key_Total.text = GameInformation.instance.Game_Key_Total.ToString();
    }

    /// <summary>
    /// The cost is checked again here, not only through the button state. Example: cost 10, stars
    /// 25, prize 3, keys 4 leaves 15 stars and saves 7 keys. A click that fails the check only
    /// plays the sounds.
    /// </summary>
    void Onclick_GetKey(int index)
    {
        if (GameInformation.instance.Star_Condition[index] <= GameInformation.instance.Game_Star_Total)
        {
            EffectSound.instance.SystemSound(0);
            EffectSound.instance.GameSound(22);

            // This is the new total, not an increment, because Save_Key_Total is given the whole
            // value.
            int addKeys = GameInformation.instance.Prize_Condition[index] + GameInformation.instance.Game_Key_Total;

            print(GameInformation.instance.Star_Condition[index]);
            print(GameInformation.instance.Game_Star_Total);
            GameInformation.instance.Game_Star_Total -= GameInformation.instance.Star_Condition[index];
            print(GameInformation.instance.Game_Star_Total);

            GameInformation.instance.Save_Key_Total(addKeys);


            GameInformation.instance.Prize_Get_Flag[index] = "true";

            UI_Text_Star_Total.text = GameInformation.instance.Game_Star_Total.ToString();

            // The PlayerPrefs key is the index appended to the name, for example "Prize_Get_Flag2"
            // for the third row.
            PlayerPrefs.SetString("Prize_Get_Flag" + index, "true");

            Main_Obj.GetComponent<Main>().Update_Information();
            // The GamePlay sibling is looked up by name and refreshed only when it is found.
            if (Main_Obj.transform.parent.Find("GamePlay") != null)
            {
                Main_Obj.transform.parent.Find("GamePlay").GetComponent<Playing>().Update_Information();
            }
            Update_Information();
            // Every row is re-evaluated, since the lower star total can turn other rows from On to
            // Off.
            UpdateButtonAble();
        }
        else
        {
            EffectSound.instance.SystemSound(0);
            EffectSound.instance.GameSound(22);
        }

    }

    /// <summary>
    /// The four ad handlers differ only in the code passed to Service.CallVideo: 1, 5, 6 and 7.
    /// When VideoAppear is not 1, only the click sound plays.
    /// </summary>
    public void Onclick_ADReward()
    {
        EffectSound.instance.SystemSound(0);

        if (GlobalValue.VideoAppear == 1)
        {
            Camera.main.GetComponent<Service>().CallVideo(1);
        }
        else
        {
        }
    }

    public void Onclick_ADReward10()
    {
        EffectSound.instance.SystemSound(0);

        if (GlobalValue.VideoAppear == 1)
        {
            Camera.main.GetComponent<Service>().CallVideo(5);
        }
        else
        {
        }
    }

    public void Onclick_ADReward15()
    {
        EffectSound.instance.SystemSound(0);

        if (GlobalValue.VideoAppear == 1)
        {
            Camera.main.GetComponent<Service>().CallVideo(6);
        }
        else
        {
        }
    }

    public void Onclick_ADReward20()
    {
        EffectSound.instance.SystemSound(0);

        if (GlobalValue.VideoAppear == 1)
        {
            Camera.main.GetComponent<Service>().CallVideo(7);
        }
        else
        {
        }
    }

    /// <summary>
    /// Adds keys both to the spendable total and to Game_Key_Total_No_Change, and the latter is
    /// what Achievement_Keys receives. Example: 4 keys plus a reward of 5 saves 9. Stars are
    /// unchanged, so the row buttons are not refreshed.
    /// </summary>
    public void Reward_Complete(int keys)
    {

        Btn_AD.SetActive(false);

        int addKeys = GameInformation.instance.Game_Key_Total + keys;

        GameInformation.instance.Save_Key_Total(addKeys);
        GameInformation.instance.Save_Key_Total_No_Change(GameInformation.instance.Game_Key_Total_No_Change + keys);
        Global.instance.Achievement_Keys(GameInformation.instance.Game_Key_Total_No_Change);

        Main_Obj.GetComponent<Main>().Update_Information();
        if (Main_Obj.transform.parent.Find("GamePlay") != null)
        {
            Main_Obj.transform.parent.Find("GamePlay").GetComponent<Playing>().Update_Information();
        }
        Update_Information();
    }
}
