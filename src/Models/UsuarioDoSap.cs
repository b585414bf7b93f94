/*
 * User row shown in the licence grid; TemLicenca is the editable checkbox that drives the seat
 * counts.
 */
namespace LicenseControlLib.Models
{
    public class UsuarioDoSap
    {
        public string CodigoDoUsuario { get; set; }
        public string NomeDoUsuario { get; set; }
        public string Departamento { get; set; }
        public string SuperUsuario { get; set; }
        public bool TemLicenca { get; set; }
    }
}
