using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// A theme's hall screen. Main.OpenMuseum instantiates it and then sets MainObj and ThemeNumber,
/// so the halls are filled in Start. Each hall is a row made from HallBox, named "Hall" + number,
/// with a "Name" text, a "Lock" object and an EventTrigger.
/// </summary>
public class ArtMuseum : MonoBehaviour
{
    public GameObject MainObj;
    public int ThemeNumber;

    public GameObject GameList_PreFabs;
    public GameObject Playing_PreFabs;

    [Header("UI Setting")]
    public GameObject HallBox;
    public Transform HallBox_Parent;
    public Text KeyTotal;

    private List<GameObject> HallList = new List<GameObject>();

    void Start()
    {
        for (int i = 0; i < GameInformation.instance.Game_Hall_Infor[ThemeNumber].Count; i++)
        {
            GameObject Hall_Obj = Instantiate(HallBox);
            Hall_Obj.name = "Hall" + i;
            Hall_Obj.transform.parent = HallBox_Parent;
            Hall_Obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -120 * i, 0);
            Hall_Obj.transform.localScale = Vector3.one;
            Hall_Obj.transform.Find("Name").GetComponent<Text>().text = Global.instance.HallName(i);
            Hall_Obj.SetActive(true);

            int index = i;
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener((data) => { OnClickHall(index); });
            Hall_Obj.GetComponent<EventTrigger>().triggers.Add(entry);

            HallList.Add(Hall_Obj);
        }
        Update_Hall();
    }

    void OnEnable()
    {
        KeyTotal.text = GameInformation.instance.Game_Key_Total.ToString();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnClick_Back();
        }
    }

    void Update_Hall()
    {
        for (int i = 0; i < HallList.Count; i++)
        {
            HallList[i].transform.Find("Lock").gameObject.SetActive(i > GameInformation.instance.Game_Current_Hall[ThemeNumber]);
        }
    }

    // Playing calls it, while this screen is hidden, when a cleared hall opens the next one.
    public void NextHallAnkler()
    {
        Update_Hall();
    }

    void OnClickHall(int hall)
    {
        if (GetComponent<CanvasGroup>().alpha < 1) { return; }
        if (hall > GameInformation.instance.Game_Current_Hall[ThemeNumber]) { return; }

        StartCoroutine(OpenGameList(hall));
    }

    IEnumerator OpenGameList(int hall)
    {
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(3);

        int start = 0;
        for (int i = 0; i < hall; i++)
        {
            start += GameInformation.instance.Game_Hall_Infor[ThemeNumber][i];
        }

        GameObject ListObj = Instantiate(GameList_PreFabs);
        ListObj.transform.parent = GameObject.Find("Canvas").transform.Find("GameRoom");
        ListObj.transform.localPosition = Vector3.zero;
        ListObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        ListObj.GetComponent<CanvasGroup>().alpha = 0;

        GameList ListScript = ListObj.GetComponent<GameList>();
        ListScript.ThemeNumber = ThemeNumber;
        ListScript.ThemeHallNumber = hall;
        ListScript.ThemeStartNumber = start;
        ListScript.ThemeListTotal = GameInformation.instance.Game_Hall_Infor[ThemeNumber][hall];
        ListScript.HallPrevPage = gameObject;
        ListScript.Playing_PreFabs = Playing_PreFabs;

        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

        yield return new WaitForSeconds(0.2f);

        ListObj.SetActive(true);
        ListObj.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        ListObj.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
    }

    public void OnClick_Back()
    {
        if (GetComponent<CanvasGroup>().alpha < 1) { return; }
        // The clear pop-ups call Update_key on this screen when they end.
        if (Entity.IsHallClearPop || Entity.IsThemeClearPop) { return; }

        StartCoroutine(CloseThisPageGoMain());
    }

    IEnumerator CloseThisPageGoMain()
    {
        EffectSound.instance.SystemSound(0);

        MainObj.GetComponent<Main>().Game_Room_Flag[ThemeNumber] = false;
        MainObj.GetComponent<CanvasGroup>().alpha = 0;
        MainObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        MainObj.SetActive(true);

        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

        yield return new WaitForSeconds(0.2f);

        MainObj.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        MainObj.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Gives the keys of the hall just cleared. They are saved at once, so that leaving this screen
    /// while the label counts up loses none; OnEnable shows the saved total again.
    /// </summary>
    public void Update_key()
    {
        int count = GameInformation.instance.Game_Hall_Key_Position[ThemeNumber][GameInformation.instance.Game_Current_Hall[ThemeNumber] - 1];
        int past_key = GameInformation.instance.Game_Key_Total;
        GameInformation.instance.Save_Key_Total(past_key + count);

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Ani_Update_Key(past_key, count));
        }
    }

    IEnumerator Ani_Update_Key(int past_key, int count)
    {
        float interval = 0.1f;
        if (count > 10)
        {
            interval = 0.03f;
        }

        for (int i = 0; i < count; i++)
        {
            past_key++;
            KeyTotal.text = past_key.ToString();
            EffectSound.instance.GameSound(19);
            yield return new WaitForSeconds(interval);
        }
    }
}
