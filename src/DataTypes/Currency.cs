using System;
using System.Globalization;
using Newtonsoft.Json;

namespace MelleVel.DataTypes
{
	/// <summary>
	/// The game's money: a double amount with arithmetic, comparisons, a round-trip text form and a
	/// short display ("1.23K"). Conversions from long and double are implicit, so operators only
	/// take two Currency values (an operator with a double operand would make "c * 2" ambiguous).
	/// </summary>
	[JsonConverter(typeof(CurrencyConverter))]
	public class Currency
	{
		private static readonly string[] Suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc" };

		public double Value { get; private set; }

		public Currency() { }

		public Currency(double value)
		{
			Value = value;
		}

		#region Conversions

		public static implicit operator Currency(long value) { return new Currency(value); }
		public static implicit operator Currency(double value) { return new Currency(value); }
		public static explicit operator Currency(string value) { return Parse(value); }

		public double ToDouble() { return Value; }

		public int ToInt() { return (int)Math.Round(Value, MidpointRounding.AwayFromZero); }

		#endregion

		#region Arithmetic

		public static Currency operator +(Currency a, Currency b) { return new Currency(a.Value + b.Value); }
		public static Currency operator -(Currency a, Currency b) { return new Currency(a.Value - b.Value); }
		public static Currency operator *(Currency a, Currency b) { return new Currency(a.Value * b.Value); }
		public static Currency operator /(Currency a, Currency b) { return new Currency(a.Value / b.Value); }

		/// <summary>
		/// Whole amount, halves away from zero: 2.5 gives 3.
		/// </summary>
		public Currency Round() { return Round(0); }

		/// <summary>
		/// Rounds to the given number of decimals (at most 15, the precision of a double).
		/// </summary>
		public Currency Round(int decimals)
		{
			return new Currency(Math.Round(Value, Math.Max(0, Math.Min(15, decimals)), MidpointRounding.AwayFromZero));
		}

		#endregion

		#region Comparisons

		public static bool operator <(Currency a, Currency b) { return a.Value < b.Value; }
		public static bool operator >(Currency a, Currency b) { return a.Value > b.Value; }
		public static bool operator <=(Currency a, Currency b) { return a.Value <= b.Value; }
		public static bool operator >=(Currency a, Currency b) { return a.Value >= b.Value; }

		/// <summary>
		/// Equal amounts are equal; null equals only null.
		/// </summary>
		public static bool operator ==(Currency a, Currency b) { return a is null ? b is null : a.Equals(b); }
		public static bool operator !=(Currency a, Currency b) { return !(a == b); }

		public override bool Equals(object obj) { return obj is Currency other && Value.Equals(other.Value); }

		public override int GetHashCode() { return Value.GetHashCode(); }

		#endregion

		#region Text

		/// <summary>
		/// Exact text that Parse reads back to the same amount.
		/// </summary>
		public override string ToString() { return Value.ToString("R", CultureInfo.InvariantCulture); }

		/// <summary>
		/// Short display when asked: whole amounts below 1000 as they are ("950"), above that three
		/// digits cut (not rounded) with a suffix ("1.23K", "45.6M", "789B"). Otherwise the whole
		/// amount with group separators ("1,234,567").
		/// </summary>
		public string ToString(bool shortDisplay)
		{
			if (!shortDisplay)
			{
				return Math.Floor(Value).ToString("#,0", CultureInfo.InvariantCulture);
			}

			double amount = Math.Abs(Value);
			int suffix = 0;
			while (amount >= 1000 && suffix < Suffixes.Length - 1)
			{
				amount /= 1000;
				suffix++;
			}

			int decimals = suffix == 0 || amount >= 100 ? 0 : amount >= 10 ? 1 : 2;
			double scale = Math.Pow(10, decimals);
			// The small offset keeps 1.23 from becoming 1.22 through binary rounding before the cut.
			double cut = Math.Floor(amount * scale + 1e-9) / scale;
			return (Value < 0 ? "-" : "") + cut.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture) + Suffixes[suffix];
		}

		/// <summary>
		/// Reads the exact form ("1234.5", "1E+30") and the short display ("1.5K", "2M").
		/// </summary>
		public static Currency Parse(string text)
		{
			text = text.Trim();
			for (int i = Suffixes.Length - 1; i > 0; i--)
			{
				if (text.EndsWith(Suffixes[i], StringComparison.OrdinalIgnoreCase))
				{
					string number = text.Substring(0, text.Length - Suffixes[i].Length);
					return new Currency(double.Parse(number, CultureInfo.InvariantCulture) * Math.Pow(1000, i));
				}
			}

			return new Currency(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
		}

		#endregion
	}
}
