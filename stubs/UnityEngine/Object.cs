// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object. A destroyed
// object compares equal to null, as in Unity.
namespace UnityEngine
{
	public class Object
	{
		private string _name = string.Empty;
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static Object Instantiate(Object original)
		{
			return Prefab.Instantiate(original);
		}

		/// <summary>
		/// Takes effect at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			FrameLoop.DestroyAtFrameEnd(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			FrameLoop.DestroyNow(obj);
		}

		internal Object CloneBlank()
		{
			return (Object)MemberwiseClone();
		}

		internal static bool IsNull(Object o)
		{
			return o is null || o._destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other is null && _destroyed);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}
}
