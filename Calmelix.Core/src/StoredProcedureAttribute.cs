/*
 * Attribute holding a package name and a procedure name. Both are set by the constructor and can
 * be changed later through their properties.
 */
using System;

namespace Calmelix.Core
{
    /// <summary>
    /// With no AttributeUsage declared, it can go on any target, at most once per target.
    /// </summary>
    public sealed class StoredProcedureAttribute : Attribute
    {
        private string packageName;
        private string procedureName;

        public string PackageName
        {
            get
            {
                return packageName;
            }
            set
            {
                packageName = value;
            }
        }

        public string ProcedureName
        {
            get
            {
                return procedureName;
            }
            set
            {
                procedureName = value;
            }
        }

        /// <summary>
        /// Values are stored unchecked, so null or empty names are kept.
        /// </summary>
        public StoredProcedureAttribute(string packageName, string procedureName)
        {
            PackageName = packageName;
            ProcedureName = procedureName;
        }
    }
}
