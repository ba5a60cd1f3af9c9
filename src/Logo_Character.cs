using UnityEngine;

public class Logo_Character : MonoBehaviour
{
	//로고 애니메이션 재생 종료되는 시간
	public float logoAnim_EndTime = 0.0f;
  	public AudioSource logo_Sound;  
	
	// 로고 스프라이트 숫자(Descent 세팅 수.)
	public int sprite_Num = 0;  
	
	// 스프라이트마다 재생되는 시간
	public int[] Anim_PlayTime = null;
	
	// 로고 애니메이션 재생 시간 타이머
	private float logo_Timer = 0.0f;

    private bool isAnimStart = false;

	private int frame_Number = 0;
   
	//자식오브젝트(타이틀) 갯수만큼.
	private UITexture[] textureList = null;
	
	void Start ()
	{         
	}
	
	/// <summary>
	/// 타이틀 로고 배치 & 사운드 재생
	/// </summary>
	public void InitAndStart()
    {
		logo_Sound.Play();
        isAnimStart = true;

        // Children are collected on each start, so textures added later are picked up; only the
        // first one is shown at first.
        textureList = GetComponentsInChildren<UITexture>();
        for (int i = 0; i < textureList.Length; i++)
        {
            NGUITools.SetActive(textureList[i].gameObject, (i == 0) ? true : false);
        }
	}
	
	/// <summary>
	/// 시간에 따른 타이틀 로고 스프라이트 변경
	/// </summary>
	void Update ()
	{
        if (isAnimStart == false)
            return;

		// The timer is never reset, so InitAndStart on a second call does not replay from zero.
		logo_Timer += Time.deltaTime ;
		UpdateAnimSprite();
	}
	
	void UpdateAnimSprite()
	{
		// After logoAnim_EndTime seconds the animation stops and the last shown texture stays
		// visible.
		if (logo_Timer >= logoAnim_EndTime)         
        {
            isAnimStart = false;
			return;
        }

		// The index is clamped because frame_Number keeps growing past the last texture.
		// Anim_PlayTime must have at least as many entries as there are textures.
		int index = Mathf.Clamp(frame_Number, 0, textureList.Length - 1);
				
		// Anim_PlayTime holds cumulative milliseconds. For example, with {100, 250}, frame 1
		// appears at 0.1 s and frame 2 at 0.25 s. Earlier frames are never hidden, so later
		// textures draw over them.
		if (logo_Timer * 1000.0f >= Anim_PlayTime[index])
		{
			++frame_Number;                 
			int nextIndex = Mathf.Clamp(frame_Number, 0, textureList.Length - 1);
            NGUITools.SetActive(textureList[nextIndex].gameObject, true);
        }
	}
}
