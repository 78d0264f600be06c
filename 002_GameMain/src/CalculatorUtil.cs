using System;
using System.Numerics;

/// <summary>
/// Exact arithmetic on coin amounts kept as decimal strings of any length. Inputs may carry a
/// sign, a fraction and an exponent ("1.5E+3"); null or "" count as 0. Results have no leading
/// zeros and no trailing fraction zeros, so whole amounts come back as plain digits.
/// </summary>
public static class CalculatorUtil
{
    /// <summary>
    /// a + b, e.g. "999" + "1" gives "1000".
    /// </summary>
    public static string Addtion(this string a, string b)
    {
        BigInteger x, y;
        int scale = Align(a, b, out x, out y);
        return Format(x + y, scale);
    }

    /// <summary>
    /// a - b. A result below zero comes back as "0": amounts (coins, the revenue total) never go
    /// negative.
    /// </summary>
    public static string Subtraction(string a, string b)
    {
        BigInteger x, y;
        int scale = Align(a, b, out x, out y);
        BigInteger result = x - y;
        if (result.Sign < 0)
        {
            result = BigInteger.Zero;
        }
        return Format(result, scale);
    }

    /// <summary>
    /// True when the player's coins (ArchiveManager.Coin) cover the price.
    /// </summary>
    public static bool CanBuy(string price)
    {
        BigInteger x, y;
        Align(price, ArchiveManager.Coin, out x, out y);
        return x <= y;
    }

    /// <summary>
    /// Removes the leading zeros of the integer part, keeping one digit before the point:
    /// "0012.3" gives "12.3", "00.5" gives "0.5".
    /// </summary>
    public static string RemoveZroe(string num)
    {
        if (string.IsNullOrEmpty(num))
        {
            return num;
        }
        int start = 0;
        while (start < num.Length - 1 && num[start] == '0' && char.IsDigit(num[start + 1]))
        {
            start++;
        }
        return num.Substring(start);
    }

    /// <summary>
    /// Removes the trailing zeros of the fraction, and the point when nothing is left after it:
    /// "123.0" gives "123", "12.50" gives "12.5". A number without a point is returned as it is.
    /// </summary>
    public static string RemoveZroe1(string num)
    {
        if (string.IsNullOrEmpty(num) || num.IndexOf('.') < 0)
        {
            return num;
        }
        string result = num.TrimEnd('0');
        if (result.EndsWith("."))
        {
            result = result.Substring(0, result.Length - 1);
        }
        return result;
    }

    /// <summary>
    /// Parses both numbers as integers scaled by the same power of ten and returns that power.
    /// </summary>
    private static int Align(string a, string b, out BigInteger x, out BigInteger y)
    {
        int scaleA, scaleB;
        x = Parse(a, out scaleA);
        y = Parse(b, out scaleB);
        if (scaleA < scaleB)
        {
            x *= BigInteger.Pow(10, scaleB - scaleA);
            return scaleB;
        }
        y *= BigInteger.Pow(10, scaleA - scaleB);
        return scaleA;
    }

    /// <summary>
    /// Reads "[sign]digits[.digits][E[sign]digits]" as value = result / 10^scale.
    /// </summary>
    private static BigInteger Parse(string text, out int scale)
    {
        scale = 0;
        if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
        {
            return BigInteger.Zero;
        }
        string s = text.Trim();
        int exponent = 0;
        int e = s.IndexOfAny(new[] { 'e', 'E' });
        if (e >= 0)
        {
            exponent = int.Parse(s.Substring(e + 1), System.Globalization.CultureInfo.InvariantCulture);
            s = s.Substring(0, e);
        }
        bool negative = false;
        if (s.StartsWith("-") || s.StartsWith("+"))
        {
            negative = s[0] == '-';
            s = s.Substring(1);
        }
        int point = s.IndexOf('.');
        if (point >= 0)
        {
            scale = s.Length - point - 1;
            s = s.Remove(point, 1);
        }
        if (s.Length == 0)
        {
            s = "0";
        }
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] < '0' || s[i] > '9')
            {
                throw new FormatException("Not a decimal number: " + text);
            }
        }
        BigInteger value = BigInteger.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
        scale -= exponent;
        if (scale < 0)
        {
            value *= BigInteger.Pow(10, -scale);
            scale = 0;
        }
        return negative ? -value : value;
    }

    private static string Format(BigInteger value, int scale)
    {
        bool negative = value.Sign < 0;
        string digits = BigInteger.Abs(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        if (scale > 0)
        {
            digits = digits.PadLeft(scale + 1, '0');
            string whole = digits.Substring(0, digits.Length - scale);
            string fraction = digits.Substring(digits.Length - scale).TrimEnd('0');
            digits = fraction.Length > 0 ? whole + "." + fraction : whole;
        }
        return negative && digits != "0" ? "-" + digits : digits;
    }
}
