using UnityEngine;
/// <summary>
/// ShowNumeric.cs
///		UI 위치에서 각종 수치 표현이 가능한 인스턴스를 관리
///		대상에 상관 없이 이 클래스를 사용하면 여과 없이 처리한다.
///		즉, 상속받아 ProcessNumber 함수를 재확장 구현한다.
/// </summary>
public class ShowNumeric : MonoBehaviour 
{
	UILabel mLabel;

	/// <summary>
	/// Looked up lazily so a subclass can use it before Awake order is settled.
	/// </summary>
	protected UILabel label
	{
		get
		{
			if (mLabel == null)
				mLabel = GetComponent<UILabel>();

			return mLabel;
		}
	}

	void Start ()
	{
		ProcessNumber();		
	}

    void Update ()
    {
		ProcessNumber();
	}

	protected virtual void ProcessNumber()
	{
	}
}
