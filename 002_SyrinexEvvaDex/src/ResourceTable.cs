namespace Syrinex.EvvaDex
{
    using System;
    using System.Resources;
    using System.Reflection;
    using System.Globalization;

    // Even though this class is 'sealed,' don't call MarshalByRefObject member
    // functions on it as this will cause a remoting plumbing to be set-up.
    internal sealed class ResourceTable : MarshalByRefObject
    {
        internal const string NoProvider = "No_Provider";
        internal const string ConfigSectionError = "Config_Section_Error";
        internal const string ProviderHasNoDefaultConstructor = "Provider_Has_No_Default_Constructor";
        internal const string InvalidArgumentType = "Invalid_Argument_Type";
        internal const string InvalidHexString = "Invalid_Hex_String";
        internal const string InvalidProvider = "Invalid_Provider";

        // Sql XML
        internal const string Schema_All_Not_Supported = "Schema_All_Not_Supported";
        internal const string Schema_Ambiguous_Choice = "Schema_Ambiguous_Choice";
        internal const string Schema_Invalid_Parse = "Schema_Invalid_Parse";
        internal const string Null_Reader = "Null_Reader";
        internal const string Null_Schema = "Null_Schema";
        internal const string Schema_Invalid_No_Root = "Schema_Invalid_No_Root";


        private ResourceTable() {}

        internal static string GetString(string res)
        {
         
            // The resource base name is the namespace plus ".ResourceTable", so the embedded
            // resource file must keep that name in this assembly.
            ResourceManager rm = new ResourceManager(typeof(ResourceTable).Namespace + ".ResourceTable", Assembly.GetExecutingAssembly());
            // A key missing from the resources returns null rather than throwing.
            return rm.GetString(res, CultureInfo.CurrentCulture);
        }

        // GetString with some formatting args, types are kept simple, couple of strings now,
        // but easy to add
        internal static string GetString(string res, params object [] args)
        {

            // A new ResourceManager is built on every call; the lookup is repeated each time.
            ResourceManager rm = new ResourceManager(typeof(ResourceTable).Namespace + ".ResourceTable", Assembly.GetExecutingAssembly());
            string str = rm.GetString(res, CultureInfo.CurrentCulture);
            // A null format string from a missing key makes String.Format throw
            // ArgumentNullException.
            return String.Format(CultureInfo.CurrentCulture, str, args);
        }

    }

 }
