/*
 * Keeps per-category histories of entered strings in the PreviousValue table. CreateOrUpdateAsync
 * stores a value once per category by deleting any equal row before inserting. GetAsync returns
 * the stored strings with the highest idKey first, capped at a given count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class PreviousValueFunctions
    {
        /// <summary>
        /// Several names share a stored code: SimpleText is 1 like Adhoc, and SEARCHES and
        /// SearchTextStream are 2 like Search, so they read and write the same history.
        /// </summary>
        public enum TypeOfPreviousValues { Adhoc = 1, Search =2, SimpleText = Adhoc, SEARCHES = Search, SearchTextStream = Search };


        public static async Task<List<String>> GetAsync(SQLiteAsyncConnection db, TypeOfPreviousValues typeOfPreviousValue, int maxNumberOfResults)
        {
            List<PreviousValue> results = await db.Table<PreviousValue>().Where(v => v.typeOfPreviousValue == (int)typeOfPreviousValue).OrderByDescending(x => x.idKey).Take(maxNumberOfResults).ToListAsync();
            List<String> values = new List<string>();
            if (results != null)
            {
                foreach(PreviousValue pv in results) { values.Add(pv.Value); }
            }
            return values;
        }

        public static async Task CreateOrUpdateAsync(SQLiteAsyncConnection db, TypeOfPreviousValues typeOfPreviousValue, String new_Value)
        {
            if (new_Value == null || new_Value.Length == 0) { return;  }
            // An exact match (same text and category) is deleted and a new row inserted, so each
            // value is kept once per category rather than updated in place.
            PreviousValue prevValueAlreadyExists = await db.FindAsync<PreviousValue>(e => e.Value == new_Value && e.typeOfPreviousValue == (int)typeOfPreviousValue);
            if (prevValueAlreadyExists != null)
            {
                await db.DeleteAsync(prevValueAlreadyExists);
            }
            PreviousValue pv = new PreviousValue()
            {
                typeOfPreviousValue = (int)typeOfPreviousValue,
                Value = new_Value,
            };
            await db.InsertAsync(pv);
        }
    }
}
