using System;
using Obravel.Protocol.Types;

namespace Obravel.ByteParser.DataTypes
{
    /// <summary>
    /// Атрибут свойства дата контракта, по коду которого работает маппер.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataMemberAttribute : Attribute, IDataMemberAttribute
    {
        /// <summary>
        /// Код.
        /// </summary>
        public byte Code { get; set; }
        /// <summary>
        /// Признак необязательности.
        /// </summary>
        public bool IsOptional { get; set; }
        /// <summary>
        /// Имя.
        /// </summary>
        public string Name { get; set; }
    }
}
