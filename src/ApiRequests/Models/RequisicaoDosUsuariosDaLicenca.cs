/*
 * The request posted to licencas/usuarios about the users linked to a licence. It carries the
 * licence id, a user name, the Atualizar flag and a list of user names, each sent under its
 * snake_case name.
 */
using System.Collections.Generic;
using LicenseControlLib.ApiRequests.Interfaces;

namespace LicenseControlLib.ApiRequests.Models
{
    public class RequisicaoDosUsuariosDaLicenca : IRequisicaoDaLicenca, IComIdDaLicenca
    {
        public string HashLicenseId { get; set; }
        public string NomeUsuario { get; set; }
        public bool Atualizar { get; set; }
        public List<string> Usuarios { get; set; }

        public object InSnakeCase()
        {
            return new
            {
                hash_license_id = HashLicenseId,
                nome_usuario = NomeUsuario,
                atualizar = Atualizar,
                usuarios = Usuarios
            };
        }
    }
}
