/*
 * Transform helpers: reparenting, resetting, finding a camera up the hierarchy, and parsing a UTC
 * date string.
 */
using UnityEngine;
using System;

public class GOStatic
{
	// sets Parent by keeping position, rotation, scale.
	public static void SetParent( GameObject _obj, GameObject _parent )
	{
		if( _obj == null || _parent == null ) return;
		
		// It is the local values that are restored, so under the new parent the world placement
		// follows that parent.
		Transform tr = _obj.transform;
		Vector3 poss = tr.localPosition;
		Quaternion rot = tr.localRotation;
		Vector3 scale = tr.localScale;
		
		tr.parent = _parent.transform;
		tr.localPosition = poss; 
		tr.localRotation = rot;
		tr.localScale = scale;
	}
	
	public static void InitTransform( GameObject _obj )
	{
		if( _obj == null ) return;
		
		Transform tr = _obj.transform;
		tr.localPosition = Vector3.zero; 
		tr.localRotation = Quaternion.identity;
		tr.localScale = Vector3.one;
	}

	static public Camera GetCamera( Transform trans ) {
		// The search starts at the parent, not at trans itself, and returns null once it runs out
		// of ancestors.
		if( trans.parent == null ) return null;
		Camera  cam = trans.parent.GetComponent<Camera>();

		if( cam != null ) {
			return cam;
		} else {
			return GetCamera(trans.parent);
		}

	}

	public static DateTime ConvertUtcToDateTime( string date )
	{
		char[] charSeparators = new char[] {'U', 'T', 'C', '.'};
		// Only the text before the first 'U', 'T', 'C' or '.' is parsed, and it must match the
		// format exactly. A fixed 9 hours is then added, with no time zone lookup.
		string[] parts = date.Split(charSeparators);
		DateTime newDate = DateTime.ParseExact(parts[0], @"yyyy-MM-dd HH:mm:ss", null);
		newDate = newDate.AddHours(+9); // korea 으로 돌리기
		return newDate;
	}
}
