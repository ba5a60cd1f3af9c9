using UnityEngine;

public class IphoneHideButton : MonoBehaviour
{
	/// <summary>
	/// Buttons to hide are assigned in the inspector; this script does no work at start.
	/// </summary>
	public		GameObject[]	hiddenButton;	// 가리고싶은 버튼을 달아준다. 나중에 메인 버튼이 바뀌게 되면 바꾸기도 가능.

	void Start ()
	{
	}
}
