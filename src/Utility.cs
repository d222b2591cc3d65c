using System;
using System.Text;

/// <summary>
/// Saved times are DateTime.ToBinary values; text files are UTF-8.
/// </summary>
public static class Utility
{
	public static long CurrentNowTimeBinary()
	{
		return DateTime.Now.ToBinary();
	}

	/// <summary>
	/// The time from one saved moment to another: positive while target is still ahead of from.
	/// </summary>
	public static TimeSpan DeltaTime(long fromTimeBinary, long targetTimeBinary)
	{
		return DateTime.FromBinary(targetTimeBinary) - DateTime.FromBinary(fromTimeBinary);
	}

	public static string ToString(byte[] bytes)
	{
		return Encoding.UTF8.GetString(bytes);
	}

	public static byte[] ToByteArray(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}
}
