/*
 * String extension that parses an enum by name. On failure it either throws or falls back to the
 * first value from Enum.GetValues, so "x".ToEnum<Platform>(false) gives Android.
 */
using System;


public static class EnumHelper
{
    public static T ToEnum<T>(this string str, bool throwOnParseError = true)
    {
        if (!typeof (T).IsEnum)
        {
            throw new ArgumentException("Type T must be enum");
        }
        try
        {
            return (T)Enum.Parse(typeof(T), str);
        }
        catch(Exception ex)
        {
            if (throwOnParseError)
            {
                throw ex;
            }
            return (T)Enum.GetValues(typeof(T)).GetValue(0);
        }
    }    
}
