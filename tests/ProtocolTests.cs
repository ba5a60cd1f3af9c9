/*
 * Tests two parts of the client's message handling with no server or scene. One part is the Aes
 * wrapper's encrypt and decrypt round trip under a key and IV pair. The other is JSONObject's
 * typed getters on a parsed reply, including what each getter gives for a key that is absent.
 */
using System;
using Xunit;

public class ProtocolTests
{
	[Fact]
	public void AesSessionKeyRoundTripsAndRejectsAnotherKey()
	{
		string json = "{\"userInfoReq\":{\"token\":5,\"accountSeq\":1001}}";
		string body = new Aes("session-key", "session-iv").Encrypt(json);

		Assert.NotEqual(json, body);
		Assert.Equal(json, new Aes("session-key", "session-iv").Decrypt(body));
		// A wrong key has to fail with an exception; any exception type passes.
		Assert.ThrowsAny<Exception>(() => new Aes("other-key", "session-iv").Decrypt(body));
		// Before login the key is empty and the text passes as it is.
		Assert.Equal(json, new Aes(string.Empty, string.Empty).Decrypt(json));

		Aes memory = new Aes();
		Assert.Equal(string.Empty, memory.Decrypt(string.Empty));
		Assert.Equal("1001", memory.Decrypt(memory.Encrypt("1001")));
	}

	[Fact]
	public void JSONObjectReadsReplyFieldsAndMissingKeys()
	{
		JSONObject reply = new JSONObject("{\"success\":true,\"token\":12345678901,\"skillType\":\"002\",\"result\":{\"accountSeq\":1001},\"cars\":[{\"carNo\":1}],\"missions\":[3,4]}");

		Assert.True(reply.GetBoolean("success"));
		Assert.Equal(12345678901L, reply.GetLong("token"));
		// The reply holds "002" as a string, yet GetInt yields 2.
		Assert.Equal(2, reply.GetInt("skillType"));
		Assert.Equal(1001L, reply.GetJSONObject("result").GetLong("accountSeq"));
		Assert.Equal(1, reply.GetJSONArray("cars")[0].GetInt("carNo"));
		Assert.Equal(new[] { 3, 4 }, reply.GetIntArray("missions"));

		// Absent keys give null for objects, arrays and raw values, but 0, false and an empty
		// string from the scalar getters.
		Assert.Null(reply.GetJSONObject("info"));
		Assert.Null(reply.GetJSONArray("presents"));
		Assert.Null(reply.GetIntArray("items"));
		Assert.Null(reply.Get("errorCode"));
		Assert.Equal(0, reply.GetInt("gold"));
		Assert.False(reply.GetBoolean("newWeek"));
		Assert.Equal(string.Empty, reply.GetString("errorCode"));
		Assert.ThrowsAny<Exception>(() => new JSONObject("not json"));
	}
}
