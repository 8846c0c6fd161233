	/// <summary>
	/// Always, Never or Onkey overwrite modes; Auto is zero, the default for unset fields.
	/// </summary>
	public enum overwriteBehavior {
			Auto,
			Always,
			Never,
			Onkey,
		};
