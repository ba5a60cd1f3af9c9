/*
 * Creates a standalone GameObject carrying this component. Its isResponse flag becomes true once
 * GetUserInfoCompleteServer is called and is never reset. DestroyInstance removes the whole
 * object.
 */
using UnityEngine;

public class UserInfoReciveModule : MonoBehaviour
{
	// Attributes.
	bool m_IsResponse = false;
	
	// Static.
	public static UserInfoReciveModule MakeInstance()
	{
		// A new root object with no parent.
		GameObject obj = new GameObject("UserInfoReciveModule");
		UserInfoReciveModule component = obj.AddComponent<UserInfoReciveModule>();
		return component;
	}
	
	//==============================================================================
	// Properties.
	//==============================================================================
	public bool isResponse
	{
		get { return m_IsResponse; }
	}
	
	//==============================================================================
	// Methods.
	//==============================================================================
	public virtual void GetUserInfoCompleteServer()
	{
		m_IsResponse = true;
	}
	
	public void DestroyInstance()
	{
		DestroyImmediate(gameObject);
	}
}
