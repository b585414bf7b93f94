using System;
using System.Globalization;

namespace LicenseControl.DI
{
    /// <summary>
    /// The server's verdict on one CNPJ and when it was given; ToString and the string constructor
    /// are each other's counterpart, and their text never holds '|'.
    /// </summary>
    public class CNPJVerificado
    {
        private const char Separador = ';';

        public CNPJVerificado() { }

        public CNPJVerificado(string texto)
        {
            var partes = texto.Split(Separador);
            CNPJ = partes[0];
            Valido = bool.Parse(partes[1]);
            UltimaVerificacao = DateTime.Parse(partes[2], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public string CNPJ { get; set; }
        public bool Valido { get; set; }
        public DateTime UltimaVerificacao { get; set; }

        public bool EhMesmoDia()
        {
            return UltimaVerificacao.Date == DateTime.Now.Date;
        }

        public override string ToString()
        {
            return string.Join(Separador.ToString(), CNPJ, Valido, UltimaVerificacao.ToString("o", CultureInfo.InvariantCulture));
        }
    }
}
