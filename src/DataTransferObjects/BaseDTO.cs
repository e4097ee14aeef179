/*
 * Gives data transfer objects value equality and hashing over their DataMemberAttribute
 * properties, found by cached reflection, plus a display string that falls back to "{}" when
 * formatting fails.
 */
using System;
using Obravel.ByteParser.DataTypes;
using Obravel.Extentions;
using Obravel.Logger;

namespace Obravel.Protocol.DataTransferObjects
{
	public class BaseDTO : IBaseDTO
	{
		public override bool Equals(Object obj)
		{
			var d = obj as BaseDTO;
			if (d == null)
			{
				return false;
			}
			return Equals(d);
		}

		protected bool Equals(BaseDTO data)
		{
			// An exact runtime type match is required, so a subclass instance never equals a base
			// instance even when their shared properties match.
			if (GetType() != data.GetType())
			{
				return false;
			}
			var collectionField = GetType().GetCachedProperties<DataMemberAttribute>();
			foreach (var field in collectionField)
			{
				if (!Object.Equals(field.GetValue(this), field.GetValue(data)))
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			var collectionField = GetType().GetCachedProperties<DataMemberAttribute>();
			var result = 0;
			foreach (var field in collectionField)
			{
				var value = field.GetValue(this);
				// The property hashes are combined by XOR. A null adds nothing, and equal hashes
				// cancel out, for example 5 ^ 5 = 0.
				result ^= value != null ? value.GetHashCode() : 0;
			}
			return result;
		}

		/// <summary>
		/// Преобразование в строку для отображения
		/// </summary>
		public override string ToString()
		{
			var type = GetType();
			try
			{
				return this.ToViewString(type);
			}
			catch (Exception e)
			{
				Log.e("Exception ToViewString('{0}').\r\n{1}", type.Name, e);
			}
			return "{}";
		}
	}
}
