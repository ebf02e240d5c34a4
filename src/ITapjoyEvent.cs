using System.ComponentModel;

/// <summary>
/// Interface to implement 'Tapjoy Direct Integration (Virtual Currency Offerwall) Callback' and 'Tapjoy Events Operations'
/// Dependencies: <see cref="TapjoyEvent"/> and TapjoyEventRequest
/// </summary>
public interface ITapjoyEvent
{
	/// <summary>
	/// Event is triggered when a tapjoy event has successfully been sent
	/// </summary>
	/// <param name='tapjoyEvent'>
	/// Tapjoy event being sent
	/// </param>
    /// <param name='contentIsAvailable'>
	/// Determines if the content is available 
	/// </param>
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	
	/// <summary>
	/// Event is triggered when an error occurs trying to send a tapjoy event	
	/// </summary>
	/// <param name='tapjoyEvent'>
	/// Tapjoy event being sent
	/// </param>
    /// <param name='error'>
	/// Description of why the event failed
	/// </param>
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
	
	
	/// <summary>
	/// Event is triggered when content is ready to be displayed to the user
	/// </summary>
	/// <param name='tapjoyEvent'>
	/// Tapjoy event being sent
	/// </param>
	/// <param name='status'>
	/// Indicates whether the event is ready 
	/// </param>
	void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
	
	/// <summary>
	/// Event is triggered when virtual currency offerwall appears
	/// </summary>
	/// <param name='tapjoyEvent'>
	/// Tapjoy event being sent
	/// </param>
	void ContentDidAppear(TapjoyEvent tapjoyEvent);
	
	/// <summary>
	/// Event is triggered when virtual currency offerwall disappears
	/// </summary>
	/// <param name='tapjoyEvent'>
	/// Tapjoy event being sent
	/// </param>
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);

    /// <summary>
    /// Event is triggered when a tapjoyEvent redirects the user to a specified URL or product
    /// </summary>
    /// <param name='tapjoyEvent'>
    /// Tapjoy event being sent
    /// </param>
    /// <param name='tapjoyEventRequest'>
    /// Tapjoy event request being sent
    /// </param>
    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);

}
