/*
 * An attribute with no members, used only as a marker.
 */
using System;

namespace IntegrationCommon.Common
{
    public class SqlField : Attribute
    {
        public SqlField() : base() { }
    }
}
