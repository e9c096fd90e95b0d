/*
 * Encrypts UTF-8 text with AES in CBC mode and PKCS7 padding, using the SHA-256 hash of
 * Constants.secretKey as the key and a random 16-byte IV from CreateIVByte; the same IV is needed
 * to decrypt.
 */
using System.Security.Cryptography;
using System.Text;

//Cifrado AES (CBC) con la clave del juego (Constants.secretKey).
public class EncryptionUtils
{
	public static byte[] CreateIVByte()
	{
		byte[] iv = new byte[16];
		RandomNumberGenerator.Create().GetBytes(iv);
		return iv;
	}

	public static byte[] EncryptStringAndReturnBytes(string text, byte[] iv)
	{
		using(Aes aes = Aes.Create())
		{
			// The 32-byte hash makes this an AES-256 key, whatever the length of the secret.
			aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(Constants.secretKey));
			aes.IV = iv;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			byte[] plain = Encoding.UTF8.GetBytes(text);
			return aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
		}
	}
}
