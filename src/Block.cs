using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One piece of the sliding puzzle. Playing adds it to a slice, calls Init at once (the object may
/// still be inactive), and listens to its events.
/// </summary>
public class Block : MonoBehaviour, IPointerClickHandler
{
    public event System.Action<Block> OnBlockPressed;
    public event System.Action OnFinishingMoving;

    public Vector2Int coord;
    private Vector2Int startingCoord;

    public void Init(Vector2Int startingCoord)
    {
        this.startingCoord = startingCoord;
        coord = startingCoord;
    }

    public void MoveToPosition(Vector3 worldTarget, float duration)
    {
        StartCoroutine(AnimateMove(worldTarget, duration));
    }

    IEnumerator AnimateMove(Vector3 target, float duration)
    {
        Vector3 initial = transform.position;
        float percent = 0;
        while (percent < 1)
        {
            percent = Mathf.Clamp01(percent + Time.deltaTime / duration);
            transform.position = Vector3.Lerp(initial, target, percent);
            yield return null;
        }

        if (OnFinishingMoving != null)
        {
            OnFinishingMoving();
        }
    }

    public bool IsAtStartingCoord()
    {
        return coord == startingCoord;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (OnBlockPressed != null)
        {
            OnBlockPressed(this);
        }
    }
}
