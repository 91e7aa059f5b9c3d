/*
 * On Start, pops BigStar to full scale with an overshoot. Each EffStar1[i] and EffStar2[i] flies
 * to its stored local position while spinning, shrinking and fading. The loop runs over
 * EffStar1.Count, so EffStar2 and both position lists need at least that many entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopStarEffect : MonoBehaviour {
    public Transform BigStar;
    public List<Transform> EffStar1;
    public List<Transform> EffStar2;

    public List<Vector3> EffStar1Position;
    public List<Vector3> EffStar2Position;
    // Use this for initialization
    void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
        EffectStart();
    }

    void EffectStart(){


        BigStar.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack);

        for (int i=0; i< EffStar1.Count; i++)
        {
            // Each star draws its own random delay between 0.1 and 0.2. Shrinking and fading start
            // 0.1 later, so a delay of 0.15 moves from 0.15 to 0.55 and fades from 0.25 to 0.75.
            float delay1 = Random.Range(0.1f, 0.2f);
            EffStar1[i].DOLocalMove(EffStar1Position[i], 0.4f).SetEase(Ease.OutExpo).SetDelay(delay1);
            // A fixed 0.3 delay, then a full 360 degrees added around world Z over 0.7 seconds.
            EffStar1[i].DORotate(new Vector3(0, 0, 360), 0.7f, RotateMode.WorldAxisAdd).SetDelay(0.3f);
            EffStar1[i].DOScale(new Vector3(0, 0, 0), 0.5f).SetDelay(delay1 + 0.1f);
            EffStar1[i].GetComponent<Image>().DOFade(0, 0.5f).SetDelay(delay1 + 0.1f);


            float delay2 = Random.Range(0.1f, 0.2f);
            EffStar2[i].DOLocalMove(EffStar2Position[i], 0.4f).SetEase(Ease.OutExpo).SetDelay(delay2);
            EffStar2[i].DORotate(new Vector3(0, 0, 360), 0.7f, RotateMode.WorldAxisAdd).SetDelay(0.3f);
            EffStar2[i].DOScale(new Vector3(0, 0, 0), 0.5f).SetDelay(delay2 + 0.1f);
            EffStar2[i].GetComponent<Image>().DOFade(0, 0.5f).SetDelay(delay2 + 0.1f);

        }

    }
	
}
