namespace LicenseControlLib.ApiRequests.Models
{
    /// <summary>
    /// One detail of the environment data; TipoDeDado tells its source (head office, branch,
    /// entity, user count or the add-on's own fiscal ids).
    /// </summary>
    public class DetalhesDaRequisicaoDeCriacaoDeDadosDoSistema
    {
        public string TipoDeDado { get; set; }
        public string Cnpj { get; set; }
        public string Estado { get; set; }
        public string Municipio { get; set; }
        public string CompanyName { get; set; }
        public string BranchName { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public bool UsadoPeloAddon { get; set; }
        public int ContagemDeUsuarios { get; set; }

        public object InSnakeCase()
        {
            return new
            {
                tipo_de_dado = TipoDeDado,
                cnpj = Cnpj,
                estado = Estado,
                municipio = Municipio,
                company_name = CompanyName,
                branch_name = BranchName,
                razao_social = RazaoSocial,
                nome_fantasia = NomeFantasia,
                usado_pelo_addon = UsadoPeloAddon,
                contagem_de_usuarios = ContagemDeUsuarios
            };
        }
    }
}
