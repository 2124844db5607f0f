/*
 * Named integer ids for one client's records; as const values they are copied at compile time into
 * every assembly that uses them.
 */
namespace Telbevex.Base.ClientSpecificSpecials.Honeywell_NZ
{
    public static class Honeywell_Helpers
    {
        public const int
            Client_HoneywellNZ = 12358,
            Project_Ralnenex = 12360,
            TORDENEX_Client_Team_Telbevex_id = 12722,
            InstallationMIVITIX_Team_Telbevex_id = 12362,
            InstallationSinger_Team_Telbevex_id = 12494,
            LanlezoFencing_Team_Telbevex_id = 12970;
    }
}
