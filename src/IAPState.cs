namespace WelbeVel.Billing
{
	/// <summary>
	/// Passed to IAPReady and OnIAPReady to tell how item retrieval went at initialization.
	/// </summary>
	public enum IAPState
	{
		SUCCESS, //Retrieved all of the items when requested
		SUCCESS_WITH_ERRORS, //We got a list of items, but some errors occured
		CRITICAL_ERROR, //Something serious went wrong and no items were retreived
	}
}
