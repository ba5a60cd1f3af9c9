using UnityEngine;

/**
 * @brief 시스템 레벨로 표현되는 팝업
 */
public class SystemAlertPopup : MonoBehaviour
{
    //=================================================================================

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    //=================================================================================
}
