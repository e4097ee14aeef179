using ExitGames.Diagnostics.Counter;

namespace Obravel.Protocol.CustomOperations.CustomCounters
{
    /// <summary>
    ///  Кастомный числовой счетчик для операций.
    /// </summary>
    public class CustomNumericCounter : NumericCounter
    {
        /// <summary>
        ///  Кастомный числовой счетчик для операций.
        /// </summary>
        public CustomNumericCounter()
        {
        }
        /// <summary>
        /// Кастомный числовой счетчик для операций.
        /// </summary>
        /// <param name="operationName">Имя операции.</param>
        public CustomNumericCounter(string operationName)
            : base(string.Format("Operation{0}TimeAvg", operationName))
        {
        }
    }
}
