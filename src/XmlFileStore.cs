/*
 * Loads and saves objects as XML files with XmlSerializer; failures are logged, not thrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class XmlFileStore
{
	public static T Load<T>(string path)
	{
		FileStream fileStream = null;
		// The type needs a public parameterless constructor. The instance made here is what comes
		// back when the file is missing or cannot be read.
		T val = (T)Activator.CreateInstance(typeof(T));
		try
		{
			XmlSerializer xmlSerializer = new XmlSerializer(val.GetType());
			try
			{
				fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
				// DTDs are refused and no external resources are resolved while reading.
				XmlReaderSettings settings = new XmlReaderSettings
				{
					DtdProcessing = DtdProcessing.Prohibit,
					XmlResolver = null
				};
				val = (T)xmlSerializer.Deserialize(XmlReader.Create(fileStream, settings));
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Dispose();
					fileStream = null;
				}
			}
		}
		catch (IOException ex)
		{
			// FileNotFoundException and DirectoryNotFoundException are IOExceptions, so a missing
			// file ends up here.
			DebugLog.WriteLine("There is no serialized xml file. :" + ex);
		}
		catch (Exception ex)
		{
			DebugLog.WriteLine("failed to deserialize : " + ex);
		}
		return val;
	}

	public static bool Save<T>(string path, T obj)
	{
		FileStream fileStream = null;
		bool result = false;
		try
		{
			XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
			try
			{
				// Writes to path plus .tmp and then moves that over path, so a failed write leaves
				// the existing file as it was; the .tmp file may be left behind.
				fileStream = new FileStream(path + ".tmp", FileMode.Create);
				xmlSerializer.Serialize(fileStream, obj);
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Dispose();
					fileStream = null;
				}
			}
			// The true argument overwrites an existing target.
			File.Move(path + ".tmp", path, true);
			result = true;
		}
		catch (Exception ex)
		{
			DebugLog.WriteLine("failed to serialize : " + ex);
		}
		return result;
	}
}
