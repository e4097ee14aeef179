namespace Obravel.Protocol.Mapper
{
    /// <summary>
    /// Реализация IObjectMapper.
    /// </summary>
    public static class CustomObjectMapper
    {
        /// <summary>
        /// Маппер реализующий IObjectMapper.
        /// </summary>
        public static IObjectMapper Mapper { get; private set; }

        /// <summary>
        /// Инициализация CustomObjectMapper.
        /// </summary>
        /// <param name="mapper"></param>
        public static void Init(IObjectMapper mapper)
        {
            // Only the first call takes effect; later calls are ignored, so the mapper cannot be
            // swapped once set, and passing null leaves it unset.
            if (Mapper != null) return;
            Mapper = mapper;
        }
    }
}
