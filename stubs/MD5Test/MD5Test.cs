// Stand-in for the game's MD5Test helper: Md5Sum gives the lowercase hex MD5 of the string's UTF-8 bytes.
using System.Security.Cryptography;
using System.Text;

public static class MD5Test
{
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hash;
		using (MD5 md5 = MD5.Create())
			hash = md5.ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
