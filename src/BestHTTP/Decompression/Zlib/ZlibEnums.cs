/*
 * Options and states for the zlib code: compression direction, strategy and flush kind, plus
 * internal block states, deflate flavors and the stream formats (zlib, raw deflate, gzip).
 */
namespace BestHTTP.Decompression.Zlib
{
	internal enum BlockState
	{
		NeedMore = 0,
		BlockDone,
		FinishStarted,
		FinishDone,
	}

	public enum CompressionMode
	{
		Compress = 0,
		Decompress = 1,
	}

	public enum CompressionStrategy
	{
		Default = 0,
		Filtered = 1,
		HuffmanOnly = 2,
	}

	internal enum DeflateFlavor
	{
		Store,
		Fast,
		Slow,
	}

	public enum FlushType
	{
		None = 0,
		Partial,
		Sync,
		Full,
		Finish,
	}

	internal enum ZlibStreamFlavor
	{
		ZLIB = 1950,
		DEFLATE = 1951,
		GZIP = 1952,
	}
}
