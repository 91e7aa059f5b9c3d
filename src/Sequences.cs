/*
 * On Start, target rises to y 2 while turning, then squashes its Y scale to 0.2. A relative 4-unit
 * X move spans the whole 2-second sequence, which plays 4 times as a yoyo.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

    public Transform target;

	// Use this for initialization
	void Start () {
        var seq = DOTween.Sequence();
        seq.Append(target.DOMoveY(2, 1));
        seq.Join(target.DORotate(new Vector3(0, 135, 0), 1, RotateMode.Fast));
        seq.Append(target.DOScaleY(0.2f, 1));
        seq.Insert(0, target.DOMoveX(4, seq.Duration()).SetRelative());
        seq.SetLoops(4, LoopType.Yoyo);
    }
}
