/*
 * Database server kinds with explicit numeric values. None is 0, the default value.
 */
namespace LicenseControl.DI.Enums
{
    public enum DbServerType
    {
        None = 0,
        SqlServer2005 = 4,
        SqlServer2008 = 6,
        Hana = 7
    }
}
