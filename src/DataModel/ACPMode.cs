namespace ACP.DataModel
{
    /// <summary>
    /// Generated enumeration defining the ACPMode values
    /// </summary>
    public enum ACPMode: int
    {
		/// <summary>
		/// The value equal 0 represents Pre
		/// </summary>
		Pre = 0,
		/// <summary>
		/// The value equal 1 represents Shared
		/// </summary>
		Shared = 1,
    }
}
