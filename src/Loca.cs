/*
 * Loads localized strings from text resources and looks them up by tag. LoadStrings chooses a
 * language: the forced constant, else the system language, else English. It fills sTags with that
 * language and sFallback with English. Get searches sTags, then sFallback, and returns a
 * placeholder if neither has the tag. In the editor outside play mode, Get loads the strings on
 * first use, so edit-mode previews work without LoadStrings having been called.
 */
using UnityEngine;

using System;
using System.IO;
using System.Collections.Generic;

[ExecuteInEditMode]
public static class Loca
{
    private const string FALLBACK_LANG = "en";
    /// <summary>
    /// Null means no language is forced, so the system language is used.
    /// </summary>
    const string FORCED_LANGUAGE = null;

    const string MISSING_TEXT = "????";

    private static Dictionary<string, string> sFallback = new Dictionary<string,string>();
    private static Dictionary<string, string> sTags = new Dictionary<string,string>();

    public static string Language { get; private set; }
    public static bool IsInitialized { get; private set; }

    /// <summary>
    /// Load available languages and load the selected one.
    /// </summary>
    public static void LoadStrings()
    {
        Language = FORCED_LANGUAGE;

        if( string.IsNullOrEmpty( Language ) )
        {
            Language = GetSystemLanguage();
        }

        if( string.IsNullOrEmpty( Language ) )
        {
            Language = FALLBACK_LANG;
        }

        if( string.IsNullOrEmpty( Language ) )
        {
            Language = FALLBACK_LANG;
        }

        // sFallback holds the fallback language for tags the selected one lacks.
        LoadLanguage( Language, sTags );
        LoadLanguage( FALLBACK_LANG, sFallback );

        IsInitialized = true;
    }


    /// <summary>
    /// Load and fill localization tags for one language.
    /// </summary>
    private static void LoadLanguage( string _lang, Dictionary<string, string> _dict )
    {
        StringReader _sr = null;
        // Cleared first so that a reload replaces the earlier tags instead of mixing with them.
        _dict.Clear();

        // Resources.Load takes a path relative to a Resources folder and without an extension, for
        // example "Localization/de".
        string _file = "Localization/" + _lang;

        try
        {
            TextAsset _text = (TextAsset) Resources.Load( _file, typeof(TextAsset) );

            if( _text == null )
            {
                Debug.LogError( "file not found: " + _file );
                return;
            }

            _sr = new StringReader( _text.text );

            string _line;
            int _lineCount = 0;

            while( ( _line = _sr.ReadLine() ) != null )
            {
                // Counted before the empty-line check so that warnings give the real line number
                // in the file.
                _lineCount++;

                if( _line.Length > 0 )
                {
                    // Split at the first semicolon only, so the text may itself contain
                    // semicolons: "TITLE;Rally; World" gives the tag "TITLE" and the text "Rally;
                    // World".
                    int _sepIDx = _line.IndexOf( ";" );
                    if( _sepIDx != -1 )
                    {
                        string _tag = _line.Substring( 0, _sepIDx );
                        string _string = _line.Substring( _sepIDx + 1 );

                        // The first definition of a tag wins, and later ones are only reported.
                        if( !_dict.ContainsKey( _tag ) )
                        {
                            _dict[_tag] = _string;
                        } else {
                            Debug.LogWarning( "Double defined tag in loca file line " + _lineCount );
                        }

                    } else {
                        Debug.LogWarning( "Can not read tag in loca file line " + _lineCount );
                    }
                    
                }
            }

            Debug.Log( "Language " + _lang + " loaded " + _lineCount + " tags." );
        }
        catch( Exception _e )
        {
            Debug.LogError( "Loading of localization tags failed! "+ _e.Message );
        }
        finally
        {
            if( _sr != null )
            {
                _sr.Close();
            }
        }


    }

    /// <summary>
    /// Only English and German are recognized. Any other system language returns null, which
    /// LoadStrings replaces with the fallback language.
    /// </summary>
    public static string GetSystemLanguage()
    {
        switch( Application.systemLanguage )
        {
        case SystemLanguage.English:
		{
			Debug.Log("Using SystemLanguage English");
            return FALLBACK_LANG;

		}


        case SystemLanguage.German:
		{
			Debug.Log("Using SystemLanguage German");
            return "de";
		}
        default:
		{
			Debug.Log("SystemLanguage "+Application.systemLanguage +" detected. Not using THAT!");
			return null;
		}

        }
    }

    // Get translated string or placeholder on error
    public static string Get( string _tag )
    {

        if( sTags.Count == 0 && Application.isEditor && !Application.isPlaying )
        {
            LoadStrings();
        }
        
        if( sTags.ContainsKey( _tag ) )
        {
            return sTags[ _tag ];
        }
        
        if( sFallback.ContainsKey( _tag ) )
        {
            return sFallback[_tag];
        }
        
        Debug.LogWarning( "Loca Tag unknown: " + _tag );
        return MISSING_TEXT;

    }

    /// <summary>
    /// Appends the current language code, so "horn" with German selected becomes "horn_de".
    /// </summary>
    public static string GetSound( string _soundTag ) {
        return _soundTag + "_" + Language;
    }

}
