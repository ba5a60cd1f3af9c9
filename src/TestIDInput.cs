/*
 * Test panel of ten buttons, each passing a fixed ID string to the handler set through
 * onIDSelectedResponseHandle. The panel starts hidden in Awake and is shown with SetVisible.
 */
using UnityEngine;

public class TestIDInput : MonoBehaviour
{
    public delegate void OnIDSelectedResponseHandle(string ID);

    protected OnIDSelectedResponseHandle m_IDSelectedResponseHandle;

    /// <summary>
    /// Write-only property; assigning it replaces the previous handler rather than adding to it.
    /// </summary>
    public OnIDSelectedResponseHandle onIDSelectedResponseHandle
    {
        set { m_IDSelectedResponseHandle = value; }
    }

    public void SetVisible(bool visible)
    {
        NGUITools.SetActive(gameObject, visible);
    }

	void Awake()
	{
        NGUITools.SetActive(gameObject, false);
	}

	void Start()
	{
	}
	
	void Update()
	{
	}

    void DispatchIDSelected(string ID)
    {
        // With no handler set, a click does nothing.
        if (m_IDSelectedResponseHandle == null)
        {
            return;
        }

        m_IDSelectedResponseHandle(ID);
    }

	void OnClickID001()
	{
		// The IDs share one prefix and end in the button number, 001 through 010.
		DispatchIDSelected("88000000000000001");
	}

	void OnClickID002()
	{
		DispatchIDSelected("88000000000000002");
	}

	void OnClickID003()
	{
		DispatchIDSelected("88000000000000003");
	}

	void OnClickID004()
	{
		DispatchIDSelected("88000000000000004");
	}

	void OnClickID005()
	{
		DispatchIDSelected("88000000000000005");
	}

	void OnClickID006()
	{
		DispatchIDSelected("88000000000000006");
	}

	void OnClickID007()
	{
		DispatchIDSelected("88000000000000007");
	}

	void OnClickID008()
	{
		DispatchIDSelected("88000000000000008");
	}

	void OnClickID009()
	{
		DispatchIDSelected("88000000000000009");
	}

	void OnClickID010()
	{
		DispatchIDSelected("88000000000000010");
	}
}
