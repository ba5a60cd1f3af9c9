/*
 * Base type for parsed server responses. Parse keeps the JSON object and, on a successful
 * response, copies its token into HTTP.instance. The success, errorCode and token values are read
 * by key through HTTP_Data helpers, using the enum value names as keys.
 */
using System;
using NetRecive;
using UnityEngine;

namespace NetRecive 
{ 
    public class NetReciveData : HTTP_Data
    {
        
        public enum eDefaultType
        {
            success = 0,
            errorCode,
            token,
        }
        
        /// <summary>
        /// Clearing this keeps a response's token from replacing the one stored in HTTP.instance.
        /// </summary>
        bool m_IsUpdateToken = true;        // 토큰 업데이트 여부
        public NetReciveData()
        {
        }

        

        public override bool Parse(JSONObject reader)
        {
            base.Parse(reader);

            jsonData = reader;
            
            // 토큰 업뎃
            if (jsonData != null && success && isUpdateToken)
            {
                // Copied only when JSON was given, the response reports success and token updating
                // is enabled.
                HTTP.instance.token = token;
            }

            return true;
        }
        
        protected bool hasData(JSONObject jsonObject, string key)
        {
            // A key counts as present whenever Get returns non-null.
            var dataString = jsonObject.Get(key);
            if (dataString == null)
            {
                return false;
            }
            return true;
        }

        #region 서버로 부터 받은 응답 제이슨 파일에 들어오는 기본 타입

        /// <summary>
        /// The enum names give the keys "success", "errorCode" and "token".
        /// </summary>
        public bool success         { get { return _getBoolData(eDefaultType.success.ToString()); } }
        public string errorCode     { get { return _getStringData(eDefaultType.errorCode.ToString()); } }
        public Int64 token          { get { return _getLongData(eDefaultType.token.ToString()); } }
        
        #endregion

        public void PrintReciveData()
        {
            if (jsonData != null)
            {
                UnityEngine.Debug.Log("[ReciveData][" + ToString() + "] : " + jsonData.ToString());
            }
        }

        public bool isUpdateToken
        {
            get { return m_IsUpdateToken; }
            set { m_IsUpdateToken = value; }
        }
    }

}
