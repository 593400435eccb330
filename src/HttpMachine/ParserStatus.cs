namespace HttpMachine
{
	/// <summary>
	/// Result status for Execute.
	/// </summary>
	public enum ParserStatus 
	{
		/// <summary>
		/// Available immediately after Parser creation.
		/// </summary>
		Start
	}
}
