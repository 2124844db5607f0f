/*
 * Thin static wrappers that store and read remembered values, grouped by TypeOfPreviousValues, in
 * the pipeline's local SQLite database through PreviousValueFunctions. Neither method calls the
 * API.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;

namespace Telbevex.TrafficRouter.MobileAE
{
    public static class PreviousValues
    {
        public static async Task AddValue(PipelineMobileAE pipeline, PreviousValueFunctions.TypeOfPreviousValues typeOfPreviousValue, string newValue)
        {
            await PreviousValueFunctions.CreateOrUpdateAsync(pipeline.db2.db, typeOfPreviousValue, newValue);
        }

        /// <summary>
        /// The limit is passed through as given; the order of the results is set by
        /// PreviousValueFunctions.GetAsync.
        /// </summary>
        public static async Task<List<string>> GetValues(PipelineMobileAE pipeline, PreviousValueFunctions.TypeOfPreviousValues typeOfPreviousValue, int maxNumberOfResults)
        {
            return await PreviousValueFunctions.GetAsync(pipeline.db2.db, typeOfPreviousValue, maxNumberOfResults);
        }
    }
}
