	/// <summary>
	/// Choices for a calendar double click; Auto is zero, so unset fields default to it.
	/// </summary>
	public enum CalendarDoubleClickBehavior {
			Auto,
			Today,
			Calendar
		};
