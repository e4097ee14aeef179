using ExitGames.Diagnostics.Counter;

namespace Obravel.Protocol.CustomOperations.CustomCounters
{
    /// <summary>
    /// Кастомный счетчик в секунду для операций.
    /// </summary>
    public class CustomCountsPerSecCounter : CountsPerSecondCounter
    {
        /// <summary>
        /// Кастомный счетчик в секунду для операций по умолчанию.
        /// </summary>
        public CustomCountsPerSecCounter()
        {
        }
        /// <summary>
        /// Кастомный счетчик в секунду для операций.
        /// </summary>
        /// <param name="operationName">Имя операции.</param>
        public CustomCountsPerSecCounter(string operationName)
            : base(string.Format("Operation{0}CountPerSec", operationName))
        {
        }
    }
}
