using UnityEngine;

public class BufferTool {

	/// <summary>
	/// Copies count bytes from src at srcOffset into dst at dstOffset; the destination comes first.
	/// </summary>
	public static void CopyMemory(byte[] dst, int dstOffset, byte[] src, int srcOffset, int count)
	{
		System.Buffer.BlockCopy(src, srcOffset, dst, dstOffset, count);
	}
}
