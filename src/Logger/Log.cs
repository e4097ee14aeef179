using System;

namespace Obravel.Logger
{
    /// <summary>
    /// Уровень логирования.
    /// </summary>
    public enum LogLevel
    {
        Info,
        Warn,
        Error
    }

    /// <summary>
    /// Лог в консоль.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Логгер.
        /// </summary>
        public static Log Logger { get; } = new Log();

        /// <summary>
        /// Наименьший уровень, который пишется в лог.
        /// </summary>
        public LogLevel Level { get; set; }

        /// <summary>
        /// Пишется ли в лог сообщение этого уровня.
        /// </summary>
        /// <param name="level">Уровень.</param>
        public bool ShouldLog(LogLevel level)
        {
            return level >= Level;
        }

        /// <summary>
        /// Пишет информационное сообщение.
        /// </summary>
        public static void i(string format, params object[] args)
        {
            Write(LogLevel.Info, format, args);
        }

        /// <summary>
        /// Пишет сообщение об ошибке.
        /// </summary>
        public static void e(string format, params object[] args)
        {
            Write(LogLevel.Error, format, args);
        }

        /// <summary>
        /// Пишет сообщение уровня level; без аргументов format выводится как есть.
        /// </summary>
        public static void Write(LogLevel level, string format, params object[] args)
        {
            if (Logger.ShouldLog(level))
            {
                Console.WriteLine("{0} [{1}] {2}", DateTime.UtcNow.ToString("O"), level,
                                  args.Length == 0 ? format : string.Format(format, args));
            }
        }
    }
}
