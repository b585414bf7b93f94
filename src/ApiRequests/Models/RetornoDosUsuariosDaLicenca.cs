/*
 * License response that adds a user-validation flag and a user list. Each PascalCase property
 * reads and writes the matching public snake_case field, so both names always show the same value.
 */
using System.Collections.Generic;

namespace LicenseControlLib.ApiRequests.Models
{
    public class RetornoDosUsuariosDaLicenca : RetornoDaLicenca
    {
        public bool valida_usuarios;
        public List<string> usuarios;

        public List<string> NomeDeUsuarios
        {
            get => usuarios;
            set => usuarios = value;
        }

        public bool ValidaUsuarios
        {
            get => valida_usuarios;
            set => valida_usuarios = value;
        }
    }
}
