/*
 * Declares the delegates that build JSON wrappers and import or export values, in typed public and
 * object-based internal forms, plus per-member metadata.
 */
using System;
using System.Reflection;

namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory ();
	public delegate TValue ImporterFunc<TJson,TValue> (TJson input);

	internal delegate object ImporterFunc (object input);
	
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	
	internal struct PropertyMetadata {
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}

} // end namespace LitJson
