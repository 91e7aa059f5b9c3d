/*
 * Shows a theme-clear banner on each enable. OnEnable picks the building sprite by ThemeNumber and
 * starts act. act raises Entity.IsThemeClearPop, shows ThemeName, scales and fades in, holds, and
 * fades out. When getkey_flag is set, it shows PopKey with getkey_total, then passes the count to
 * Playing.Update_key or ArtMuseum.Update_key depending on restart_flag. After that it clears the
 * flag, reports Achievement_Theme_Clear(ThemeNumber) and deactivates itself. Callers must set
 * ThemeNumber, ThemeName and the key fields before activating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopThemeClear : MonoBehaviour
{
    public Transform PopKey;
    public GameObject Hall_obj;
    public GameObject Playing_obj;

    public int ThemeNumber;

    public Text ThemeName_Obj;
    public string ThemeName;
    public bool getkey_flag;
    public bool restart_flag;
    public int getkey_total;

    public List<Sprite> build_sprite;

    public Image building;

    [Header("Language Setting")]
    public Text LanguageText;
    public List<GameObject> LanguageImgClear;
    public Font NanumFont;

    void Awake()
    {

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            // For Korean, LanguageText uses NanumFont and the second clear image replaces the
            // first, so LanguageImgClear needs at least two entries.
            LanguageText.font = NanumFont;
            LanguageImgClear[0].SetActive(false);
            LanguageImgClear[1].SetActive(true);
        }

    }
    // Use this for initialization
    void Start()
    {

    }

    IEnumerator act()
    {

        Entity.IsThemeClearPop = true;

        EffectSound.instance.GameSound(23);
        EffectSound.instance.GameSound(14);

        ThemeName_Obj.text = ThemeName;

        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        transform.DOScale(Vector3.one, 0.5f);
        GetComponent<CanvasGroup>().DOFade(1, 0.5f);

        // That is 3.5 seconds from the start of the fade-in to the start of the fade-out.
        yield return new WaitForSeconds(0.5f + 2.5f + 0.5f);

        transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f);
        GetComponent<CanvasGroup>().DOFade(0, 0.5f);

        yield return new WaitForSeconds(0.5f);

        if (getkey_flag == true)
        {
            // Cleared before PopKey shows, so a later enable skips the key popup unless a caller
            // sets the flag again.
            getkey_flag = false;

            PopKey.transform.Find("TextKey").GetComponent<Text>().text = "获得 " + getkey_total + " 钥匙.";
            EffectSound.instance.SystemSound(1);
            EffectSound.instance.GameSound(20);

            PopKey.gameObject.SetActive(true);
            PopKey.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            PopKey.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

            yield return new WaitForSeconds(1.5f + 0.3f);

            EffectSound.instance.SystemSound(2);
            PopKey.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
            PopKey.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack);

            yield return new WaitForSeconds(0.5f);

            PopKey.gameObject.SetActive(false);

            if (restart_flag == true)
            {
                Playing_obj.GetComponent<Playing>().Update_key(getkey_total);

            }
            else
            {
                Hall_obj.GetComponent<ArtMuseum>().Update_key();
            }
        }

        Entity.IsThemeClearPop = false;

        // Reported on every run, whether or not a key popup was shown.
        Global.instance.Achievement_Theme_Clear(ThemeNumber);

        gameObject.SetActive(false);



    }

    void OnEnable()
    {
        // Set before the coroutine starts, so the right building shows during the fade-in;
        // ThemeNumber must be a valid index into build_sprite.
        building.sprite = build_sprite[ThemeNumber];
        StartCoroutine("act");
    }
}
