namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// An interface for listener that handles message received events as well as endpoint
    /// disconnected events.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// This callback is triggered when a message to this endpoint is received.
        /// </summary>
        /// <param name="remoteEndpointId">The id of the remote endpoint sending the message.</param>
        /// <param name="data">The body of the message.</param>
        /// <param name="isReliableMessage">True if is a reliable message, false if it is unreliable.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// This callback is triggered when this endpoint has disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">The id of the disconnected remote endpoint.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
