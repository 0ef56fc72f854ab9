using System;
using System.Text;

/// <summary>
/// Encoding of the messages exchanged with the game server: Base64 of the UTF-8 text.
/// </summary>
public class BHSecurity
{
	public static string Encrypt(string data)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
	}

	public static string Decrypt(string data)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(data));
	}
}
