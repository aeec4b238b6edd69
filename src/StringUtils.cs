using System.IO;
using System.Text;

public static class StringUtils
{
	public static byte[] GetBytes(string str)
	{
		return Encoding.UTF8.GetBytes(str);
	}

	/// <summary>
	/// Copies the bytes into a new, growable stream positioned at its start.
	/// </summary>
	public static MemoryStream GenerateMemoryStreamFromString(byte[] data)
	{
		MemoryStream memoryStream = new MemoryStream();
		memoryStream.Write(data, 0, data.Length);
		memoryStream.Position = 0;
		return memoryStream;
	}
}
