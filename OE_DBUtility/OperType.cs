namespace OE_DBUtility
{
    /// <summary>
    /// How a parameter's column is compared: Equal, Like (contains) or BLike (begins with).
    /// </summary>
    public enum OperType
    {
        Equal,
        Like,
        BLike
    }
}
