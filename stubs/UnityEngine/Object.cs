// Stands in for Unity's UnityEngine.Object (name, Destroy, Instantiate, DontDestroyOnLoad, the "destroyed equals null"
// comparison) and the script attributes the game puts on its classes and fields.
using System;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object Copy() { return (Object)MemberwiseClone(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Goes at the end of the frame.
		public static void Destroy(Object o) { if (!IsNull(o)) Engine.destroyQueue.Add(o); }
		public static void DestroyObject(Object o) { Destroy(o); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub; in Unity an asset is destroyed only when
		/// it is true.
		/// </summary>
		public static void DestroyImmediate(Object o, bool allowDestroyingAssets) { if (!IsNull(o)) Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			// Any object is kept here, where Unity applies this only to root objects.
			if (go != null) go.keep = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type type) { m_Type0 = type; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
