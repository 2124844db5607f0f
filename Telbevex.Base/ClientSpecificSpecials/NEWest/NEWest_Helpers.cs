/*
 * Compile-time integer constants that name one client's record ids; changing a value requires
 * rebuilding every assembly that references it.
 */
namespace Telbevex.Base.ClientSpecificSpecials.NEWest
{
    public static class NEWest_Helpers
    {
        public const int
            Client_NEWest = 12789,
            Asset_NEWest = 12790,
            Client_NEWest_Project_Systems = 12791,
            Client_NEWest_Velmeza_LotImport = 13731,
            Team_ITP_Checklist = 12793;
    }
}
