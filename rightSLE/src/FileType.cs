	/// <summary>
	/// Picks OpenDialog or SaveDialog mode; Auto is zero, the default for unset fields.
	/// </summary>
	public enum FileType {
			Auto,
			OpenDialog,
			SaveDialog
		};
