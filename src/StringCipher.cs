/*
 * Encrypts strings to Base64 text and back with Rijndael using a 128-bit block, which is AES, in
 * CBC mode with PKCS7 padding. Encrypt and Decrypt use one static key and IV built in the static
 * constructor, while the WithKey forms take them as arguments. A null input gives null, and other
 * failures are thrown to the caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class StringCipher
{
	private static byte[] key;

	private static byte[] iv;

	/// <summary>
	/// Key and IV are ASCII bytes, one per character. The 128-bit KeySize and BlockSize set in
	/// EncryptWithKey need exactly 16 bytes each.
	/// </summary>
	static StringCipher()
	{
		key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_");
		iv = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
	}

	public static string Encrypt(string plainText)
	{
		return EncryptWithKey(plainText, key, iv);
	}

	public static string EncryptWithKey(string plainText, byte[] Key, byte[] IV)
	{
		string result = null;
		MemoryStream memoryStream = null;
		CryptoStream cryptoStream = null;
		if (plainText == null)
		{
			return null;
		}
		try
		{
			byte[] bytes = Encoding.UTF8.GetBytes(plainText);
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			rijndaelManaged.KeySize = 128;
			rijndaelManaged.BlockSize = 128;
			// Setting a Key or IV of the wrong length throws CryptographicException.
			rijndaelManaged.Key = Key;
			rijndaelManaged.IV = IV;
			memoryStream = new MemoryStream();
			cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
			cryptoStream.Write(bytes, 0, bytes.Length);
			// FlushFinalBlock writes the padded last block, so the output is the next multiple of
			// 16 above the input length. Five UTF-8 bytes give 16 bytes, and 16 bytes give 32,
			// which is 44 Base64 characters.
			cryptoStream.FlushFinalBlock();
			byte[] array = memoryStream.ToArray();
			result = Convert.ToBase64String(array);
		}
		finally
		{
			if (memoryStream != null)
			{
				memoryStream.Dispose();
				memoryStream = null;
			}
			if (cryptoStream != null)
			{
				cryptoStream.Dispose();
				cryptoStream = null;
			}
		}
		return result;
	}

	public static string Decrypt(string encryptedText)
	{
		return DecryptWithKey(encryptedText, key, iv);
	}

	public static string DecryptWithKey(string encryptedText, byte[] Key, byte[] IV)
	{
		MemoryStream memoryStream = null;
		CryptoStream cryptoStream = null;
		if (encryptedText == null)
		{
			return null;
		}
		try
		{
			// The default 128-bit block, CBC mode and PKCS7 padding match the encryptor, and
			// CreateDecryptor takes the key and IV directly.
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			// Text that is not valid Base64 throws FormatException here. Corrupt data or a wrong
			// key usually fails the padding check at FlushFinalBlock with CryptographicException.
			byte[] array = Convert.FromBase64String(encryptedText);
			memoryStream = new MemoryStream();
			cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateDecryptor(Key, IV), CryptoStreamMode.Write);
			cryptoStream.Write(array, 0, array.Length);
			cryptoStream.FlushFinalBlock();
			byte[] array2 = memoryStream.ToArray();
			return Encoding.UTF8.GetString(array2);
		}
		finally
		{
			if (memoryStream != null)
			{
				memoryStream.Dispose();
				memoryStream = null;
			}
			if (cryptoStream != null)
			{
				cryptoStream.Dispose();
				cryptoStream = null;
			}
		}
	}
}
