/*
 * Shows a hall-clear banner every time the object is enabled, using the act coroutine. act raises
 * Entity.IsHallClearPop, shows HallName, scales and fades in, holds, and fades out. When
 * getkey_flag is set, it then shows PopKey with getkey_total and passes the count to Playing or
 * ArtMuseum depending on restart_flag. Finally it clears the flag and deactivates itself, so
 * callers set the fields before activating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopHallClear : MonoBehaviour
{
    public Transform PopKey;
    public GameObject Hall_obj;
    public GameObject Playing_obj;
    public Text HallName_Obj;
    public string HallName;

    public bool getkey_flag;
    public bool restart_flag;
    public int getkey_total;

    [Header("Language Setting")]
    public List<GameObject> LanguageImgClear;
    public Font NanumFont;

    void Awake()
    {
        // The swap assumes LanguageImgClear holds at least two entries.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            LanguageImgClear[0].SetActive(false);
            LanguageImgClear[1].SetActive(true);
        }

    }
	// Use this for initialization
	void Start () {
		
	}

    IEnumerator act()
    {
		Entity.IsHallClearPop = true;

        EffectSound.instance.GameSound(16);
        EffectSound.instance.GameSound(21);

        HallName_Obj.text = HallName;

        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        transform.DOScale(Vector3.one, 0.5f);
        GetComponent<CanvasGroup>().DOFade(1, 0.5f);

        // That is 3.5 seconds in total: 0.5 for the fade-in, 2.5 held, and 0.5 more before the
        // fade-out starts.
        yield return new WaitForSeconds(0.5f + 2.5f + 0.5f);

        transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f);
        GetComponent<CanvasGroup>().DOFade(0, 0.5f);

        yield return new WaitForSeconds(0.5f);

        if (getkey_flag == true)
        {
            // Reset before showing, so the next enable skips the key popup unless a caller sets
            // the flag again.
            getkey_flag = false;

            PopKey.transform.Find("TextKey").GetComponent<Text>().text = "获得 " + getkey_total + " 钥匙.";
            EffectSound.instance.SystemSound(1);
            EffectSound.instance.GameSound(20);

            PopKey.gameObject.SetActive(true);
            PopKey.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            PopKey.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

            // PopKey stays fully visible for about 1.3 seconds after its 0.5-second entrance.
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


		Entity.IsHallClearPop = false;
        gameObject.SetActive(false);

    }

    void OnEnable()
    {
        // The coroutine is started by its string name "act".
        StartCoroutine("act");
    }
}
