/*
 * Abstract base that makes subclasses report a type name and version string; Validate is an
 * overridable no-op.
 */
using System;

namespace PELVAVIO.Common.CompactFramework
{
    public abstract class DomainObject
    {
        public DomainObject ()
        {
        }

        public abstract string TypeName { get; }

        public abstract string Version { get; }

        public virtual void Validate()
        {
        }
    }
}
