/*
 * Holds domain objects of one runtime type fixed at construction. Add, Insert, IndexOf and Remove
 * accept only objects of exactly that type, and ToArray returns an array typed to it.
 */
using System;
using System.Collections;

namespace PELVAVIO.Common.CompactFramework
{
	public class DomainObjectCollection : CollectionBase
	{
		private Type m_type;

		public DomainObjectCollection(Type type)
		{
			m_type = type;
		}

		public DomainObjectCollection(Type type, DomainObject[] list)
		{
			m_type = type;

			List.Clear();

			// Each element goes through Add, so one mismatched element throws partway through
			// construction.
			foreach (DomainObject item in list)
			{
				Add(item);
			}
		}

		public DomainObject this[int index]
		{
			get { return (DomainObject)List[index]; }
			set { List[index] = value; }
		}

		public int Add(DomainObject obj)
		{
			// A null argument fails here at GetType, before the type check.
			ValidateType(obj.GetType());

			return List.Add(obj);
		}

		public int IndexOf(DomainObject obj)
		{
			ValidateType(obj.GetType());

			return List.IndexOf(obj);
		}

		public void Insert(int index, DomainObject obj)
		{
			ValidateType(obj.GetType());

			List.Insert(index, obj);
		}

		public void Remove(DomainObject obj)
		{
			ValidateType(obj.GetType());

			List.Remove(obj);
		}

		public DomainObject[] ToArray()
		{
			ArrayList list = new ArrayList();

			foreach (DomainObject item in List)
			{
				list.Add(item);
			}

			// Creates an array whose element type is m_type; array covariance lets the as-cast
			// return it as DomainObject[].
			return list.ToArray(m_type) as DomainObject[];
		}

		private void ValidateType(Type type)
		{
			// Types are compared exactly, so a subclass of m_type is rejected too.
			if (type != m_type)
			{
				string message = string.Format(
					"Domain object type differs from container type. (Container type={0}, Object type={1})",
					m_type,
					type);

				throw new ArgumentException(message);
			}
		}
	}
}
