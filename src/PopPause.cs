/*
 * Each time the panel shows, sets the two sliders from Entity.IsBGMSave and Entity.IsSoundSave.
 * Slider changes go to EffectSound.SaveVolume, which receives the other channel's stored value
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopPause : MonoBehaviour {

	public Slider BGMSound_Obj;
	public Slider EffectSound_Obj;

	// Use this for initialization
	void Start () {
		BGMSound_Obj.value = Entity.IsBGMSave;
		EffectSound_Obj.value = Entity.IsSoundSave;
	}

	void OnEnable()
	{
		BGMSound_Obj.value = Entity.IsBGMSave;
		EffectSound_Obj.value = Entity.IsSoundSave;
	}

	public void BGMSoundChanger(float power){
		EffectSound.instance.SaveVolume(power, Entity.IsSoundSave);
	}

	public void EffectSoundChanger(float power){
		EffectSound.instance.SaveVolume(Entity.IsBGMSave, power);
	}
}
