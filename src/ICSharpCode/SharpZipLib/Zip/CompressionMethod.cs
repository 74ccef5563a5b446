namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// This defines the compression method values for zip entries.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// The entry is stored (no compression)
		/// </summary>
		Stored   = 0,
		/// <summary>
		/// The entry is Deflated.
		/// </summary>
		Deflated = 8,
		/// <summary>
		/// Deflate64 compression has not been implemented
		/// </summary>
		Deflate64 = 9,
		/// <summary>
		/// BZip2 compression has not been implemented only used internally.
		/// </summary>
		BZip2 = 11,
		/// <summary>
		/// WinZip special for AES encryption, now implemented.
		/// </summary>
		WinZipAES = 99,
	}
}
