namespace Obravel.Protocol.Types
{
    /// <summary>
    /// Кода операций проекта.
    /// </summary>
    public enum BaseOperationCode : byte
    {
        /// <summary>
        ///     (255) Submit join when entering a room with an Instance<b>Join.Completed</b> is same as JoinRandom. Then it's
        ///     OwnerId or PeerId.
        /// </summary>
        Join = 255,

        /// <summary>
        ///     (254) Submit to exit a room with an Instance<b>Leave.Completed</b>.
        /// </summary>
        Leave = 254,

        /// <summary>
        ///     (253) Client send a RaiseEvent request result of Instances<b>EventSend</b>. This can include a Custom
        ///     Content.
        /// </summary>
        RaiseEvent = 253,

        /// <summary>
        ///     (252) Changing the custom Properties defined by Instances<b>SetProperties</b>.
        /// </summary>
        SetProperties = 252,

        /// <summary>
        ///     (251) Request the current custom Properties defined by Instances<b>GetProperties</b>.
        /// </summary>
        GetProperties = 251,

        /// <summary>
        ///     (249) Obsolete with the use of ClientSdkEnableLite
        /// </summary>
        Ping = 249,

        /// <summary>
        ///     (248) Adding or removing the list of accepted Event/User Types defined by
        ///     Instances<b>ChangeGroups</b>.
        /// </summary>
        ChangeGroups = 248,

        /// <summary>(230) Submit Authentication Request.</summary>
        Authenticate = 230,

        /// <summary>(229) Submit Join a specific named lobby.</summary>
        JoinLobby = 229,

        /// <summary>(228) Submit Leave a named named Lobby.</summary>
        LeaveLobby = 228,

        /// <summary>(227) Submit Create a Room at AppId specilized Server instance and get a Web server URL.</summary>
        CreateGame = 227,

        /// <summary>(226) Submit Let the client join a Room with a given name and get PUN server URL.</summary>
        JoinGame = 226,

        /// <summary>(225) Let the client join a random Room and get PUN server URL.</summary>
        JoinRandomGame = 225,

        /// <summary>
        ///     (223) Obsolete with the addition o Direct support<b>Obsolete, also back to the future
        ///     ;-)</b>
        /// </summary>
        DebugGame = 223,

        /// <summary>(222) Submit Find all Room instances for a specific list of Room names.</summary>
        FindFriends = 222,

        /// <summary>
        ///     (221) Obsolete by the Lobby system<b>Obsolete, and remapped in
        ///     PhotonRealtimeCloud.Lobby</b>
        /// </summary>
        LobbyStats = 221,

        /// <summary>
        ///     (219) RPC operations. Request parameters (byte)219 = Invocation callback.result,
        ///     ...inv callback.result parameters
        /// </summary>
        Rpc = 219,
    }
}
