// Stand-in for the counters of the outside library ExitGames.Diagnostics, which no registry here
// serves: only the members that Obravel.Protocol calls, written from those calls.
using System.Diagnostics;
using System.Threading;

namespace ExitGames.Diagnostics.Counter
{
    /// <summary>
    /// Счетчик событий, который при чтении дает их число в секунду.
    /// </summary>
    public class CountsPerSecondCounter
    {
        private long count;
        private long lastRead = Stopwatch.GetTimestamp();

        public CountsPerSecondCounter()
        {
        }

        public CountsPerSecondCounter(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Имя счетчика.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Отмечает одно событие.
        /// </summary>
        public void Increment()
        {
            Interlocked.Increment(ref count);
        }

        /// <summary>
        /// Число событий в секунду с прошлого чтения; счет начинается заново.
        /// </summary>
        public double ReadValue()
        {
            long now = Stopwatch.GetTimestamp();
            long events = Interlocked.Exchange(ref count, 0);
            double seconds = (double)(now - Interlocked.Exchange(ref lastRead, now)) / Stopwatch.Frequency;
            return seconds > 0 ? events / seconds : 0;
        }
    }

    /// <summary>
    /// Числовой счетчик.
    /// </summary>
    public class NumericCounter
    {
        private long value;

        public NumericCounter()
        {
        }

        public NumericCounter(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Имя счетчика.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Прибавляет к значению счетчика.
        /// </summary>
        /// <param name="by">Прибавка.</param>
        public void Increment(long by)
        {
            Interlocked.Add(ref value, by);
        }

        /// <summary>
        /// Значение счетчика.
        /// </summary>
        public long ReadValue()
        {
            return Interlocked.Read(ref value);
        }
    }
}
