public static class UUID
{
    /// <summary>
    /// A new random UUID in its 36-character form (8-4-4-4-12 hex digits).
    /// </summary>
    public static string M_Create_UUID()
    {
        return System.Guid.NewGuid().ToString();
    }
}
