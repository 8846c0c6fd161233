using System;

	// SLE_TEMPL define
	// =========================
	//    nCode        Meaning
	// =========================
	//     1          Left  justified
	//     2          Display CR if credit
	//     3          Set date to current
	//     4          US/British (MM/DD)
	//     5          Ins non-template char
	//     6          Display DB if debit
	//     7          Zero values turn blank
	//     8          Negative in parentheses
	//     9          Convert to uppercase
	//     10         Alpha (char) numeric only		

	public enum TemplateInfo
	{
		/// <summary>
		/// Values are sequential codes matching the table above, not bit flags, so they cannot be
		/// combined with OR.
		/// </summary>
		LeftJust = 1,
		DispCR = 2,
		SetDate = 3,
		BritDate = 4,
		InsNonTemp = 5,
		DispDB = 6,
		ZeroBlank = 7,
		NegInParen = 8,
		ConvUpper = 9,
		AlphaOnly = 10,
		/// <summary>
		/// This is a size, not a template code; code that loops over the codes must stop before it.
		/// </summary>
		DEFAULT_STRING_TEMPL_SIZE = 128
	}
