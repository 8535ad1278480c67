namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// An interface for a listener that handles nearby endpoint discovery events.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// This callback is triggered when a nearby endpoint has been discovered and found.
        /// </summary>
        /// <param name="discoveredEndpoint">The endpoint that has been detected.</param>
        /// 
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// This callback is triggered when a nearby endpoint that has been discovered has been lost.
        /// </summary>
        /// <param name="lostEndpointId">The identifier of the lost endpoint.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
