/*
 * Displays an integer using one child sprite per digit and lays the visible digits out in a row.
 * Awake collects the child sprites except fixedLastCh and sorts them by name. SetNumericSprite
 * assigns digit sprite names from the last array entry backwards and raises repositionNow. The
 * next Update then runs the left, center or right layout chosen in Start, and every layout skips
 * hidden digits, which have alpha 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The sorted order decides which sprite holds which digit; the last sprite holds the ones digit.
/// </summary>
public class SpriteSorter : IComparer {
	int IComparer.Compare(object x, object y) {
		return (x as UISprite).name.CompareTo((y as UISprite).name);
	}
}

/// <summary>
/// With ExecuteInEditMode, Update also runs in the editor, so setting repositionNow in the
/// Inspector lays the digits out there as well.
/// </summary>
[ExecuteInEditMode]
public class SortNumericSprite : MonoBehaviour {
	public enum eSort{ Left, Center, Right}

	private delegate void SortProcess();

	private UISprite[]		spriteList;

	public float			padding				= 0;
	public float			divisionPadding		= 0;
	public float			forceWidth			= 0;
	public string			spriteName			= null;
	public bool				repositionNow		= false;
	/// <summary>
	/// An optional sprite placed at the origin and never used for digits; when it is set, the
	/// digits are offset by divisionPadding.
	/// </summary>
	public UISprite			fixedLastCh			= null;
	public eSort			sort				= eSort.Left;
	public float			forceScale			= 1.0f;
	public Color			fontColor			= Color.white;

	private SortProcess		sp					= null;
	/// <summary>
	/// The last number shown; -1 lets the first call through the equality check.
	/// </summary>
	private int				prevNum				= -1;

	private void Awake () {
		UISprite[] sprList = GetComponentsInChildren<UISprite>();
		List<UISprite> sprites = new List<UISprite>();
		foreach(UISprite sprite in sprList ){
			if(sprite == fixedLastCh){
				continue;
			}
			sprites.Add(sprite);
		}
		spriteList = sprites.ToArray();

		System.Array.Sort(spriteList, new SpriteSorter());
	}

	private void Start () {
		switch(sort){
		case eSort.Left: sp = LeftSortProcess; break;
		case eSort.Center: sp = CenterSortProcess; break;
		case eSort.Right: sp = RightSortProcess; break;
		}

		SetColor(fontColor);
	}
	
	private void Update () {
		if(repositionNow == true){
			if(sp != null){
				sp();
			}
			repositionNow = false;
		}
	}
	private void LeftSortProcess(){
		UISprite spr;

		Vector3 offset = Vector3.zero;

		int index = 0;
		if(fixedLastCh != null){
			offset.x += divisionPadding;
			fixedLastCh.cachedTransform.localPosition = Vector3.zero;
		}
		for(int i=index; i<spriteList.Length; i++){
			if(spriteList[i].alpha == 0){
				continue;
			}
			spr = spriteList[i];
			// Each visible sprite sits one step right of the previous one, a step being
			// forceWidth, or the sprite's outer UV width when forceWidth is 0, plus padding.
			spr.cachedTransform.localPosition = offset + new Vector3(((forceWidth == 0)?spr.outerUV.width:forceWidth) + padding ,0 ,0);
			offset = spr.cachedTransform.localPosition;
		}
	}
	private void CenterSortProcess(){
		UISprite spr;

		Vector3 offset = Vector3.zero;

		int index = 0;

		float totalWidth= 0;

		if(fixedLastCh != null){
			offset.x += divisionPadding;
			fixedLastCh.cachedTransform.localPosition = Vector3.zero;
			totalWidth	+= divisionPadding;
		}
		for(int i=index; i<spriteList.Length; i++){
			if(spriteList[i].alpha == 0){
				continue;
			}
			spr = spriteList[i];

			float width = ((forceWidth == 0)?spr.outerUV.width:forceWidth) + padding;
			spr.cachedTransform.localPosition = offset + new Vector3(width ,0 ,0);
			offset = spr.cachedTransform.localPosition;
			totalWidth	+= width;
		}
		// Half the total run is subtracted from everything to centre it. For example, two sprites
		// of width 20 with padding 2 sit at 22 and 44, the total is 44, and they end at 0 and 22.
		totalWidth *= 0.5f;

		if(fixedLastCh != null){
			fixedLastCh.cachedTransform.localPosition -= new Vector3(totalWidth ,0 ,0);
		}
		foreach(UISprite sprite in spriteList){
			if(sprite.alpha == 0){
				continue;
			}
			sprite.cachedTransform.localPosition -= new Vector3(totalWidth ,0 ,0);
		}
	}
	private void RightSortProcess(){
		UISprite spr;

		Vector3 offset = Vector3.zero;

		int index = spriteList.Length-1;

		if(fixedLastCh != null){
			offset.x += divisionPadding;
			fixedLastCh.cachedTransform.localPosition = Vector3.zero;
		}
		// Walks from the last sprite backwards, stepping left each time, so the ones digit is
		// nearest the origin.
		for(int i=index; i>=0; i--){
			if(spriteList[i].alpha == 0){
				continue;
			}
			spr = spriteList[i];
			spr.cachedTransform.localPosition = offset - new Vector3(((forceWidth == 0)?spr.outerUV.width:forceWidth) + padding ,0 ,0);
			offset = spr.cachedTransform.localPosition;
		}
	}
	public void SetNumericSprite(int num){
		if(prevNum == num){
			return;
		}

		// Digits are peeled off with % 10 and / 10. For 42 on three sprites, 2 goes to the last
		// sprite, 4 to the middle one, and the first is hidden. Each name is the prefix plus the
		// digit, such as TxtFont2 when spriteName is empty.
		int residue = num % 10;
		int remain = num / 10;

		int sprIndex = spriteList.Length-1;
		string prefix = ((string.IsNullOrEmpty(spriteName))? "TxtFont" : spriteName);
		{
			// The ones digit is always written, so 0 displays as a single 0.
			UISprite sprite = spriteList[sprIndex--];

			sprite.alpha = 1;
			sprite.spriteName = prefix+residue;
			sprite.MakePixelPerfect();

			Vector3 scale = sprite.cachedTransform.localScale;
			scale.z = 0;
			scale *= forceScale;
			sprite.cachedTransform.localScale = scale;
		}
		while(remain != 0 && sprIndex >= 0){
			residue = remain % 10;
			remain /= 10;

			UISprite sprite = spriteList[sprIndex--];
			sprite.enabled = true;
			sprite.alpha = 1;
			sprite.spriteName = prefix+residue;
			sprite.MakePixelPerfect();

			Vector3 scale = sprite.cachedTransform.localScale;
			scale.z = 0;
			scale *= forceScale;
			sprite.cachedTransform.localScale = scale;
		}

		// Digits beyond the number of sprites are not shown; only a warning is logged.
		if(remain != 0){
			Debug.LogWarning("it is have over for the numeric length.");
		}

		while(sprIndex >= 0){
			UISprite sprite = spriteList[sprIndex--];
			
			sprite.alpha = 0;
			sprite.enabled = false;
		}

		prevNum = num;
		repositionNow = true;
	}
	private void SetColor(Color col){
		foreach(UISprite sprite in spriteList){
			// Keeps each sprite's own alpha so hidden digits stay hidden.
			col.a = sprite.color.a;
			sprite.color = col;
		}
	}
}
