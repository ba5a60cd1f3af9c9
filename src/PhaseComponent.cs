/*
 * Base class for objects run as a phase machine. ePhase names the steps, and phaseProc maps each
 * step to a virtual handler that a subclass's Update calls for the current phase.
 */
using UnityEngine;

public class PhaseComponent : MonoBehaviour
{
	public enum ePhase
	{
		Create = 0,
		Init,
		Process,
		Clear,
		Release,
		Connecting,
		MAX_COUNT_PHASE
	}
	public ePhase	phase;

	public delegate void PhaseProc();
	public PhaseProc[] phaseProc = new PhaseProc[(int)ePhase.MAX_COUNT_PHASE];

	//! 컴포넌트 생성 이후 __DEPEND_ON 내에서 처리 가능한 처리들을 이쪽에서 처리한다.
	// __DEPEND_ON 문서 참조
	protected virtual void Awake()
	{
		// Binding virtual methods here makes the table call subclass overrides; a subclass that
		// overrides Awake must call base.Awake, or the table stays empty.
		phaseProc[(int)ePhase.Create]		= Create;
		phaseProc[(int)ePhase.Init]			= Init;
		phaseProc[(int)ePhase.Process]		= Process;
		phaseProc[(int)ePhase.Clear]		= Clear;
		phaseProc[(int)ePhase.Release]		= Release;
		phaseProc[(int)ePhase.Connecting]	= Connecting;
	}
	
	public virtual void Create(){}
	public virtual void Init(){}
	public virtual void Process(){}
	public virtual void Clear(){}
	public virtual void Release(){}
	public virtual void Connecting() {}
	
	public virtual void Visible(bool flag)
	{
		NGUITools.SetActive(gameObject, flag);
	}
	
	public virtual void ReFresh(){}
}
