/*
 * Lists the server error codes. Each code has a Portuguese text in a Description attribute, which
 * is read through reflection, not from the member name.
 */
using System.ComponentModel;

namespace LicenseControlLib.ApiRequests.Models
{
    public enum ErrosDoServidor
    {
        [Description("Licença não encontrada")]
        L001,
        [Description("Sistema não encontrado")]
        L002,
        [Description("Sistema não encontrado para Licença")]
        L003,
        [Description("Pedido não encontrado")]
        L004,
        [Description("Parceiro não encontrado")]
        L005,
        [Description("Parceiro nem pedido encontrado para licença")]
        L006,
        [Description("Licença expirada")]
        L007,
        [Description("Sistema Bloqueado ou Inativo")]
        L008,
        [Description("Pedido cancelado")]
        L009,
        [Description("Pedido bloqueado")]
        L010,
        [Description("Pedido é rascunho")]
        L011,
        [Description("Usuarios excedem quantidade contratada")]
        L012,
        [Description("CNPJ's não contratados presentes no SAP")]
        L013,
        [Description("Produto da licenca não encontrado no pedido")]
        L014,
        [Description("Produto da licenca cancelado no pedido")]
        L015,
        [Description("Produto da licenca bloqueado no pedido")]
        L016,
        /// <summary>
        /// Values are implicit and follow declaration order, starting at L001 = 0. So L019 is 16,
        /// L021 is 17 and L999 is 18. A server code must be matched by name, because its number
        /// will not match.
        /// </summary>
        [Description("Atingido limite máximo de usuários por licença")]
        L019,
        [Description("CNPJ não é valido para produto no pedido")]
        L021,
        /// <summary>
        /// Has the same Description text as L016, so a description alone does not identify the
        /// member.
        /// </summary>
        [Description("Produto da licenca bloqueado no pedido")]
        L999
    }
}
