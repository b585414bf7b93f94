/*
 * License environment types. None is 0, the value of an unset field.
 */
namespace LicenseControl.DI
{
    public enum LicenceTypeEnum
    {
        None = 0,
        Production = 1,
        Homologation = 2
    }
}
