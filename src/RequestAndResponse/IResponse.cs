using Obravel.Protocol.DataTransferObjects;

namespace Obravel.Protocol.RequestAndResponse
{
    /// <summary>
    /// Интерфейс респонса.
    /// </summary>
    public interface IResponse : IBaseResponse, IBaseDTO
    {
        /// <summary>
        /// Заполняет передаваемый объект родительским объектом.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="dataContract">Объект.</param>
        void SetParameters<T>(T dataContract) where T : IBaseResponse;
        /// <summary>
        /// Заполняет свойства родительского объекта со свойствами передаваемого объекта.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <param name="dataContract">Объект, реализующий IBaseDTO .</param>
        void AddToParameters<T>(T dataContract) where T : IBaseDTO;

        /// <summary>
        /// Заполняет и возвращает объект типа IOperationResponse параметрами из текущего объекта.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <returns>Возвращает объект типа IOperationResponse.</returns>
        T GetResponseFromParameters<T>() where T : IBaseResponse;  
        
        /// <summary>
        /// Заполняет и возвращает объект типа IBaseDTO параметрами из текущего объекта.
        /// </summary>
        /// <typeparam name="T">Тип объекта.</typeparam>
        /// <returns>Возвращает объект типа IBaseDTO.</returns>
        T GetChangedFromParameters<T>() where T : IBaseDTO;
    }
}
