	/// <summary>
	/// Picks InternalBitMap or CustomBitmap images; Auto is zero, the default for unset fields.
	/// </summary>
	public enum ImageHandling {
			Auto,
			InternalBitMap,
			CustomBitmap
		};
