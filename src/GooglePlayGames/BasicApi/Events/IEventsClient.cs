using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Defines Events Service API.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetch the record of an event by its id.
        /// Completion callback returns event object with statusCode.
        /// If the statusCode is 0, the event is valid, otherwise the event is not valid or any
        /// other error occurred.
        /// </summary>
        /// <param name="source">Where to fetch data from.</param>
        /// <param name="eventId">The id of the event to retrieve.</param>
        /// <param name="callback">The completion callback.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Fetch all event records.
        /// Completion callback returns list of event object with statusCode.
        /// If the statusCode is 0, the event is valid, otherwise the event is not valid or any
        /// other error occurred.
        /// </summary>
        /// <param name="source">Where to fetch data from.</param>
        /// <param name="callback">The completion callback.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Increments the event by a specified number of steps.
        /// </summary>
        /// <param name="eventId">The id of the event to increment.</param>
        /// <param name="stepsToIncrement">Number of steps for which to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
