namespace SocialPlatformResponseResult
{
	// Local ##########################################
	public class Initialize: ResponseResultData
	{
		/// <summary>
		/// Tells the caller whether Initialize logged in, or skipped it because a login already
		/// existed.
		/// </summary>
		public	enum	eSuccessType
		{
			DoLogin,		// 로그인이 이루어졌다
			AreadyLogin,	// 기존에 로그인 되어 있어, 로그인을 생략했다			
			MaxCount
		};
		protected	eSuccessType	m_SuccessType;
		
		public Initialize( eSuccessType type ){	m_SuccessType = type; }
		public eSuccessType	successType
		{
			get {
				return m_SuccessType;				
			}
		}
	}
}
