/*
 * Drives a row of three skill icons. Build wraps each index of the four parallel Inspector arrays
 * in an IconData slot. AddData fills the first hidden slot with an ability type and sprite, and
 * OnEvent forwards activations or fill amounts to every slot bound to that ability. Update ticks
 * each visible slot to run its sound cooldown and timed self-deactivation.
 */
using UnityEngine;
using System.Collections.Generic;
public class SkillIconList : MonoBehaviour{
	public UISlider[] m_arrSkillIcon;
	public UISprite[] m_arrSkillEffect;
	public UISprite[] m_arrSkillBack;
	public AudioSource[] m_arrDefaultSkillSound;

	/// <summary>
	/// Keyed 0 to m_SlotCount-1, so the loops index it like an array.
	/// </summary>
	private Dictionary<int, IconData> m_IconList = new Dictionary<int, IconData>();

	/// <summary>
	/// Build reads this many entries from each public array, so each must hold at least three.
	/// </summary>
	private readonly int m_SlotCount = 3;
//------------------------------------------------------------------
private class IconData{
//------------------------------------------------------------------
	private bool m_SelfDeActivate;
	private bool m_SelfDisable;
	private float m_SoundResetDuration;

	private UISprite	m_iconBG;
	private UISprite	m_iconFG;
	private UISprite	m_effect;
	private UISprite	m_back;
	private AudioSource	m_defaultSound;
	private UITweener[]	m_aIconTweeners;
	private UITweener[]	m_aEffectTweeners;

	/// <summary>
	/// MaxCount marks a slot with no ability assigned, so such a slot matches OnEvent only for that
	/// value.
	/// </summary>
	private SkillDefines.eAbilityType	m_eEventType = SkillDefines.eAbilityType.MaxCount;
	private float m_EffectDuration = 1.0f;
	public IconData(UISlider _iconSlider, UISprite _effect, UISprite _back, AudioSource _sound){
		// The background and foreground icons are found by child name, so the slider must contain
		// sprites named BGImage and FGImage.
		UISprite[]	sprites = _iconSlider.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites){
			if(sprite.name == "BGImage"){
				m_iconBG = sprite;
			}else if(sprite.name == "FGImage"){
				m_iconFG = sprite;
			}
		}
		m_effect = _effect;
		m_back = _back;
		m_defaultSound = _sound;

		m_aIconTweeners = _iconSlider.GetComponentsInChildren<UITweener>();
		m_aEffectTweeners = m_effect.GetComponentsInChildren<UITweener>();

		_Init();
	}
	private void _Init(){
		SetVisible(false);
		OnDeActivate();
	}
	public void Update(){
		// Counts down to exactly 0 through Mathf.Max, which the == 0 check in OnActivate relies
		// on.
		if(m_SoundResetDuration > 0){
			m_SoundResetDuration = Mathf.Max(m_SoundResetDuration - Time.deltaTime, 0);
		}
		// With self-deactivation on, the effect stays up for m_EffectDuration seconds (1 by
		// default) and is then switched off.
		if(m_SelfDeActivate && m_effect.enabled){
			if(m_EffectDuration > 0){
				m_EffectDuration -= Time.deltaTime;
			}else{
				m_EffectDuration = 0;
				OnDeActivate();
			}
		}
	}
	public void SetData(SkillDefines.eAbilityType eventType, string spriteName){
		SetVisible(true);
		m_eEventType = eventType;
		m_iconBG.spriteName = spriteName;
		m_iconFG.spriteName = spriteName;
	}
	public void SetVisible(bool visible){
		m_iconBG.enabled = visible;
		m_iconFG.enabled = visible;
		m_back.enabled = visible;
	}
	public void SetDisable(bool disable){
		if(disable){
			m_iconBG.color = new Color(0.5f, 0.5f, 0.5f);
		}
		// A disabled icon shows an empty foreground fill; otherwise the fill is full.
		m_iconFG.fillAmount = (disable)? 0.0f : 1.0f;
	}
	public void OnDeActivate(){
		m_effect.enabled = false;
		foreach(UITweener pTweener in m_aIconTweeners){
			pTweener.enabled = false;
			pTweener.Reset();
		}
		foreach(UITweener pTweener in m_aEffectTweeners){
			pTweener.enabled = false;
			pTweener.Reset();
		}
		// Leaves the icon greyed and empty if the last activation asked for self-disable.
		SetDisable(m_SelfDisable);
	}
	public void OnActivate(bool selfDeActivate, bool selfDisable){ 
		m_SelfDeActivate = selfDeActivate;
		m_SelfDisable = selfDisable;

		m_effect.enabled = true;
		bool activeEffect = false;
		// Only tweeners that are not already running are restarted, so activating again during
		// playback starts nothing and plays no sound.
		foreach(UITweener pTweener in m_aIconTweeners){
			if(pTweener.enabled == false){
				pTweener.enabled = true;
				pTweener.Reset();
				pTweener.Play(true);
				activeEffect = true;
			}
		}
		foreach(UITweener pTweener in m_aEffectTweeners){
			// Scale tweens on the effect always play with a fresh one-second timer; alpha tweens
			// play only when the slot will deactivate itself.
			if(activeEffect){
				if(pTweener.GetType() == typeof(TweenScale)){
					m_EffectDuration = 1.0f;
					pTweener.enabled = true;
					pTweener.Reset();
					pTweener.Play(true);
				}else if(pTweener.GetType() == typeof(TweenAlpha) && m_SelfDeActivate){
					pTweener.enabled = true;
					pTweener.Reset();
					pTweener.Play(true);
				}
			}
		}
		SetDisable(false);

		// The sound is skipped within 0.1 s of OnFinished; for example, two frames of 0.03 s after
		// OnFinished leave 0.04 s, which still blocks it.
		if(activeEffect && m_SoundResetDuration == 0){
			m_defaultSound.Play();
		}
	}
	public void OnFillAmount(float fillAmount){
		m_iconFG.fillAmount = fillAmount;
	}
	public void OnFinished(){
		m_SoundResetDuration = 0.1f;
	}

	public SkillDefines.eAbilityType GetEvent(){ return m_eEventType; }
	public bool GetVisible(){ return m_iconBG.enabled;}
}
//------------------------------------------------------------------
private void Awake(){
	Build();
}
private void Update(){
	for(int i=0; i < m_IconList.Count; i++){
		if(m_IconList[i].GetVisible()){
			m_IconList[i].Update();
		}
	}
}
public void Build(){
	m_IconList.Clear();

	for(int i=0; i < m_SlotCount; i++){
		IconData aData = new IconData(m_arrSkillIcon[i], m_arrSkillEffect[i], m_arrSkillBack[i], m_arrDefaultSkillSound[i]);
		m_IconList.Add(i, aData);
	}
}
/// <summary>
/// Uses the first hidden slot; if all three are visible, the data is dropped.
/// </summary>
public void AddData(SkillDefines.eAbilityType eventType, string spriteName){
	for(int i=0; i < m_IconList.Count; i++){
		if(m_IconList[i].GetVisible()){
			continue;
		}
		SetData(i, eventType, spriteName);
		break;
	}
}
public void SetData(int index, SkillDefines.eAbilityType eventType, string spriteName){
	if(index >= m_IconList.Count){
		return;
	}
	m_IconList[index].SetData(eventType, spriteName);
}
public void OnEvent(SkillDefines.eAbilityType eventType, bool selfDeActivate, bool selfDisable){
	for(int i=0; i < m_IconList.Count; i++){
		if(m_IconList[i].GetEvent() == eventType){
			m_IconList[i].OnActivate(selfDeActivate, selfDisable);
		}
	}
}
public void OnEvent(SkillDefines.eAbilityType eventType, float fillAmount){
	for(int i=0; i < m_IconList.Count; i++){
		if(m_IconList[i].GetEvent() == eventType){
			m_IconList[i].OnFillAmount(fillAmount);
		}
	}
}
/// <summary>
/// These take a UITweener, the shape of a tween-finished callback, and each starts the sound
/// cooldown of slot 0, 1 or 2.
/// </summary>
private void OnFinished_0(UITweener t){
	m_IconList[0].OnFinished();
}
private void OnFinished_1(UITweener t){
	m_IconList[1].OnFinished();
}
private void OnFinished_2(UITweener t){
	m_IconList[2].OnFinished();
}
}
