/*
 * Provides a boxing-free success test for ResponseStatus values.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Contains common type functions for Status enums, in order to
    /// avoid boxing.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// Determines if the ResponseStatus represents a success or not.
        /// </summary>
        /// <returns><c>true</c>, if the ResposeStatus is determined to be a
        /// success, <c>false</c> otherwise.</returns>
        /// <param name="status">The ResponseStatus to check.</param>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // Success is read from the enum's integer value: anything above zero is success, while
            // zero and every negative value count as failure.
            return (int)status > 0;
        }
    }
}
