namespace Obravel.Protocol.CustomEvents
{
    /// <summary>
    /// Обработчик события сервера.
    /// </summary>
    /// <typeparam name="T">Тип реквеста.</typeparam>
    /// <param name="request">Реквест.</param>
    public delegate void CustomEventHandler<in T>(T request);
}
