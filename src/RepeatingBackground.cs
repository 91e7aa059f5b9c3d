using UnityEngine;

public class RepeatingBackground : MonoBehaviour
{
	private float BGOffset;
	private float groundHorizontalLength;

	public float BgSpeed;

    void Awake()
    {
		// The width is read once, so later resizing does not change the wrap point.
		groundHorizontalLength = GetComponent<RectTransform>().rect.width;
    }

    void Update()
    {
		// A BgSpeed of 100 moves 100 units per second to the left; only leftward travel is checked
		// for wrapping.
		BGOffset = Time.deltaTime * BgSpeed;

		Vector3 pos = GetComponent<RectTransform>().anchoredPosition3D;

		pos.x -= BGOffset;

		GetComponent<RectTransform>().anchoredPosition3D = pos;

        // 배경의 위치가 초기 위치에서 ground horizontalLength 만큼 왼쪽으로 이동했을 때, 위치를 초기화함.
		if (GetComponent<RectTransform>().anchoredPosition3D.x <= -groundHorizontalLength)
        {
            // The jump of three widths assumes three equal panels placed side by side.
            RepositionBackground();
        }
    }
    // 위치를 초기화하는 함수
    private void RepositionBackground()
    {
        // Vector2 형식의 offset 값에는 수평 방향으로 가로 길이의 세 배만큼 이동한 값이 저장됨.
		Vector2 groundOffSet = new Vector2(groundHorizontalLength * 3f, 0);

        // 현재 위치에서 가로 길이의 세 배만큼 오른쪽으로 이동시키면 자연스럽게 배경을 넘길 수 있음.
		GetComponent<RectTransform>().anchoredPosition3D =  GetComponent<RectTransform>().anchoredPosition3D + (Vector3)groundOffSet;
    }
}
