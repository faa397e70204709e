/*
 * Names of configuration parameter types, held as string constants. Each value is the same as its
 * identifier. Matching against them with == or string.Equals is exact and case-sensitive, so
 * "string" does not match String.
 */
using System;

namespace Syrinex.Install
{
    public static class ConfigParameterTypes
    {
        public const string String = "String";
        public const string Integer = "Integer";
        public const string Decimal = "Decimal";
        public const string Bool = "Bool";
        public const string Password = "Password";
        public const string Folder = "Folder";
        public const string File = "File";
        public const string Server = "Server";
        public const string DataServer = "DataServer";
        public const string MachineKey = "MachineKey";
    }
}
