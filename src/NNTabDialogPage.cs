/*
 * Base class for a tab page: NNTabDialog activates and deactivates it, which by default shows or
 * hides its GameObject, and m_Parent points at the owning tab dialog.
 */
using UnityEngine;

/// <summary>
/// 해당 스크립트는 개별적 페이지 다이어로그 제이싱을 상속 받을 스크립트
/// </summary>
public class NNTabDialogPage : MonoBehaviour
{
    protected NNTabDialog     m_Parent;

    public NNTabDialog parents { get { return m_Parent; } set { m_Parent = value; } }
    protected virtual void Awake()
    {
      
    }

    protected virtual void Start()
    {
       
    }

    protected virtual void Update()
    {
        
    }

    public virtual void OnActive()
    {
        NNUtil.SetActive( gameObject, true );
    }

    public virtual void OnDeactive()
    {
        NNUtil.SetActive( gameObject, false );
    }

    public virtual void OnInitialize()
    {
    }
}
