/*
 * Drives a menu screen of theme maps. It adapts the canvas scaling and logo to the device, fills
 * each map card from GameInformation, and wires each card's start and unlock buttons to
 * OnClickMuseum and OnClickLocked. Star totals and the building picture of each card are
 * recomputed by Update_Information and Update_Building, first in Start and again whenever this
 * object is re-enabled. Opening a theme spawns its hall prefab, cross-fades to it and then
 * disables this object, while unlocking spends keys and animates the card. The Escape key closes
 * some open popups or opens the quit popup.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Main : MonoBehaviour {
    [Header("Main Setting")]
    public List<GameObject> Hall_Obj;
    public List<GameObject> Maps;

    [Header("Flag Setting")]
    public List<bool> Game_Room_Flag = new List<bool>();

    [Header("UI Setting")]
    public GameObject CanvasObj;
    public Text KeyTotal;
    /// <summary>
    /// Logo[0] is shown for every system language but Korean, Logo[1] only for Korean.
    /// </summary>
    public List<GameObject> Logo;
    public Font NanumFont;

    // 主界面启动标志
    private bool start_flag = true;
    // 场景切换标志
    private bool scene_change_flag = false;

    void Awake()
    {
        // 大部分屏幕横竖屏比小于 16:9 会导致UI显示不全
        int screen_width = UnityEngine.Screen.width;
        int screen_height = UnityEngine.Screen.height;

        double aspect = (double)screen_width / (double)screen_height;

        // 0.5625 is 9/16: a 1080x2340 screen gives about 0.46, narrower than 9:16, so the scaler
        // matches width (0) to keep the UI inside the screen; wider screens match height (1).
        if(aspect < 0.5625){
            CanvasObj.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.0f;
        }
        else{
            CanvasObj.GetComponent<CanvasScaler>().matchWidthOrHeight = 1.0f;
        }

        if(Application.systemLanguage == SystemLanguage.Korean){
            Logo[0].SetActive(false);
            Logo[1].SetActive(true);
        }
        else{
            Logo[0].SetActive(true);
            Logo[1].SetActive(false);
        }
    }

    // Use this for initialization
    void Start () {


        Update_Information();

        // Game_Theme_Price, Game_Theme_Name and Game_Theme_Locked are read at the same index as
        // Maps, so each needs at least Maps.Count entries.
        for(int i = 0 ; i < Maps.Count ; i++) {
            // 进入博物馆标志
            Game_Room_Flag.Add(false);
           
            // 监听器
            int btn_index = i;
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            // The lambda captures btn_index, a fresh copy per iteration, so each card reports its
            // own index rather than the final value of i.
            entry.callback.AddListener((data) => { OnClickMuseum(btn_index); });
            Maps[i].transform.Find("BtnStartBox").Find("BtnStart").GetComponent<EventTrigger>().triggers.Add(entry);

            EventTrigger.Entry entry_2 = new EventTrigger.Entry();
            entry_2.eventID = EventTriggerType.PointerClick;
            entry_2.callback.AddListener((data) => { OnClickLocked(btn_index); });
            Maps[i].transform.Find("BtnUnlockBox").Find("BtnUnlock").GetComponent<EventTrigger>().triggers.Add(entry_2);

            Maps[i].transform.Find("BtnUnlockBox").Find("BtnUnlock").Find("KeyCounter").GetComponent<Text>().text = "x" + GameInformation.instance.Game_Theme_Price[i].ToString();
            Maps[i].transform.Find("Name").GetComponent<Text>().text = GameInformation.instance.Game_Theme_Name[i];

            if (UnityEngine.Application.systemLanguage == SystemLanguage.Korean) {
                Maps[i].transform.Find("Name").GetComponent<Text>().font = NanumFont;
            }
				
            // A Game_Theme_Locked entry equal to the string "true" means the theme is playable:
            // the start button shows and the unlock button and lock overlay hide; any other value
            // shows the unlock state.
            if (GameInformation.instance.Game_Theme_Locked[i] == "true") {
                Maps[i].transform.Find("BtnStartBox").Find("BtnStart").gameObject.SetActive(true);
                Maps[i].transform.Find("BtnUnlockBox").Find("BtnUnlock").gameObject.SetActive(false);
                Maps[i].transform.Find("Lock").gameObject.SetActive(false);
            }
            else{
                Maps[i].transform.Find("BtnStartBox").Find("BtnStart").gameObject.SetActive(false);
                Maps[i].transform.Find("BtnUnlockBox").Find("BtnUnlock").gameObject.SetActive(true);
                Maps[i].transform.Find("Lock").gameObject.SetActive(true);
            }
        }
        Update_Building();
    }

    void OnEnable()
    {
        // 不是初始状态
        if ( start_flag ){
            // The first OnEnable runs before Start, which already refreshes the cards, so only
            // later re-enables, such as returning after OpenMuseum disabled this object, refresh
            // here.
            start_flag = false;
        }
        else{
            Update_Information();
            Update_Building();
        }
    }

    // Update is called once per frame
    void Update () {
        // 按返回键
        if (Input.GetKeyUp( KeyCode.Escape) ) {
            // Escape is ignored while this screen is faded (alpha below 1, as during the
            // OpenMuseum fade), during a scene change, or while the credit popup is open;
            // otherwise the first open popup among setting, get-key and quit is closed, and with
            // none open the quit popup is opened.
            if ( GetComponent<CanvasGroup>().alpha < 1 ) return;
            if ( scene_change_flag ) return;
            if ( Entity.IsCreditPop == true ) return;
            if ( Entity.IsSettingPop == true ) {
                Global.instance.OnClick_ClosePopSetting();
                return;
            }
            if ( Entity.IsMoreGetKeyPop == true ){
                Global.instance.OnClick_ClosePopGetKey();
                return;
            }
            if ( Entity.IsQuitPop == true ) {
                Global.instance.OnClick_ClosePopAppEnd();
                return;
            }
            Global.instance.OnClick_OpenPopAppEnd();
        }
    }

    public void Update_Information() {
        // 更新数据
        Global.instance.Total_Stars();
        KeyTotal.text = GameInformation.instance.Game_Key_Total.ToString();
        // Sums the stars of every puzzle entry of a map and shows them against three per entry:
        // stars 3, 2, 0 and 1 give "6/12".
        for ( int mapNum = 0 ; mapNum < GameInformation.instance.Game_Puzzle_Get_Star.Count ; mapNum++ ) {
            int mapLen = GameInformation.instance.Game_Puzzle_Get_Star[mapNum].Count;
            int star_total_num = 0;
            for ( int rowNum = 0 ; rowNum < mapLen ; rowNum++ ) {
                star_total_num += GameInformation.instance.Game_Puzzle_Get_Star[mapNum][rowNum];
            }
            Maps[mapNum].transform.Find("StarBox").Find("StartTotal").GetComponent<Text>().text = star_total_num + "/" + ( mapLen * 3 );
        }
    }

    public void Update_Building() {
        for ( int mapNum = 0 ; mapNum < Maps.Count ; mapNum++ ) {
            // Progress counts puzzles with at least one star, not star totals: 5 of 10 started
            // gives 50, which lies in (40, 86] and shows Building2.
            float mapLen = GameInformation.instance.Game_Puzzle_Get_Star[mapNum].Count;
            float starTotalNum = 0;
            float AmountComplete = 0;
            for ( int rowNum = 0 ; rowNum < mapLen ; rowNum++ ) {
                starTotalNum += GameInformation.instance.Game_Puzzle_Get_Star[mapNum][rowNum];
                if ( GameInformation.instance.Game_Puzzle_Get_Star[mapNum][rowNum] > 0 ) 
                    AmountComplete++;
            }
            // With an empty star list this is 0/0, which gives NaN for floats; every comparison
            // below is then false and the buildings keep their current state.
            float DrawingProgress = ( AmountComplete / mapLen ) * 100;
            // Up to 40 shows Building3 and above 86 shows Building1, so exactly one of the three
            // stays active for any non-NaN value.
            if ( DrawingProgress <= 40 ) { // 不超过40％复杂
                Maps[mapNum].transform.Find("BuildingBox").Find("Building1").gameObject.SetActive(false);
                Maps[mapNum].transform.Find("BuildingBox").Find("Building2").gameObject.SetActive(false);
                Maps[mapNum].transform.Find("BuildingBox").Find("Building3").gameObject.SetActive(true);
            }
            if ( DrawingProgress > 40 && DrawingProgress <= 86 ) {
                Maps[mapNum].transform.Find("BuildingBox").Find("Building1").gameObject.SetActive(false);
                Maps[mapNum].transform.Find("BuildingBox").Find("Building2").gameObject.SetActive(true);
                Maps[mapNum].transform.Find("BuildingBox").Find("Building3").gameObject.SetActive(false);
            } else if ( DrawingProgress > 86 ) {
                Maps[mapNum].transform.Find("BuildingBox").Find("Building1").gameObject.SetActive(true);
                Maps[mapNum].transform.Find("BuildingBox").Find("Building2").gameObject.SetActive(false);
                Maps[mapNum].transform.Find("BuildingBox").Find("Building3").gameObject.SetActive(false);
            }
        }
    }

    public void OnClickMuseum ( int index ) {
        // Setting the flag before the coroutine starts stops a second click from spawning another
        // hall.
        if ( Game_Room_Flag[index] == true ) return;
        Game_Room_Flag[index] = true;
        
        // StartCoroutine runs OpenMuseum up to its first yield at once, so the hall is spawned
        // before Save_Memory_Theme records the index.
        StartCoroutine ( OpenMuseum(index) );
        GameInformation.instance.Save_Memory_Theme(index);
    }

    IEnumerator OpenMuseum(int index) {
        // Stays true until the fade finishes, which makes Update ignore Escape in between.
        scene_change_flag = true;

        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(3);

        GameObject hall_obj = Instantiate ( Hall_Obj[index] );
        hall_obj.transform.parent = CanvasObj.transform.Find("GameRoom");
        // Sibling index 0 puts the hall first under GameRoom, so it is drawn behind that object's
        // other children.
        hall_obj.transform.SetSiblingIndex(0);
        hall_obj.transform.localPosition = Vector3.zero;
        // The hall starts at 1.3 and shrinks to 1 while this screen grows to 1.3 and fades out;
        // the hall tweens start 0.2 s later and this object is disabled 0.7 s after the start.
        hall_obj.transform.localScale = new Vector3 ( 1.3f , 1.3f , 1.3f );

        // 进入画廊房间
        hall_obj.GetComponent<ArtMuseum>().MainObj = this.gameObject;
        hall_obj.GetComponent<ArtMuseum>().ThemeNumber = index;

        GetComponent<CanvasGroup>().DOFade( 0 , 0.5f);
        transform.DOScale ( new Vector3( 1.3f , 1.3f , 1.3f ) , 0.5f );
        yield return new WaitForSeconds(0.2f);

        hall_obj.GetComponent<CanvasGroup>().DOFade( 1 , 0.5f);
        hall_obj.transform.DOScale ( new Vector3( 1f , 1f , 1f ) , 0.5f );
        yield return new WaitForSeconds(0.5f);
        scene_change_flag = false;

        // Disabling hides the menu; re-enabling it later triggers the refresh in OnEnable.
        gameObject.SetActive(false);
    }

    public void OnClickLocked ( int index ) {
        // Themes that are already playable are ignored.
        if ( GameInformation.instance.Game_Theme_Locked[index] == "true" ) return;

        // 如果钥匙大于等于开启数值
        if ( GameInformation.instance.Game_Key_Total >= GameInformation.instance.Game_Theme_Price [index] ){
            GameInformation.instance.Save_Theme_Locked_Data ( index , "true" );
            // Remaining keys are total minus price, so 12 keys and a price of 10 save 2; the label
            // is then read back from Game_Key_Total after saving.
            int key_total = GameInformation.instance.Game_Key_Total - GameInformation.instance.Game_Theme_Price [index];
            GameInformation.instance.Save_Key_Total ( key_total );

            KeyTotal.text = GameInformation.instance.Game_Key_Total.ToString();
            StartCoroutine ( UnlockMuseum ( index ) );
        } else if (GlobalValue.VideoAppear == 1) {
            Global.instance.OnClick_OpenPopGetKey();
        } else {
            Camera.main.GetComponent<Service>().CallShowToast("钥匙不足");
        }
    }

    IEnumerator UnlockMuseum ( int index ) {
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.GameSound (17);
        EffectSound.instance.GameSound (18);

        Transform  btn_start_obj  = Maps[index].transform.Find("BtnStartBox").transform;
        Transform  btn_locked_obj = Maps[index].transform.Find("BtnUnlockBox").transform;
        Transform  lock_obj       = Maps[index].transform.Find("Lock").transform;

        btn_start_obj.Find("BtnStart").gameObject.SetActive(true);
        // The start button is activated but its box is scaled to zero so it can grow in: the
        // unlock button shrinks at once, the lock shrinks and fades after 0.2 s, and the start box
        // grows after 0.5 s, once the unlock button is gone.
        btn_start_obj.localScale = Vector3.zero;

        lock_obj.DOScale(Vector3.zero, 0.5f ).SetEase(Ease.OutExpo).SetDelay(0.2f);
        lock_obj.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.OutExpo).SetDelay(0.2f);
        btn_locked_obj.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack);
        btn_start_obj.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f);
        // The DOTween tweens keep running after this coroutine ends.
        yield return new WaitForSeconds(0f);

    }

    // 点击成就界面按钮
    public void BtnAchivement(){
        // Plays system sound 0, the same sound OpenMuseum and UnlockMuseum play first, then shows
        // the achievements.
        EffectSound.instance.SystemSound(0);
        Global.instance.ShowAchievement();
    }
}
