/*
 * Keeps a per-CNPJ record of validity checks that can be stored as one string. The entries are
 * joined with '|' and passed through LicenseServiceEncryptAndDecrypt with KeyHash, and the reverse
 * steps read them back. Callers record each check result in the list and can ask the list first.
 * It gives a cached answer only for entries whose EhMesmoDia holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LicenseControl.DI;

namespace LicenseControlLib.ApiRequests.Models
{
    public static class ServicoVerificacaoDeCnpj
    {
        private const string KeyHash = "KEY_HASH_PLACEHOLDER";

        public static string ObterStringParaLista(List<CNPJVerificado> lista)
        {
            var listaComoLista = lista.Select(x => x.ToString());
            return LicenseServiceEncryptAndDecrypt.Encrypt(string.Join("|", listaComoLista), KeyHash);
        }

        public static List<CNPJVerificado> ObterListaParaString(string valores)
        {
            if (valores is null)
            {
                // A null input gives an empty list and skips decryption.
                return new List<CNPJVerificado>();
            }

            valores = LicenseServiceEncryptAndDecrypt.Decrypt(valores, KeyHash);

            // Each piece goes to the CNPJVerificado string constructor, so this depends on the
            // ToString output of an entry never containing '|'.
            return valores.Split('|').Select(x => new CNPJVerificado(x)).ToList();
        }

        public static void AtualizarListaComCNPJ(List<CNPJVerificado> lista, string cnpj, bool valido)
        {
            // Strips dots, slashes and hyphens, and also reassigns cnpj, so a new entry stores the
            // bare digits. Null becomes an empty string. Example: 12.345.678/0001-90 becomes
            // 12345678000190.
            var cnpjSemFormatacao = cnpj = (cnpj ?? "").Replace(".", "").Replace("/", "").Replace("-", "");

            var cnpjVerificado = lista.FirstOrDefault(x => x.CNPJ == cnpjSemFormatacao);

            if (cnpjVerificado != null)
            {
                // An existing entry is updated in place with a fresh timestamp, so the list keeps
                // one entry per CNPJ.
                cnpjVerificado.Valido = valido;
                cnpjVerificado.UltimaVerificacao = DateTime.Now;
                return;
            }

            lista.Add(new CNPJVerificado
            {
                CNPJ = cnpj,
                UltimaVerificacao = DateTime.Now,
                Valido = valido
            });
        }

        public static bool? CNPJValidoLocalmente(List<CNPJVerificado> lista, string cnpj)
        {
            var cnpjSemFormatacao = cnpj = (cnpj ?? "").Replace(".", "").Replace("/", "").Replace("-", "");

            var cnpjVerificado = lista.FirstOrDefault(x => x.CNPJ == cnpjSemFormatacao);

            // Null means there is no usable local answer: the CNPJ is unknown, or its entry fails
            // EhMesmoDia.
            if (cnpjVerificado is null || !cnpjVerificado.EhMesmoDia())
            {
                return null;
            }

            return cnpjVerificado.Valido;
        }
    }
}
