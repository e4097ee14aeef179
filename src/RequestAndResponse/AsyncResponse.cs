using Obravel.Protocol.DataTransferObjects;

namespace Obravel.Protocol.RequestAndResponse
{
    /// <summary>
    /// This is the class to be used for async responses from the server to the client.
    /// </summary>
    public class AsyncResponse
    {
        /// <summary>
        /// Response object containing action details for the client.
        /// </summary>
        public IBaseResponse Response { get; set; }
        /// <summary>
        /// Object containing changed properties.
        /// </summary>
        public IBaseDTO ChangedProperties { get; set; }
    }
}
