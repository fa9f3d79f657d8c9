using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Provides Extension methods for Hashtable and Dictionary used for json encoding and decoding.
/// </summary>
public static class MiniJsonExtensions
{
    public static string toJson( this Hashtable obj )
    {
        return MiniJSON.jsonEncode( obj );
    }


    public static string toJson( this Dictionary<string,string> obj )
    {
        return MiniJSON.jsonEncode( obj );
    }


    /// <summary>
    /// Returns null when the decoded value is not an array, e.g. when the JSON holds an object.
    /// </summary>
    public static ArrayList arrayListFromJson( this string json )
    {
        return MiniJSON.jsonDecode( json ) as ArrayList;
    }


    /// <summary>
    /// Returns null when the decoded value is not an object, e.g. for a JSON array.
    /// </summary>
    public static Hashtable hashtableFromJson( this string json )
    {
        return MiniJSON.jsonDecode( json ) as Hashtable;
    }
}
