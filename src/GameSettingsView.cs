/*
 * Settings panel that, on every show, copies the tutorial flag and the music and sound volumes
 * from the DataManager singleton into its text and two sliders, then animates in; hiding only
 * animates out.
 */
using UnityEngine;

public class GameSettingsView : BaseView
{
	public AnimationHelper animationHelper;
	
	public tk2dUIScrollbar musicSlider;
	public tk2dUIScrollbar soundSlider;
	
	public tk2dTextMesh tutorialOnOffText;
	
	public override void Start() {
		base.Start ();
	}

	// Update is called once per frame
	public override void Update() {
		base.Update ();
	}
	
	public void Init() {
	}
	
	public override void ShowView(float delayTime = 0) {
		// Values are read fresh on each show, so changes stored elsewhere since the last show
		// appear here.
		SetTutorial( Singleton<DataManager>.Instance.tutorial);
		SetMusicValue();
		SetSoundValue();
		
		animationHelper.Animate(true);
	}
	
	public override void HideView(float delayTime = 0) {
		animationHelper.Animate(false);
	}
	
	public void SetTutorial(bool isOn) {
		if (isOn)
			tutorialOnOffText.text = "On";
		else
			tutorialOnOffText.text = "Off";
	}
	
	void SetMusicValue() {
		musicSlider.Value = Singleton<DataManager>.Instance.musicVolume;
	}
	
	void SetSoundValue() {
		soundSlider.Value = Singleton<DataManager>.Instance.soundVolume;
	}
}
