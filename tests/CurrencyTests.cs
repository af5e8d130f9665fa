/*
 * Checks Currency arithmetic, rounding and comparisons, including comparisons with null. It also
 * checks that ToString output parses back to the same value, that short display uses suffixes, and
 * that JSON accepts both numbers and suffixed text.
 */
using MelleVel.DataTypes;
using MelleVel.Utils;
using Xunit;

namespace MelleVel.Tests
{
	public class CurrencyTests
	{
		[Fact]
		public void Arithmetic()
		{
			Currency a = 1500L;
			Assert.Equal(2000, (a + 500).ToDouble());
			Assert.Equal(1000, (a - 500).ToDouble());
			Assert.Equal(3000, (a * 2).ToDouble());
			Assert.Equal(750, (a * 0.5f).ToDouble());
			Assert.Equal(500, (a / 3).ToDouble());
			// 1500 plus 0.75 gives 1500.75. Round gives 1501 and Round(1) gives 1500.8. ToInt also
			// gives 1501, so it rounds rather than cuts off the fraction.
			a += new Currency(0.75);
			Assert.Equal(1501, a.Round().ToDouble());
			Assert.Equal(1500.8, a.Round(1).ToDouble());
			Assert.Equal(1501, a.ToInt());
		}

		[Fact]
		public void Comparisons()
		{
			Currency small = 5L, big = new Currency(7.5);
			Assert.True(small < big && big > small && small <= 5 && big >= 7.5);
			Assert.True(small == (Currency)5L);
			Assert.True(small != big);
			// Comparing a value with null gives false, and comparing null with null gives true, so
			// the equality operator accepts null on either side.
			Assert.False(small == null);
			Assert.True((Currency)null == null);
		}

		[Fact]
		public void ParseReadsWhatToStringWrites()
		{
			foreach (double value in new[] { 0, 12.25, 1234567.891, 1e30, -42 })
			{
				// The values include 1e30 and a negative number, and each must come back from
				// Parse exactly as it was written.
				Assert.Equal(value, Currency.Parse(new Currency(value).ToString()).ToDouble());
			}
			Assert.Equal(1500, ((Currency)"1.5K").ToDouble());
			Assert.Equal(2e6, Currency.Parse("2M").ToDouble());
		}

		[Fact]
		public void ShortDisplayCutsToThreeDigitsWithASuffix()
		{
			// The short form keeps three significant digits and cuts off the rest. So 1239 shows
			// as "1.23K", not "1.24K", and 789.9e9 shows as "789B". The long form groups thousands
			// with commas and drops the fraction, so 1234567.8 shows as "1,234,567".
			Assert.Equal("950", new Currency(950.7).ToString(true));
			Assert.Equal("1.23K", new Currency(1239).ToString(true));
			Assert.Equal("45.6M", new Currency(45.67e6).ToString(true));
			Assert.Equal("789B", new Currency(789.9e9).ToString(true));
			Assert.Equal("-2K", new Currency(-2000).ToString(true));
			Assert.Equal("1,234,567", new Currency(1234567.8).ToString(false));
		}

		[Fact]
		public void SavedAsANumberAndReadFromNumberOrText()
		{
			// A Currency is written as a bare number. It can be read back either from a number or
			// from quoted suffixed text such as "3K", which gives 3000.
			Assert.Equal("12.5", new Currency(12.5).Serialize());
			Assert.Equal(3000, "\"3K\"".Deserialize<Currency>().ToDouble());
			Assert.Equal(42, "42".Deserialize<Currency>().ToDouble());
		}
	}
}
