using System;
using System.Text;

/// <summary>
/// Text cipher of the game: AES-256-CBC with PKCS7 padding, the cipher text as Base64.
/// The key and IV strings are taken as UTF-8 bytes, zero-padded or cut to 32 and 16 bytes.
/// An empty key or IV leaves the text as it is, and empty text stays empty.
/// Aes() makes a cipher with a random key of its own, for values kept in memory.
/// </summary>
public class Aes
{
	private byte[] m_Key;
	private byte[] m_IV;

	public Aes()
	{
		m_Key = new byte[32];
		m_IV = new byte[16];
		System.Security.Cryptography.RandomNumberGenerator.Fill(m_Key);
		System.Security.Cryptography.RandomNumberGenerator.Fill(m_IV);
	}

	public Aes(string key, string iv)
	{
		if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(iv))
		{
			return;
		}
		m_Key = _MakeBytes(key, 32);
		m_IV = _MakeBytes(iv, 16);
	}

	private static byte[] _MakeBytes(string text, int length)
	{
		byte[] bytes = new byte[length];
		byte[] src = Encoding.UTF8.GetBytes(text);
		Array.Copy(src, bytes, Math.Min(src.Length, length));
		return bytes;
	}

	private System.Security.Cryptography.Aes _Create()
	{
		System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
		aes.Key = m_Key;
		aes.IV = m_IV;
		return aes;
	}

	public string Encrypt(string text)
	{
		if (m_Key == null || string.IsNullOrEmpty(text))
		{
			return text;
		}
		using (System.Security.Cryptography.Aes aes = _Create())
		{
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), m_IV));
		}
	}

	public string Decrypt(string text)
	{
		if (m_Key == null || string.IsNullOrEmpty(text))
		{
			return text;
		}
		using (System.Security.Cryptography.Aes aes = _Create())
		{
			return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), m_IV));
		}
	}
}
