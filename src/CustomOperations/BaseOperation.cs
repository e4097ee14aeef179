namespace Obravel.Protocol.CustomOperations
{
    /// <summary>
    ///  Обработчик запроса.
    /// </summary>
    /// <typeparam name="T">Тип реквеста.</typeparam>
    /// <typeparam name="TR">Тип респонса.</typeparam>
    /// <typeparam name="TR1">Тип дата контракта.</typeparam>
    /// <param name="request">Реквест.</param>
    /// <param name="peer">Отправитель.</param>
    /// <param name="changePropertiesDTO">дата контракта - web peer.</param>
    /// <returns>Респонс.</returns> 
    public delegate TR OperationRequestHandler<in T, out TR, TR1>(T request, IPeer peer, out TR1 changePropertiesDTO);
}
