/*
 * Holds a login ID and password that are kept only in encrypted Base64 form. The plain properties
 * encrypt on set and decrypt on get through StringCipher, and XML serialization writes only the
 * encrypted forms, as ID and PW elements.
 */
using System;
using System.Xml.Serialization;

namespace WifiCam;

public class Account
{
	private string cryptId;

	private string cryptPassword;

	[XmlIgnore]
	public string loginID
	{
		// Any decrypt failure, such as bad Base64 or a wrong key, is logged and read as null; a
		// null stored value also reads as null.
		get
		{
			try
			{
				return StringCipher.Decrypt(cryptLoginID);
			}
			catch (Exception ex)
			{
				DebugLog.Emit(ex.ToString());
				return null;
			}
		}
		// A null value stores null, since Encrypt returns null for it.
		set
		{
			try
			{
				cryptLoginID = StringCipher.Encrypt(value);
			}
			catch (Exception ex)
			{
				DebugLog.Emit(ex.ToString());
				cryptLoginID = null;
			}
		}
	}

	[XmlIgnore]
	public string loginPassword
	{
		get
		{
			try
			{
				return StringCipher.Decrypt(cryptLoginPassword);
			}
			catch (Exception ex)
			{
				DebugLog.Emit(ex.ToString());
				return null;
			}
		}
		set
		{
			try
			{
				cryptLoginPassword = StringCipher.Encrypt(value);
			}
			catch (Exception ex)
			{
				DebugLog.Emit(ex.ToString());
				cryptLoginPassword = null;
			}
		}
	}

	[XmlElement("ID")]
	public string cryptLoginID
	{
		get
		{
			return cryptId;
		}
		set
		{
			cryptId = value;
		}
	}

	[XmlElement("PW")]
	public string cryptLoginPassword
	{
		get
		{
			return cryptPassword;
		}
		set
		{
			cryptPassword = value;
		}
	}
}
