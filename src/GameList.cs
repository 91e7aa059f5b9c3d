using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// A hall's puzzle list. ArtMuseum sets the fields before it activates the list, so the rows are
/// made in Awake: one per puzzle, made from PuzzleBox and named "Puzzle" + puzzle number, with
/// "Star1" to "Star3" shown by the best stars and an EventTrigger.
/// </summary>
public class GameList : MonoBehaviour
{
    public int ThemeNumber;
    public int ThemeHallNumber;
    public int ThemeStartNumber;
    public int ThemeListTotal;

    public GameObject HallPrevPage;
    public GameObject Playing_PreFabs;

    [Header("UI Setting")]
    public GameObject PuzzleBox;
    public Transform PuzzleBox_Parent;

    private List<GameObject> GridList = new List<GameObject>();

    void Awake()
    {
        for (int i = 0; i < ThemeListTotal; i++)
        {
            GameObject Grid_Obj = Instantiate(PuzzleBox);
            Grid_Obj.name = "Puzzle" + (ThemeStartNumber + i);
            Grid_Obj.transform.parent = PuzzleBox_Parent;
            Grid_Obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -120 * i, 0);
            Grid_Obj.transform.localScale = Vector3.one;
            Grid_Obj.SetActive(true);

            int index = ThemeStartNumber + i;
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener((data) => { OnClickPuzzle(index); });
            Grid_Obj.GetComponent<EventTrigger>().triggers.Add(entry);

            GridList.Add(Grid_Obj);
            ReLoad(index);
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnClick_Back();
        }
    }

    public void ReLoad(int puzzle)
    {
        int stars = GameInformation.instance.Game_Puzzle_Get_Star[ThemeNumber][puzzle];
        for (int s = 1; s <= 3; s++)
        {
            GridList[puzzle - ThemeStartNumber].transform.Find("Star" + s).gameObject.SetActive(stars >= s);
        }
    }

    void OnClickPuzzle(int index)
    {
        if (GetComponent<CanvasGroup>().alpha < 1) { return; }

        StartCoroutine(OpenPlayRoom(index));
    }

    // Playing calls it just after it has started to show this list again.
    public void moveNext(int puzzle)
    {
        StartCoroutine(OpenPlayRoom(puzzle));
    }

    IEnumerator OpenPlayRoom(int index)
    {
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(3);

        Playing PlayScript = Playing.NewPlayRoom(Playing_PreFabs, ThemeNumber, ThemeHallNumber, index, ThemeStartNumber, ThemeListTotal, HallPrevPage, gameObject);
        GameObject PlayObj = PlayScript.gameObject;

        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

        yield return new WaitForSeconds(0.2f);

        PlayObj.SetActive(true);
        PlayObj.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        PlayObj.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);

        // Playing comes back to this list with CloseThisPage(PrevPage), so it is only hidden.
        gameObject.SetActive(false);

        PlayScript.StartAction();
    }

    public void OnClick_Back()
    {
        if (GetComponent<CanvasGroup>().alpha < 1) { return; }

        StartCoroutine(CloseThisPage(HallPrevPage));
    }

    IEnumerator CloseThisPage(GameObject openPage)
    {
        EffectSound.instance.SystemSound(0);

        openPage.GetComponent<CanvasGroup>().alpha = 0;
        openPage.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        openPage.SetActive(true);

        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

        yield return new WaitForSeconds(0.2f);

        openPage.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        openPage.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
