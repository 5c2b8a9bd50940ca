/*
 * Exception for a string longer than its limit; the message gives the max and actual lengths, then
 * the type name, version and property name.
 */
using System;

namespace PELVAVIO.Common.CompactFramework
{
    [Serializable]
    public class StringLengthException : ApplicationException
    {
        private static readonly string MESSAGE_TEXT = "String length exceeds max length";
        public StringLengthException(string TypeName, string Version, string PropertyName, int MaxLength, int ActualLength) : 
                base ( string.Format("{0}: max length={1} actual length={2} ({3}, {4}, {5})", MESSAGE_TEXT, MaxLength, ActualLength, TypeName, Version, PropertyName) )
        {
        }
    }
}
