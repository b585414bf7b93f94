namespace LicenseControl.DI
{
    public static class LicenceTypeName
    {
        /// <summary>
        /// The text shown for a licence type; None shows nothing.
        /// </summary>
        public static string GetName(LicenceTypeEnum licenceType)
        {
            switch (licenceType)
            {
                case LicenceTypeEnum.Production:
                    return "Produção";
                case LicenceTypeEnum.Homologation:
                    return "Homologação";
                default:
                    return string.Empty;
            }
        }
    }
}
