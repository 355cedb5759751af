namespace ACP.DataModel
{
    /// <summary>
    /// Generated enumeration defining the ErrorState values
    /// </summary>
    public enum ErrorState: int
    {
		/// <summary>
		/// The value equal 0 represents NoError
		/// </summary>
		NoError = 0,
		/// <summary>
		/// The value equal 1 represents Error
		/// </summary>
		Error = 1,
		/// <summary>
		/// The value equal 2 represents Maybe
		/// </summary>
		Maybe = 2,
    }
}
