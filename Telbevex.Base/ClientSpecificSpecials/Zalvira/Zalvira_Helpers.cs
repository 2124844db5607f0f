namespace Telbevex.Base.ClientSpecificSpecials.Zalvira
{
    public static class Zalvira_Helpers
    {
        public const int Client_Zalvira_Azure = 15159; //Zalvira LLC (Azure)
        public const int Client_Zalvira_OnPrem = 10002; //Zalvira LLC (on-prem)

        /// <summary>
        /// The number in the name mirrors the value; keep both in step if either changes.
        /// </summary>
        public const int Project_BELDEVIA_Enabler_16223 = 16223; //BELDEVIA Enabler is used across different Zalvira/DAD-X azure DBs

        public const string OnPremSqlServer = "onprem-sql-02.example"; //The lone sql server utilized by (on-prem) Zalvira via the VPN tunnel. 
    }
}
