using System;
using System.Globalization;

namespace AssemblyCSharp
{
	public static class CommonUtils
	{
		/// <summary>
		/// Compact amounts for labels: 950 stays 950, 1500 gives 1.5K, 2500000 gives 2.5M and
		/// 3000000000 gives 3B.
		/// </summary>
		public static string getCoinsInWord (decimal coins)
		{
			decimal abs = Math.Abs (coins);
			if (abs >= 1000000000m)
				return Short (coins / 1000000000m) + "B";
			if (abs >= 1000000m)
				return Short (coins / 1000000m) + "M";
			if (abs >= 1000m)
				return Short (coins / 1000m) + "K";
			return Short (coins);
		}

		/// <summary>
		/// A whole amount with thousands separators, e.g. "25000" gives "25,000".
		/// </summary>
		public static string FormatScore (string score)
		{
			return Convert.ToDecimal (score, CultureInfo.InvariantCulture).ToString ("#,0.##", CultureInfo.InvariantCulture);
		}

		static string Short (decimal value)
		{
			return (Math.Truncate (value * 100) / 100).ToString ("0.##", CultureInfo.InvariantCulture);
		}
	}
}
