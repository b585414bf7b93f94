/*
 * Contract for license requests to return a snake_case form of themselves as an object.
 */
namespace LicenseControlLib.ApiRequests.Interfaces
{
    public interface IRequisicaoDaLicenca
    {
        object InSnakeCase();
    }
}
