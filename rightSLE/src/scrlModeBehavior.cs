	    /// <summary>
	    /// Full, Part or No modes; Auto is zero, the default for unset fields.
	    /// </summary>
	    public enum scrlModeBehavior {
	        Auto,
	        Full,
	        Part,
	        No
	    };
