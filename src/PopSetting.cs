/*
 * Syncs a music slider and an effects slider to the saved volumes when the panel starts or
 * reappears. Each change is sent to EffectSound.SaveVolume together with the untouched value of
 * the other channel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopSetting : MonoBehaviour {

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
