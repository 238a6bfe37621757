/*
 * Reads and writes the clipboard text through Unity's non-public static
 * GUIUtility.systemCopyBuffer property, which is located once by reflection and cached for every
 * later get and set.
 */
using UnityEngine;
using System.Reflection;
using System;

/// <summary>
/// Helper on systemCopyBuffer.
/// systemCopyBuffer is internal, it's not available for public usage
/// Unity help : http://docs.unity3d.com/ScriptReference/GUIUtility-systemCopyBuffer.html
/// </summary>
public class ClipboardHelper 
{
	static PropertyInfo m_systemCopyBufferProperty = null;

	
	static PropertyInfo GetSystemCopyBufferProperty() 
	{
		// If the lookup fails and throws, the field stays null, so the next access repeats the
		// lookup.
		if (m_systemCopyBufferProperty == null)
		{
			Type T = typeof(GUIUtility);
			m_systemCopyBufferProperty = T.GetProperty( "systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic );

			if (m_systemCopyBufferProperty == null)
				throw new Exception ( "Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed" );
		}
			
		return m_systemCopyBufferProperty;
	}
	public static string clipBoard
	{
		get
		{
			PropertyInfo prop = GetSystemCopyBufferProperty();

			// The null instance argument works because the property is static.
			return (string)prop.GetValue(null, null);
		}
		set
		{
			PropertyInfo prop = GetSystemCopyBufferProperty();

			prop.SetValue(null, value, null);
		}
	}
}
