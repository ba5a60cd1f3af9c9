/// <summary>
/// Declares the social calls, each taking a ResponseHandle.Handle except the two string getters,
/// alongside a second interface whose ten _Response methods, one per handle-taking call, each
/// receive a ResponseResult.
/// </summary>
public interface ISocialPlatform
{
    #region function

    void Initialize(ResponseHandle.Handle handle);

    void Login(ResponseHandle.Handle handle);

    void Logout(ResponseHandle.Handle handle);

    void GetUserInfo(ResponseHandle.Handle handle);

    void GetAppFriends(ResponseHandle.Handle handle);

    void GetNoneAppFriends(ResponseHandle.Handle handle);

    void Unregister(ResponseHandle.Handle handle);

    /// <summary>
    /// SendMessage and InviteFriend are the only calls taking a SocialPlatformData parameter, while
    /// SendGameScore takes a plain long.
    /// </summary>
    void SendMessage(ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param);

    void InviteFriend(ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param);

    void SendGameScore(ResponseHandle.Handle handle, long score);

    /// <summary>
    /// The token and client ID are returned directly instead of through a handle and a response
    /// method.
    /// </summary>
    string GetAssessToken();

    string GetClientID();

    #endregion

} // end interface ISocialPlatform

public interface ISocialPlatformResponse
{
    #region function

    void Initialize_Response(ResponseResult result);

    void Login_Response(ResponseResult result);

    void Logout_Response(ResponseResult result);

    void GetUserInfo_Response(ResponseResult result);

    void GetAppFriends_Response(ResponseResult result);

    void GetNoneAppFriends_Response(ResponseResult result);

    void Unregister_Response(ResponseResult result);

    void SendMessage_Response(ResponseResult result);

    void InviteFriend_Response(ResponseResult result);

    void SendGameScore_Response(ResponseResult result);
    #endregion
} // end interface ISocialPlatformResponse
