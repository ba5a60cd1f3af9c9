/*
 * Subclass of Generic_InviteFriend whose only member is a constructor calling the base.
 */
using UnityEngine;

public class InviteFriend : Generic_InviteFriend 
{
	public InviteFriend() : base ()
	{
	}
}
