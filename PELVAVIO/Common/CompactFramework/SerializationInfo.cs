using System;

namespace PELVAVIO.Common.CompactFramework {
    public class SerializationInfo {
        /// <param name="name">not used by this implementation</param>
        public object GetValue(string name, Type type) {
            return null;
        }

        /// <param name="name">not used by this implementation</param>
        public void AddValue(string name, object data, Type type) {
        }
    }
}
