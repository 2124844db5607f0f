/*
 * Gathers fixed integer ids, named as a client, an asset, a project and two teams, as compile-time
 * constants for client-specific code.
 */
namespace Telbevex.Base.ClientSpecificSpecials.Siemens
{
    public static class Siemens_Helpers
    {
        public const int Client_Siemens = 10167;
        public const int Asset_TordeRa = 0;
        public const int Client_Siemens_Asset_TordeRa_Project_Ops = 10169;

        #region Teams

        public const int Team1 = 10183;
        public const int Team2 = 12952;

        #endregion //Teams


    }
}
