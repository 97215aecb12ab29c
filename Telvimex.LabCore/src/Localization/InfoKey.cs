/*
 * Immutable key of a type code, a context and a version; the constructor stores the values
 * unchecked.
 */
using System;

namespace Telvimex.LabCore.Localization
{    
    public class InfoKey
    {
        public LookupCode TypeCode { get; private set; }
        public LookupCode Context { get; private set; }
        public int Version { get; private set; }
        public InfoKey(LookupCode typeCode, LookupCode context, int version)
        {
            TypeCode = typeCode;
            Context = context;
            Version = version;
        }
    }
}
