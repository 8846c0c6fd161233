    /// <summary>
    /// Seven focus modes, Home through RememberLast; Auto is zero, the default for unset fields.
    /// </summary>
    public enum focusBehavior
    {
        Auto,
        Home,
        End,
        All,
        Trimmed,
        Numeric,
        RememberLast
    }
