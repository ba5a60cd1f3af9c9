using UnityEngine;

public class InGamePhase : MonoBehaviour {

	/// <summary>
	/// Phases form a chain; the last one has null here and NextPhase does nothing.
	/// </summary>
	public InGamePhase			nextPhaseObject = null;		//Play중 항상 한명씩 거쳐간다.
	// Use this for initialization
	protected virtual void	Start ()
	{}
	
	// Update is called once per frame
	protected virtual void	Update ()
	{
	}
	
	public virtual void	Play()
	{
	}

	public virtual void	NextPhase()
	{
		if( null != nextPhaseObject )
		{
			nextPhaseObject.Play();
		}
	}
}
