/*
 * Keeps a two-way map between numeric ids and objects, so a serializer can find an object by id or
 * the id already given to an object.
 */
using System;
using System.Collections.Generic;

namespace PELVAVIO.Common.CompactFramework
{
    public class DomainObjectSerializationContext
    {
        protected readonly Dictionary<uint, Object> m_Objects;
        protected readonly Dictionary<Object, uint> m_ObjectIds;
        protected uint m_ObjectIndex;

        public Dictionary<uint, object> Objects { get { return m_Objects; } }

        public uint ObjectIndex { get { return m_ObjectIndex; } set { m_ObjectIndex = value; } }

        public DomainObjectSerializationContext ()
        {
            m_Objects = new Dictionary<uint,object>();
            m_ObjectIds = new Dictionary<object, uint>();

            m_ObjectIndex = 0;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated id or object; if only the object repeats, the id
        /// entry from the first Add stays behind.
        /// </summary>
        public void AddObject(uint objectId, Object obj)
        {
            m_Objects.Add(objectId, obj);
            m_ObjectIds.Add(obj, objectId);
        }

        public Object GetObjectById(uint objectId)
        {
            if (m_Objects.ContainsKey(objectId))
            {
                return m_Objects[objectId];
            } 
            else return null;
        }

        /// <summary>
        /// Returns null instead of throwing for an unregistered object; the lookup uses the
        /// object's Equals and GetHashCode.
        /// </summary>
        public uint? GetObjectId(Object obj)
        {
            uint? result = null;
            if (m_ObjectIds.ContainsKey(obj))
            {
                result = m_ObjectIds[obj];
            }

            return result;
        }
    }
}
