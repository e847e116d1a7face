// Stand-in for the Rfc822DateTime helper: parses an RFC 822/1123 date (an HTTP Date header) to a UTC DateTime.
using System;
using System.Globalization;

public static class Rfc822DateTime
{
    public static DateTime Parse(string s)
    {
        return DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
    }
}
