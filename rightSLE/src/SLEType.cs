		/// <summary>
		/// Character, Numeric, Date or Logic SLE types; Auto is zero, the default for unset fields.
		/// </summary>
		public enum SLEType {
			Auto,
			Character,
			Numeric,
			Date,
			Logic
		};
