using UnityEngine;
using System;
using System.Globalization;
using Alrenix.Framework.Saving;

namespace Alrenix.Framework.Stats
{
	[Serializable]
	public struct StatValue
	{
		public enum StatValueType
		{
			Undefined,
			Int,
			Float
		}

		public StatValueType type;
		[SerializeField] private double value;

		// Kind of number an Undefined value holds
		private bool holdsFloat;

		public StatValue(object value, StatValueType type)
		{
			this.type = type;
			this.value = value is IConvertible ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0;
			holdsFloat = value is float || value is double || value is decimal;

			if(type == StatValueType.Int)
				this.value = Math.Truncate(this.value);
		}

		public static implicit operator StatValue(int value)
		{
			return new StatValue(value, StatValueType.Int);
		}

		public static implicit operator StatValue(float value)
		{
			return new StatValue(value, StatValueType.Float);
		}

		#region Arithmetic

		// Int or Float: an Undefined value takes the kind of the number it holds
		private StatValueType Kind()
		{
			if(type != StatValueType.Undefined)
				return type;

			return holdsFloat ? StatValueType.Float : StatValueType.Int;
		}

		public static StatValue operator +(StatValue a, StatValue b)
		{
			StatValueType kind = a.Kind() == StatValueType.Float || b.Kind() == StatValueType.Float ? StatValueType.Float : StatValueType.Int;
			return new StatValue(a.value + b.value, kind);
		}

		public static bool operator >(StatValue a, StatValue b)
		{
			return a.value > b.value;
		}

		public static bool operator <(StatValue a, StatValue b)
		{
			return a.value < b.value;
		}

		#endregion

		#region Value

		private object Number()
		{
			if(Kind() == StatValueType.Float)
				return (float)value;

			return (int)value;
		}

		public T GetValue<T>()
		{
			return (T)Convert.ChangeType(Number(), typeof(T), CultureInfo.InvariantCulture);
		}

		public void SetValue<T>(T value)
		{
			this = new StatValue(value, value is float || value is double ? StatValueType.Float : StatValueType.Int);
		}

		public void SetType(StatValueType type)
		{
			this.type = type;

			if(type == StatValueType.Int)
				value = Math.Truncate(value);
		}

		public void ResetValue()
		{
			value = 0;
		}

		public string ToString(string format)
		{
			return ((IFormattable)Number()).ToString(format, CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return ToString(null);
		}

		#endregion

		#region Saving

		public static void Save(StatValue value, string key)
		{
			SaveManager.Save<int>((int)value.Kind(), key + "Type");

			if(value.Kind() == StatValueType.Float)
				SaveManager.Save<float>((float)value.value, key);
			else
				SaveManager.Save<int>((int)value.value, key);
		}

		public static StatValue Load<T>(string key)
		{
			if(!SaveManager.Exists(key))
				return default(StatValue);

			StatValueType type = (StatValueType)SaveManager.Load<int>(key + "Type");
			if(type == StatValueType.Float)
				return SaveManager.Load<float>(key);

			return SaveManager.Load<int>(key);
		}

		public static void SaveArray<T>(StatValue[] values, string key)
		{
			float[] numbers = new float[values.Length];
			int[] types = new int[values.Length];

			for(int i = 0; i < values.Length; i++)
			{
				numbers[i] = (float)values[i].value;
				types[i] = (int)values[i].Kind();
			}

			SaveManager.SaveArray<float>(numbers, key);
			SaveManager.SaveArray<int>(types, key + "Type");
		}

		public static StatValue[] LoadArray<T>(string key)
		{
			float[] numbers = SaveManager.LoadArray<float>(key);
			if(numbers == null)
				return null;

			int[] types = SaveManager.LoadArray<int>(key + "Type");
			StatValue[] values = new StatValue[numbers.Length];

			for(int i = 0; i < numbers.Length; i++)
			{
				values[i] = new StatValue(numbers[i], (StatValueType)types[i]);
			}

			return values;
		}

		#endregion
	}
}
