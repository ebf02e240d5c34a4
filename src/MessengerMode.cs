/// <summary>
/// Two options telling whether a listener is required or may be absent.
/// </summary>
public enum MessengerMode 
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}
