/*
 * Plain property bag for a branch record, with a nullable Id and text fields.
 */
namespace LicenseControlLib.Models
{
    public class FilialDoSap
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Cpf { get; set; }
        public string Cnpj { get; set; }
        public string Country { get; set; }
    }
}
