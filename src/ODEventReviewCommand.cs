/*
 * Network command whose Execute sends the event review request through Generic_HTTP with
 * HTTP_Recv's WaitForEventReview callback; its private methods map each outcome onto the base
 * result helpers.
 */
using UnityEngine;

public class ODEventReviewCommand : OANetCommand
{
	public ODEventReviewCommand()
	{
	}
	
 	public void Init()
	{
	}
	
	public override void Execute()
	{
		Generic_HTTP.EventReview(gameObject, new Generic_HTTP.OnRequest(HTTP_Recv.instance.WaitForEventReview));
	}
	
	private void CompleteReview()
	{
		OnNetResultSuccess();
	}
	
	private void FailReview(string errorCode)
	{
		OnNetResultFail(errorCode);
	}
	
	private void NetworkError()
	{
		OnNetError();
	}
}
